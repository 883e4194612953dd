/*
 * Checks the card model and its helpers: parsing and printing cards, ranks and suits, dealing from
 * a Deck, sorting with rank and suit comparators, melds, list helpers, and a meld graph with the
 * tree built from it. Most tests deal cards through Cards.Hand, which draws from a fresh 52-card
 * deck, and compare results as space-joined text. The first test runs the library assembly's entry
 * point through Cards.RunMain, which swaps the console streams during the call.
 */
using System;
using System.Collections.Generic;
using CardLib.CallBack;
using CardLib.Model;
using CardLib.Utilities;
using PhomLib.Graph;
using PhomLib.Helper;
using PhomLib.Models;
using PhomLib.Tree;
using Xunit;

namespace Tests
{
    public class CardLibTests
    {
        [Fact]
        public void StartPrintsTheSuitOfItsSample()
        {
            Assert.Equal("----> ♦\n", Cards.RunMain(typeof(Card).Assembly));
        }

        [Fact]
        public void CardsRanksAndSuitsConvertBetweenTextAndValues()
        {
            Assert.Equal("10♥", Card.fromString("10♥").ToString());
            Assert.Equal("Q♠", Card.fromString("q♠").ToString());
            Assert.Null(Card.fromString("  "));
            // The asserted ids fit rank value times four plus suit value, with A as rank 0 and ♠,
            // ♣, ♥ as suits 0, 1, 3: J♥ is 10*4+3 = 43.
            Assert.Equal(43, Card.fromString("J♥").Id);
            Assert.False(Card.fromString("J♥").Equals(null));
            // Equals is false for null and for a string with the same text as the card.
            Assert.False(Card.fromString("J♥").Equals("J♥"));
            Assert.Equal("J♥", Card.fromValue(43).ToString());
            Assert.Equal("A♠", Card.stringFromValue(0));
            Assert.Equal("10", Rank.fromString("10").iconToString());
            Assert.Same(Rank.fromValue(12), Rank.fromString("K"));
            // Suit names match with surrounding spaces trimmed, but fromIcon rejects a padded icon
            // below.
            Assert.Same(Suit.fromValue(3), Suit.fromString(" Heart "));
            Assert.Same(Suit.fromValue(3), Suit.fromIcon("♥"));
        }

        [Fact]
        public void TextOrValuesOutsideTheDeckGiveNothingOrThrow()
        {
            Assert.Null(Rank.fromString("14"));
            // A bad suit gives null, but unreadable rank text such as x makes fromString throw
            // FormatException.
            Assert.Null(Card.fromString("5x"));
            Assert.Null(Suit.fromIcon(" ♥"));
            // 52 is one past the last id, 51, and prints as the empty-card text instead of
            // failing.
            Assert.Equal(" [] ", Card.fromValue(52).ToString());
            Assert.Throws<FormatException>(() => Card.fromString("x♥"));
        }

        [Fact]
        public void DeckHandsOutCardsByTextIdRankAndSuitOrAtRandom()
        {
            Deck deck = new Deck(new List<Rank>(Rank.KING_HIGH), new List<Suit>(Suit.SPADE_CLUB_DIAMOND_HEART));
            deck.renew();
            // PeekCard and PeekCards read cards by id without taking them, so the size stays 52.
            Assert.Equal(52, deck.size());
            Assert.Equal("J♥", deck.PeekCard(43).ToString());
            Assert.Equal("A♠ 2♠", Cards.Text(deck.PeekCards(new int[] { 0, 4 })));
            Assert.Equal(52, deck.size());

            // Text lookup tolerates a leading space.
            Assert.Equal("5♦", deck.getCard(" 5♦").ToString());
            Assert.Equal("J♥", deck.getCard(43).ToString());
            Assert.Equal("K♣", deck.getCard(Rank.fromValue(12), Suit.fromValue(1)).ToString());
            Assert.Equal("A♠ 2♠", Cards.Text(deck.getCards(new int[] { 0, 4 })));
            Assert.Equal("3♠", Cards.Text(deck.getCards(new List<int> { 8 })));
            Assert.Equal("10♥ Q♠", Cards.Text(deck.getCards("10♥ Q♠")));
            Card drawn = deck.getCard();
            Assert.DoesNotContain(drawn, deck.getRemainingCards());
            Assert.Equal(3, deck.getCards(3).Count);
            // Every get call removed what it returned: eight named cards, one random draw and
            // three more leave 52 - 12 = 40.
            Assert.Equal(40, deck.size());
            // J♥ is already taken, so asking for it again gives null.
            Assert.Null(deck.getCard(43));
            Assert.False(deck.isEmpty());
        }

        [Fact]
        public void DeckRefusesBadRequestsAndRunsOut()
        {
            Deck deck = new Deck(new List<Rank> { Rank.fromValue(0) }, new List<Suit>(Suit.SPADE_CLUB_DIAMOND_HEART));
            deck.renew();
            // An aces-only deck holds four cards, and asking for zero cards throws.
            Assert.Throws<Exception>(() => deck.getCards(0));
            // A repeated id yields its card once.
            Assert.Equal("A♠", Cards.Text(deck.getCards(new int[] { 0, 0 })));
            Assert.Null(deck.getCard("5"));
            List<Card> rest = deck.getCards(4);
            Assert.Equal(3, rest.FindAll(c => c != null).Count);
            // Asking for more cards than remain pads with null: three aces are left, so the fourth
            // entry is null and the deck ends empty.
            Assert.Null(rest[3]);
            Assert.True(deck.isEmpty());
        }

