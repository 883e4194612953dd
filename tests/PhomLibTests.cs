/*
 * Checks the Phom logic in PhomLogicCenter: which card groups form a set or run, how a hand splits
 * into melds and leftovers, how it is laid out for display, and the stolen-card rules for
 * stealing, laying down and keeping cards. Results are compared as text, with melds joined by " |
 * " and leftovers after " / ". Each stolen card must end in a meld, and no two may share one; the
 * tests show which calls throw when this fails and which return nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CardLib.Model;
using PhomLib.Graph;
using PhomLib.Helper;
using PhomLib.Models;
using PhomLib.Utility;
using Xunit;

namespace Tests
{
    public class PhomLibTests
    {
        /// <summary>
        /// Shared empty stolen list for calls where nothing was stolen.
        /// </summary>
        private static readonly List<Card> NoStolen = new List<Card>();

        private static List<string> Ways(List<Card[]> ways)
        {
            return ways.Select(w => Cards.Text(w)).ToList();
        }

        private static string Melds(MeldsAndRemainingCards split)
        {
            return string.Join(" | ", split.Melds) + " / " + Cards.Text(split.RemainingCards);
        }

        /// <summary>
        /// PhomLib's exceptions are internal, so they are told apart by their type's name.
        /// </summary>
        private static string Thrown(string exceptionName, Action action)
        {
            // ThrowsAny also accepts subclasses, so the exact type is then checked by its name.
            System.Exception ex = Assert.ThrowsAny<System.Exception>(action);
            Assert.Equal(exceptionName, ex.GetType().Name);
            return ex.Message;
        }

        private static string StolenCardError(Action action)
        {
            return Thrown("NoMeldForStolenCardException", action);
        }

        [Fact]
        public void StartListsTheGroupingsOfItsSampleHand()
        {
            // Neither split the meld search finds gives both stolen cards, 9♥ and 8♣, a meld, so
            // none is listed.
            Assert.Equal("Meld\n=============================== End \n", Cards.RunMain(typeof(PhomLogicCenter).Assembly));
        }

        [Fact]
        public void MeldTypeDecidesWhatAPhomMeldAccepts()
        {
            // Three of one rank is a set, and three consecutive cards of one suit in any order
            // form a run; a mixed suit breaks the run.
            Assert.Equal(PhomMeldType.RANK, PhomLogicCenter.caculateMeldType(Cards.Hand("5♠ 5♥ 5♦")));
            Assert.Equal(PhomMeldType.SUIT, PhomLogicCenter.caculateMeldType(Cards.Hand("9♠ 7♠ 8♠")));
            Assert.Equal(PhomMeldType.NONE, PhomLogicCenter.caculateMeldType(Cards.Hand("7♠ 8♠ 9♥")));

            PhomMeld run = new PhomMeld();
            run.createFromExistingCards(Cards.Hand("7♠ 8♠ 9♠"));
            // A run takes only cards of its suit that extend it: 9♥ is refused, 10♠ grows it to
            // four, and toIntArray gives ids 24 to 36, four apart per rank.
            Assert.False(run.add(Card.fromString("9♥")));
            Assert.True(run.add(Card.fromString("10♠")));
            Assert.Same(Suit.fromIcon("♠"), run.getBaseSuit());
            Assert.Null(run.getBaseRank());
            Assert.Equal(new int[] { 24, 28, 32, 36 }, run.toIntArray());

            PhomMeld set = new PhomMeld();
            set.createFromExistingCards(Cards.Hand("5♠ 5♥"));
            // A two-card set already fixes its base rank, 5 being rank value 4, and leaves the
            // base suit null, the reverse of a run.
            Assert.Same(Rank.fromValue(4), set.getBaseRank());
            Assert.Null(set.getBaseSuit());

            PhomMeld invalid = new PhomMeld();
            Thrown("PhomMeldInvalidException", () => invalid.createFromExistingCards(Cards.Hand("7♠ 9♠ 10♠")));
            // A failed createFromExistingCards leaves the meld empty.
            Assert.Equal(0, invalid.size());
        }

        /// <summary>
        /// 5♠ 7♠ still counts as a run type though 5♠ 8♠ does not; a gap among three cards, a mixed
        /// set and run, or a single card do not count, and A counts low before 2 and 3.
        /// </summary>
        [Theory]
        [InlineData("5♠ 7♠", PhomMeldType.SUIT)]
        [InlineData("5♠ 8♠", PhomMeldType.NONE)]
        [InlineData("5♠ 7♠ 8♠", PhomMeldType.NONE)]
        [InlineData("5♠ 6♠ 8♠", PhomMeldType.NONE)]
        [InlineData("A♠ 2♠ 3♠", PhomMeldType.SUIT)]
        [InlineData("5♠ 5♥ 5♦ 6♦", PhomMeldType.NONE)]
        [InlineData("5♠", PhomMeldType.NONE)]
        public void MeldTypeEdgeCases(string cards, PhomMeldType type)
        {
            Assert.Equal(type, PhomLogicCenter.caculateMeldType(Cards.Hand(cards)));
        }

        [Fact]
        public void FindsTheBestSplitAndKeepsOnlySplitsThatMeldEachStolenCard()
        {
            List<Card> hand = Cards.Hand("5♠ 5♥ 5♦ 6♦ 7♦ 6♠ 7♠");
            // Without stolen cards the two runs win over the set of fives, and 5♥ is left over.
            Assert.Equal("5♠ 6♠ 7♠ | 5♦ 6♦ 7♦ / 5♥", Melds(PhomLogicCenter.caculateExistingMelds(hand)));

            List<Card> stolen = Cards.Hand("5♥");
            // With 5♥ stolen it must be melded, so the set of fives is chosen and the runs break
            // up into leftovers.
            Assert.Equal("5♠ 5♥ 5♦ / 6♦ 6♠ 7♦ 7♠", Melds(PhomLogicCenter.caculateExistingMelds(hand, stolen)));
            Assert.Equal(new[] { "5♠ 5♥ 5♦ / 6♦ 6♠ 7♦ 7♠" }, PhomLogicCenter.caculateExistingMeldsInAllWay(hand, stolen).Select(Melds));
            Assert.Equal(new[] { "5♠ 5♥ 5♦ / 6♦ 6♠ 7♦ 7♠" }, PhomLogicCenter.caculateExistingMeldsRankPriorityHigh(hand, stolen).Select(Melds));
            // The suit-first search only finds the runs, which leave 5♥ out, so it returns no
            // split instead of throwing.
            Assert.Empty(PhomLogicCenter.caculateExistingMeldsSuitPriorityHigh(hand, stolen));
            // The fourth five joins the meld in the suit-first search too.
            Assert.Equal(new[] { "5♠ 5♥ 5♦ 5♣ / " }, PhomLogicCenter.caculateExistingMeldsSuitPriorityHigh(Cards.Hand("5♠ 5♥ 5♦ 5♣"), NoStolen).Select(Melds));
        }

        [Fact]
        public void StolenCardsLeftOverOrSharingAMeldAreRefused()
        {
            List<Card> hand = Cards.Hand("A♠ 2♠ 3♠ 5♥ 5♦ 5♣ 9♥ 10♣ K♦");
            // 9♥ fits no meld, so caculateExistingMelds throws and its message names the stranded
            // card.
            Assert.Equal("cannot to find meld for stolen card(s) : 9♥",
                StolenCardError(() => PhomLogicCenter.caculateExistingMelds(hand, Cards.Hand("9♥"))));

            // The split that melds both 5♥ and 5♦ puts them in one meld; the other strands 5♥.
            List<Card> fives = Cards.Hand("5♠ 5♥ 5♦ 6♦ 7♦ 6♠ 7♠");
            List<Card> stolen = Cards.Hand("5♥ 5♦");
            Assert.Equal("cannot to find meld for stolen card(s) : 5♥",
                StolenCardError(() => PhomLogicCenter.caculateExistingMelds(fives, stolen)));
            // arrangeCards returns an empty list in the same case.
            Assert.Empty(PhomLogicCenter.arrangeCards(fives, stolen));
        }

        [Fact]
        public void ArrangesMeldCardsFirstThenTheLeftovers()
        {
            List<Card> hand = Cards.Hand("3♥ 4♥ 5♥ 5♠ 5♣ 7♦ 8♦ 9♦ 9♠ 9♣");
            // Rank-first melds the 5s and 9s, and the leftover pairs 7♦ 8♦ and 3♥ 4♥ each come in
            // both orders: 2 × 2 = 4 ways.
            string[] rankWays =
            {
                "5♥ 5♠ 5♣ 9♦ 9♠ 9♣ 7♦ 8♦ 3♥ 4♥",
                "5♥ 5♠ 5♣ 9♦ 9♠ 9♣ 7♦ 8♦ 4♥ 3♥",
                "5♥ 5♠ 5♣ 9♦ 9♠ 9♣ 8♦ 7♦ 3♥ 4♥",
                "5♥ 5♠ 5♣ 9♦ 9♠ 9♣ 8♦ 7♦ 4♥ 3♥",
            };
            // Suit-first melds the heart and diamond runs and leaves 9♠ 9♣ and 5♠ 5♣.
            string suitWay = "3♥ 4♥ 5♥ 7♦ 8♦ 9♦ 9♠ 9♣ 5♠ 5♣";
            Assert.Equal(rankWays, Ways(PhomLogicCenter.arrangeCards(hand)));
            // With nothing stolen only the rank-first ways come back, and stealing 5♥ appends the
            // suit-first way.
            Assert.Equal(rankWays.Append(suitWay), Ways(PhomLogicCenter.arrangeCards(hand, Cards.Hand("5♥"))));
            Assert.Equal(rankWays, Ways(PhomLogicCenter.arrangeCardsRankPriorityHigh(hand, NoStolen)));
            Assert.Equal(new[] { suitWay }, Ways(PhomLogicCenter.arrangeCardsSuitPriorityHigh(hand, NoStolen)));
            // arrangeCardsRankAndSuit alternates each rank-first way with the suit-first way.
            Assert.Equal(rankWays.SelectMany(w => new[] { w, suitWay }), Ways(PhomLogicCenter.arrangeCardsRankAndSuit(hand, NoStolen)));
        }

        [Fact]
        public void RankAndSuitWaysThatAgreeAreGivenOnce()
        {
            // Both searches give the same layout here, and it is listed once.
            Assert.Equal(new[] { "5♠ 6♠ 7♠ K♦" }, Ways(PhomLogicCenter.arrangeCardsRankAndSuit(Cards.Hand("5♠ 6♠ 7♠ K♦"), NoStolen)));
        }

        [Fact]
        public void LeftoversGoLargestGroupFirstThenHigherGroupThenSinglesAscending()
        {
            PhomGraph graph = new PhomGraph();
            graph.buildFromCards(Cards.Hand("K♦ 2♣ 8♦ 9♦ 10♠ 10♣ 5♠ 5♥ 6♥"));
            ArrangeCardsHelper helper = new ArrangeCardsHelper(graph);
            // With no melds, leftovers are grouped by graph links: the linked 5♠ 5♥ 6♥ first, then
            // 10♠ 10♣ ahead of the lower 8♦ 9♦, then the unlinked 2♣ and K♦ ascending.
            Assert.Equal("5♠ 5♥ 6♥ 10♠ 10♣ 8♦ 9♦ 2♣ K♦", Cards.Text(helper.getFirstWay()));
            List<string> ways = Ways(helper.getAllWays());
            // Each of the three groups comes in either order, 2 × 2 × 2 = 8 ways; the last
            // reverses all three while the singles stay.
            Assert.Equal(8, ways.Count);
            Assert.Equal("5♠ 5♥ 6♥ 10♠ 10♣ 8♦ 9♦ 2♣ K♦", ways[0]);
            Assert.Equal("6♥ 5♥ 5♠ 10♣ 10♠ 9♦ 8♦ 2♣ K♦", ways[7]);
        }

        [Fact]
        public void StealingIsAdvisedOnlyWhenTheTakenCardMelds()
        {
            List<Card> hand = Cards.Hand("5♥ 6♥ 9♠ 9♣ K♦");
            // 7♥ makes a run with 5♥ 6♥, so stealing is both allowed and advised, while 2♦ melds
            // with nothing.
            Assert.True(PhomLogicCenter.shouldStealCardAction(Card.fromString("7♥"), hand, NoStolen));
            Assert.True(PhomLogicCenter.isValidStealCardAction(Card.fromString("7♥"), hand, NoStolen));
            Assert.False(PhomLogicCenter.shouldStealCardAction(Card.fromString("2♦"), hand, NoStolen));
            Assert.False(PhomLogicCenter.isValidStealCardAction(Card.fromString("2♦"), hand, NoStolen));
        }

        [Fact]
        public void StealingThatCostsAMeldOrComesTooEarlyIsNotAdvised()
        {
            // 9♥ can only join the run, which swallows 8♥ and breaks the set of eights.
            List<Card> hand = Cards.Hand("5♥ 6♥ 7♥ 8♥ 8♠ 8♣");
            Assert.False(PhomLogicCenter.shouldStealCardAction(Card.fromString("9♥"), hand, NoStolen));
            // A steal is valid when the taken card melds, but it is advised only if no meld is
            // lost.
            Assert.True(PhomLogicCenter.isValidStealCardAction(Card.fromString("9♥"), hand, NoStolen));

            List<Card> two = Cards.Hand("5♥ 6♥");
            Assert.False(PhomLogicCenter.shouldStealCardAction(Card.fromString("7♥"), two, NoStolen));
            // With only two cards in hand, taking 7♥ is neither advised nor allowed, though it
            // would complete a run.
            Assert.False(PhomLogicCenter.isValidStealCardAction(Card.fromString("7♥"), two, NoStolen));

            // An already stolen K♦ with no meld makes shouldStealCardAction throw instead of
            // returning false.
            StolenCardError(() => PhomLogicCenter.shouldStealCardAction(Card.fromString("7♥"), Cards.Hand("5♥ 6♥ K♦"), Cards.Hand("K♦")));
        }

        [Fact]
        public void LaysDownTouchedCardsThatMeldWholly()
        {
            Assert.True(PhomLogicCenter.CheckMeldAndStolensCard(Cards.Hand("5♥ 6♥ 7♥"), Cards.Hand("5♥ 6♥ 7♥ 9♠ 9♣ 9♦"), Cards.Hand("7♥")));
        }

        [Fact]
        public void LayingDownIsRefusedForLeftoversNoMeldOrAStrandedStolenCard()
        {
            // Laying down is refused when a laid card such as K♦ is in no meld, when the laid
            // cards form no meld, or when two stolen cards share one meld.
            Assert.False(PhomLogicCenter.CheckMeldAndStolensCard(Cards.Hand("5♥ 6♥ 7♥ K♦"), Cards.Hand("5♥ 6♥ 7♥ K♦"), Cards.Hand("7♥")));
            Assert.False(PhomLogicCenter.CheckMeldAndStolensCard(Cards.Hand("5♥ 9♠"), Cards.Hand("5♥ 9♠"), NoStolen));
            Assert.False(PhomLogicCenter.CheckMeldAndStolensCard(Cards.Hand("5♥ 6♥ 7♥"), Cards.Hand("5♥ 6♥ 7♥"), Cards.Hand("5♥ 7♥")));
            // Laying 5♥ 6♥ 7♥ leaves the stolen 8♥ with no meld in the rest of the hand.
            Assert.False(PhomLogicCenter.CheckMeldAndStolensCard(Cards.Hand("5♥ 6♥ 7♥"), Cards.Hand("5♥ 6♥ 7♥ 8♥ 9♠ 9♣"), Cards.Hand("8♥")));
        }

        [Fact]
        public void CardIsRequiredWhenItsStolenMeldWouldFallApart()
        {
            Assert.True(PhomLogicCenter.RequireCardInMeld(Card.fromString("6♥"), Cards.Hand("5♥ 6♥ 7♥ 9♠"), Cards.Hand("7♥")));
            // 8♥ can go because 5♥ 6♥ 7♥ still holds the stolen 7♥, but without 6♥ the 7♥ has no
            // meld.
            Assert.False(PhomLogicCenter.RequireCardInMeld(Card.fromString("8♥"), Cards.Hand("5♥ 6♥ 7♥ 8♥ 9♠"), Cards.Hand("7♥")));
        }

        [Fact]
        public void RequiredCardRules()
        {
            // Taking 6♥ out of the middle of a four-card run leaves no meld.
            Assert.True(PhomLogicCenter.RequireCardInMeld(Card.fromString("6♥"), Cards.Hand("5♥ 6♥ 7♥ 8♥"), Cards.Hand("7♥")));
            // A card in no meld with a stolen card is free.
            Assert.False(PhomLogicCenter.RequireCardInMeld(Card.fromString("K♦"), Cards.Hand("5♥ 6♥ 7♥ K♦"), Cards.Hand("7♥")));
            // With nothing stolen, no card is required, even from a run.
            Assert.False(PhomLogicCenter.RequireCardInMeld(Card.fromString("6♥"), Cards.Hand("5♥ 6♥ 7♥ 8♥"), NoStolen));
        }
    }
}
