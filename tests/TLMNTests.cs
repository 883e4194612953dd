/*
 * Checks TLMNLogicCenter, which lays a hand out in up to three ways and takes combinations out of
 * it: dragon straights, straights, consecutive pairs and four of a kind. Each Get method is shown
 * to remove from the passed list exactly the cards it returns.
 */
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
            // An empty hand and a fourteen-card hand both give no arrangement.
            Assert.Empty(Ways(new List<Card>()));
            Assert.Empty(Ways(Cards.Hand("3♠ 3♥ 4♠ 4♥ 5♠ 5♥ 6♠ 6♥ 9♠ 9♥ 9♦ 9♣ K♦ A♦")));
            // The split way equals the straight-first way and is left out.
            Assert.Equal(new[] { "3♠ 4♥ 5♦ 6♣ K♦", "3♠ 4♥ 5♦ 6♣ K♦" }, Ways(Cards.Hand("3♠ 4♥ 5♦ 6♣ K♦")));
            // Four consecutive pairs go ahead of four of a kind; three go after it.
            Assert.Equal("3♠ 3♥ 4♠ 4♥ 5♠ 5♥ 6♠ 6♥ 9♠ 9♣ 9♦ 9♥", Ways(Cards.Hand("3♠ 3♥ 4♠ 4♥ 5♠ 5♥ 6♠ 6♥ 9♠ 9♥ 9♦ 9♣"))[0]);
            Assert.Equal("9♠ 9♣ 9♦ 9♥ 3♠ 3♥ 4♠ 4♥ 5♠ 5♥", Ways(Cards.Hand("3♠ 3♥ 4♠ 4♥ 5♠ 5♥ 9♠ 9♥ 9♦ 9♣"))[0]);
        }

        /// <summary>
        /// Asserts both what a combination returns and that those cards are gone from the hand.
        /// </summary>
        private static void Takes(System.Func<List<Card>, List<Card>> combination, string hand, string taken, string left) {
            List<Card> cards = Cards.Hand(hand);
            Assert.Equal(taken, Cards.Text(combination(cards)));
            Assert.Equal(left, Cards.Text(cards));
        }

        [Fact]
        public void CombinationsTakeWhatTheyReturnFromTheHand() {
            // A dragon takes thirteen consecutive ranks from 3 to 2, and the second 3 stays;
            // twelve ranks take nothing.
            Takes(TLMNLogicCenter.GetDragonStaight, "3♠ 4♥ 5♦ 6♣ 7♠ 8♠ 9♦ 10♣ J♠ Q♦ K♦ A♥ 2♥ 3♥",
                    "3♠ 4♥ 5♦ 6♣ 7♠ 8♠ 9♦ 10♣ J♠ Q♦ K♦ A♥ 2♥", "3♥");
            Takes(TLMNLogicCenter.GetDragonStaight, "3♠ 4♥ 5♦ 6♣ 7♠ 8♠ 9♦ 10♣ J♠ Q♦ K♦ A♥",
                    "", "3♠ 4♥ 5♦ 6♣ 7♠ 8♠ 9♦ 10♣ J♠ Q♦ K♦ A♥");
            // GetTwoPair takes the pair of 3s and all three 9s and leaves the singles; suits come
            // out ordered ♠ ♣ ♦ ♥.
            Takes(TLMNLogicCenter.GetTwoPair, "3♠ 3♥ 4♠ 9♠ 9♥ 9♦ K♦", "3♠ 3♥ 9♠ 9♦ 9♥", "4♠ K♦");
            // Only consecutive ranks are taken, so 7♦ after the gap and the extra 3♥ stay.
            Takes(TLMNLogicCenter.GetStaight, "7♦ 3♠ 4♥ 5♦ 3♥", "3♠ 4♥ 5♦", "7♦ 3♥");
            Takes(TLMNLogicCenter.GetFOK, "9♠ 9♥ 9♦ 9♣ 5♠ 5♥ 5♦ K♦", "9♠ 9♣ 9♦ 9♥", "5♠ 5♥ 5♦ K♦");
            // Three consecutive pairs are taken, one pair per rank, leaving 4♥ and the separate
            // 9s; the next hand holds two such runs, 3 to 5 and 7 to 9.
            Takes(TLMNLogicCenter.GetPair, "3♠ 3♥ 4♠ 4♥ 4♦ 5♠ 5♥ 9♠ 9♥", "3♠ 3♥ 4♠ 4♦ 5♠ 5♥", "4♥ 9♠ 9♥");
            Takes(TLMNLogicCenter.GetPair, "3♠ 3♥ 4♠ 4♥ 5♠ 5♥ 7♠ 7♥ 8♠ 8♥ 9♠ 9♥ K♦",
                    "3♠ 3♥ 4♠ 4♥ 5♠ 5♥ 7♠ 7♥ 8♠ 8♥ 9♠ 9♥", "K♦");

            // A is 13 and K 12, but 2 is 15, leaving 14 unused.
            Assert.Equal(13, TLMNUnitilies.GetRank(Card.fromString("A♠")));
            Assert.Equal(15, TLMNUnitilies.GetRank(Rank.fromString("2")));
            Assert.Equal(12, TLMNUnitilies.GetRank(Card.fromString("K♠")));
        }

        [Fact]
        public void TwoEndsEveryRun() {
            Takes(TLMNLogicCenter.GetStaight, "Q♠ K♥ A♦ 2♣", "Q♠ K♥ A♦", "2♣");
            // Pairs of K, A and 2 give nothing.
            Assert.Empty(TLMNLogicCenter.GetPair(Cards.Hand("K♠ K♥ A♠ A♥ 2♠ 2♥")));
        }
    }
}
