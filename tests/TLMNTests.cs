using System.Collections.Generic;
using System.Linq;
using CardLib.Model;
using Xunit;

namespace Tests {
    public class TLMNTests {
        private static List<string> Ways(List<Card> hand) {
            return TLMNLogicCenter.arrangeCards(hand).Select(w => Cards.Text(w)).ToList();
        }

        [Fact]
        public void StartPrintsOneLinePerArrangement() {
            Assert.Equal("6♣6♦9♠9♥J♠J♥5♣7♠8♦10♦Q♥K♣\n"
                    + "5♣6♣7♠8♦9♠10♦J♠Q♥K♣6♦9♥J♥\n"
                    + "5♣6♣7♠8♦9♠9♥10♦J♠J♥Q♥K♣6♦\n", Cards.RunMain(typeof(TLMNLogicCenter).Assembly));
        }

        [Fact]
        public void ArrangesPairFirstStraightFirstAndSplitStraights() {
            Assert.Equal(new[] {
                "8♠ 8♥ 3♠ 4♥ 5♦ 6♣ 7♠ 9♦ 10♣ J♠",
                "3♠ 4♥ 5♦ 6♣ 7♠ 8♠ 9♦ 10♣ J♠ 8♥",
                "3♠ 4♥ 5♦ 6♣ 7♠ 8♠ 8♥ 9♦ 10♣ J♠",
            }, Ways(Cards.Hand("3♠ 4♥ 5♦ 6♣ 7♠ 8♠ 8♥ 9♦ 10♣ J♠")));
        }

        [Fact]
        public void ArrangeBoundsAndTheOrderOfPairsAndFourOfAKind() {
            Assert.Empty(Ways(new List<Card>()));
            Assert.Empty(Ways(Cards.Hand("3♠ 3♥ 4♠ 4♥ 5♠ 5♥ 6♠ 6♥ 9♠ 9♥ 9♦ 9♣ K♦ A♦")));
            // The split way equals the straight-first way and is left out.
            Assert.Equal(new[] { "3♠ 4♥ 5♦ 6♣ K♦", "3♠ 4♥ 5♦ 6♣ K♦" }, Ways(Cards.Hand("3♠ 4♥ 5♦ 6♣ K♦")));
            // Four consecutive pairs go ahead of four of a kind; three go after it.
            Assert.Equal("3♠ 3♥ 4♠ 4♥ 5♠ 5♥ 6♠ 6♥ 9♠ 9♣ 9♦ 9♥", Ways(Cards.Hand("3♠ 3♥ 4♠ 4♥ 5♠ 5♥ 6♠ 6♥ 9♠ 9♥ 9♦ 9♣"))[0]);
            Assert.Equal("9♠ 9♣ 9♦ 9♥ 3♠ 3♥ 4♠ 4♥ 5♠ 5♥", Ways(Cards.Hand("3♠ 3♥ 4♠ 4♥ 5♠ 5♥ 9♠ 9♥ 9♦ 9♣"))[0]);
        }

        [Fact]
        public void CombinationsTakeWhatTheyReturnFromTheHand() {
            List<Card> hand = Cards.Hand("3♠ 4♥ 5♦ 6♣ 7♠ 8♠ 9♦ 10♣ J♠ Q♦ K♦ A♥ 2♥ 3♥");
            Assert.Equal("3♠ 4♥ 5♦ 6♣ 7♠ 8♠ 9♦ 10♣ J♠ Q♦ K♦ A♥ 2♥", Cards.Text(TLMNLogicCenter.GetDragonStaight(hand)));
            Assert.Equal("3♥", Cards.Text(hand));
            hand = Cards.Hand("3♠ 4♥ 5♦ 6♣ 7♠ 8♠ 9♦ 10♣ J♠ Q♦ K♦ A♥ 3♥");
            Assert.Empty(TLMNLogicCenter.GetDragonStaight(hand));
            Assert.Equal(13, hand.Count);

            hand = Cards.Hand("3♠ 3♥ 4♠ 9♠ 9♥ 9♦ K♦");
            Assert.Equal("3♠ 3♥ 9♠ 9♦ 9♥", Cards.Text(TLMNLogicCenter.GetTwoPair(hand)));
            Assert.Equal("4♠ K♦", Cards.Text(hand));

            hand = Cards.Hand("7♦ 3♠ 4♥ 5♦ 3♥");
            Assert.Equal("3♠ 4♥ 5♦", Cards.Text(TLMNLogicCenter.GetStaight(hand)));
            Assert.Equal("7♦ 3♥", Cards.Text(hand));

            hand = Cards.Hand("9♠ 9♥ 9♦ 9♣ 5♠ 5♥ 5♦ K♦");
            Assert.Equal("9♠ 9♣ 9♦ 9♥", Cards.Text(TLMNLogicCenter.GetFOK(hand)));
            Assert.Equal("5♠ 5♥ 5♦ K♦", Cards.Text(hand));

            hand = Cards.Hand("3♠ 3♥ 4♠ 4♥ 4♦ 5♠ 5♥ 9♠ 9♥");
            Assert.Equal("3♠ 3♥ 4♠ 4♦ 5♠ 5♥", Cards.Text(TLMNLogicCenter.GetPair(hand)));
            Assert.Equal("4♥ 9♠ 9♥", Cards.Text(hand));

            Assert.Equal(13, TLMNUnitilies.GetRank(Card.fromString("A♠")));
            Assert.Equal(15, TLMNUnitilies.GetRank(Rank.fromString("2")));
            Assert.Equal(12, TLMNUnitilies.GetRank(Card.fromString("K♠")));
        }

        [Fact]
        public void TwoEndsEveryRun() {
            List<Card> hand = Cards.Hand("Q♠ K♥ A♦ 2♣");
            Assert.Equal("Q♠ K♥ A♦", Cards.Text(TLMNLogicCenter.GetStaight(hand)));
            Assert.Equal("2♣", Cards.Text(hand));
            Assert.Empty(TLMNLogicCenter.GetPair(Cards.Hand("K♠ K♥ A♠ A♥ 2♠ 2♥")));
        }
    }
}