        [Fact]
        public void SortsByRankAndBySuitInBothOrders()
        {
            CardArrangement arrangement = new CardArrangement(new RankComparator(new List<Rank>(Rank.TWO_HIGH)),
                new SuitComparator(new List<Suit>(Suit.SPADE_CLUB_DIAMOND_HEART)));
            List<Card> cards = Cards.Hand("2♠ K♥ A♦ 3♣");
            // TWO_HIGH puts 2 on top and A next, so ascending rank order is 3, K, A, 2.
            Assert.Equal("3♣ K♥ A♦ 2♠", Cards.Text(arrangement.sortCardsByRank(cards, SortOrderType.ASCENDING)));
            Assert.Equal("2♠ A♦ K♥ 3♣", Cards.Text(arrangement.sortCardsByRank(cards.ToArray(), SortOrderType.DESCENDING)));
            Assert.Equal("2♠ 3♣ A♦ K♥", Cards.Text(arrangement.sortCardsBySuit(cards.ToArray(), SortOrderType.ASCENDING)));
            Assert.Equal("K♥ A♦ 3♣ 2♠", Cards.Text(arrangement.sortCardsBySuit(cards, SortOrderType.DESCENDING)));
            // Sorting returns new lists and the hand keeps its dealt order.
            Assert.Equal("2♠ K♥ A♦ 3♣", Cards.Text(cards));
        }

        [Fact]
        public void ComparatorsRefuseAListOfTheWrongSize()
        {
            // A rank list needs all 13 ranks and a suit list all 4 suits; 12, 3 or null throws.
            Assert.Throws<Exception>(() => new RankComparator(new List<Rank>(Rank.KING_HIGH).GetRange(0, 12)));
            Assert.Throws<Exception>(() => new SuitComparator(new List<Suit>(Suit.SPADE_CLUB_DIAMOND_HEART).GetRange(0, 3)));
            Assert.Throws<Exception>(() => new SuitComparator(null));
        }

        [Fact]
        public void MeldHoldsEachCardOnceAndHelpersJoinAndMatchCards()
        {
            List<Card> fives = Cards.Hand("5♠ 5♥ 5♦");
            Meld meld = new PhomMeld();
            foreach (Card c in fives)
            {
                Assert.True(meld.add(c));
            }
            // A separate Card with the same text is refused, so duplicates are found by value.
            Assert.False(meld.add(Card.fromString("5♥")));
            Assert.Equal(3, meld.size());
            Assert.True(meld.remove(fives[1]));
            Assert.Equal("5♠ 5♦", meld.ToString());

            Assert.Equal("A♠, 10♥", CardGameCommonUtils.implode(Cards.Hand("A♠ 10♥"), ", "));
            Assert.Equal("", CardGameCommonUtils.implode(new List<Card>(), " "));
            Assert.Equal("1-2", CardGameCommonUtils.implode(new object[] { 1, 2 }, "-"));
            Assert.True(CardGameCommonUtils.isSimilarLists(Cards.Hand("A♠ 10♥"), Cards.Hand("10♥ A♠")));
            Assert.False(CardGameCommonUtils.isSimilarLists(Cards.Hand("A♠ 10♥"), Cards.Hand("A♠ 10♣")));
            // Only listed cards the text names come back, in the text's order; extra spaces are
            // skipped and K♦, not in the list, is dropped.
            Assert.Equal("10♥ A♠", Cards.Text(CardGameCommonUtils.getCardChildrenByString(" 10♥  A♠ K♦", Cards.Hand("A♠ 10♥ 2♣"))));
        }

        /// <summary>
        /// Collects each object the tree passes to apply, in visiting order; each prints as
        /// card#depth, the root at depth 0.
        /// </summary>
        class Recorder : BrowseCallBack
        {
            public List<object> Seen = new List<object>();

            public void apply(object obj)
            {
                Seen.Add(obj);
            }
        }

        [Fact]
        public void GraphSkipsDuplicatesAndTreeIsBrowsedParentFirst()
        {
            PhomGraph graph = new PhomGraph();
            graph.buildFromCards(Cards.Hand("5♠ 6♠ 5♥ K♦"));
            PhomVertex five = graph.Vertexs[0];
            PhomEdge edge = graph.Edges[0];
            // Re-adding an existing vertex or edge changes nothing: the only links are 5♠–6♠ and
            // 5♠–5♥, and K♦ has none.
            graph.addVertex(five);
            graph.addEdge(edge);
            Assert.Equal(4, graph.Vertexs.Count);
            Assert.Equal(2, graph.Edges.Count);
            Assert.Same(graph.Vertexs[1], edge.getVertexNext(five));
            Assert.Same(five, edge.getVertexNext(graph.Vertexs[1]));
            // getVertexNext gives the edge's other end, or null for a vertex off the edge.
            Assert.Null(edge.getVertexNext(graph.Vertexs[3]));

            PhomGraph trio = new PhomGraph();
            trio.buildFromCards(Cards.Hand("5♠ 6♠ 5♥"));
            PhomTree tree = new GraphToTreeHelper(trio).execute();
            Recorder recorder = new Recorder();
            // Every vertex starts a depth-1 branch that follows edges without revisiting a card,
            // each node before its children: from 6♠ the path reaches 5♠ at depth 2, then 5♥ at
            // depth 3.
            tree.browse(recorder);
            Assert.Equal("root#0 5♠#1 6♠#2 5♥#2 6♠#1 5♠#2 5♥#3 5♥#1 5♠#2 6♠#3", string.Join(" ", recorder.Seen));
        }
    }
}
