/*
 * Finds melds in a hand with a greedy search. caculateMeldType classifies a group as RANK (equal
 * ranks), SUIT (one suit, consecutive ranks) or NONE, and getMeld takes the first three-card group
 * in list order that has the wanted type. The caculateExisting methods sort a copy of the hand
 * both ways, pull out melds until a search fails, then offer the leftover cards to the melds
 * already found, keeping only results unequal to earlier ones. caculateExistingMelds ranks the
 * results of the all-ways search, and the CardArrangement given to the constructor does all the
 * sorting.
 */
using CardLib.Model;
using CardLib.Utilities;
using PhomLib.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PhomLib.Helper
{
    public class PhomMeldHelper
    {

        private CardArrangement cardArrangement;

        public PhomMeldHelper(CardArrangement cardArrangement)
        {
            this.cardArrangement = cardArrangement;
        }

        /*
         * Lấy mili đầu tiên tìm thấy =>>có độ ưu tiên 
         * 
         * */
        private PhomMeld getMeld(List<Card> cards, PhomMeldType type)
        {
            // Tries triples i < j < e in list order and returns the first of the wanted type, so
            // the sort order picks the meld: ascending 3, 4, 5, 6 of spades gives 3, 4, 5, while
            // descending gives 6, 5, 4. Returns null when no triple fits, including when fewer
            // than three cards are left; the cost grows with the cube of the card count.
            int n = cards.Count;
            for (int i = 0; i < n - 2; i++)
                for (int j = i + 1; j < n - 1; j++)
                    for (int e = j + 1; e < n; e++)
                    {
                        if (caculateMeldType(new Card[] { cards[i], cards[j], cards[e] }.ToList()) == type)
                        {
                            PhomMeld phomMeld = new PhomMeld();
                            phomMeld.add(cards[i]);
                            phomMeld.add(cards[j]);
                            phomMeld.add(cards[e]);
                            return phomMeld;
                        }
                    }
            return null;
        }
        /// <summary>
        /// Tries the preferred type first and falls back to the other; true prefers SUIT, false
        /// prefers RANK.
        /// </summary>
        private PhomMeld getMeldByPriority(List<Card> cards, bool isSuitPriorityHigh)
        {
            PhomMeld result = null;
            if (isSuitPriorityHigh)
            {
                result = getMeld(cards, PhomMeldType.SUIT);
                if (result == null)
                {
                    result = getMeld(cards, PhomMeldType.RANK);
                }
            }
            else
            {
                result = getMeld(cards, PhomMeldType.RANK);
                if (result == null)
                {
                    result = getMeld(cards, PhomMeldType.SUIT);
                }
            }
            return result;
        }

        /*
         * @return : bộ bài đã sort đã lọc lấy meld ưu tiên dây
         * 
         * 
         * */
        public List<MeldsAndRemainingCards> caculateExistingMeldsRankPriorityHigh(List<Card> cards)
        {
            // Rank-first search with one result per sort direction, so there are at most two
            // entries.
            List<MeldsAndRemainingCards> results = new List<MeldsAndRemainingCards>();

            foreach (SortOrderType t in new SortOrderType[] { SortOrderType.ASCENDING, SortOrderType.DESCENDING })
            {

                List<PhomMeld> phomMelds = new List<PhomMeld>();



                // The argument is copied before sorting and the sorted result is copied again, so
                // the removals below never touch the caller's list.
                List<Card> sortedCards = new List<Card>(cardArrangement.sortCardsByRank(new List<Card>(cards), t));

                // A float bound lets the loop run ceil(count/3) times; for example, 7 cards gives
                // 2.33, so 3 passes, and the pass that finds no meld offers the leftovers to the
                // melds.
                float n = sortedCards.Count / 3f;
                for (int i = 0; i < n; i++)
                {
                    PhomMeld phomMeld = getMeldByPriority(sortedCards, false);
                    if (phomMeld != null)
                    {

                        phomMelds.Add(phomMeld);

                        // Takes each meld card out once, at its first equal position.
                        foreach (Card card in phomMeld.Source)
                        {
                            int index = sortedCards.IndexOf(card);
                            if (index != -1)
                                sortedCards.RemoveAt(index);
                        }


                    }
                    else
                    {


                        // No further meld can be found, so each meld in turn is offered every
                        // leftover card, and cards whose add returns true leave sortedCards. They
                        // are gathered first because removing from sortedCards inside its own
                        // foreach would throw InvalidOperationException.
                        foreach (PhomMeld m in phomMelds)
                        {
                            List<Card> removeCards = new List<Card>();
                            foreach (Card card in sortedCards)
                            {
                                bool res = m.add(card);
                                if (res)
                                {
                                    removeCards.Add(card);

                                }

                            }
                            foreach (Card card in removeCards)
                            {
                                sortedCards.Remove(card);
                            }
                        }

                        break;
                    }

                }

                // RemainingCards is what is left after the removals and the leftover offers.
                MeldsAndRemainingCards meldsAndCards = new MeldsAndRemainingCards();
                meldsAndCards.Melds = phomMelds;
                meldsAndCards.RemainingCards = sortedCards;

                // Drops a result that Equals one already kept, since both directions can end the
                // same way.
                bool isAdded = true;
                foreach (MeldsAndRemainingCards mC in results)
                {
                    if (mC.Equals(meldsAndCards))
                    {
                        isAdded = false;
                        break;
                    }
                }
                if (isAdded)
                    results.Add(meldsAndCards);
            }

            return results;

        }

        /*
        * @return : bộ bài đã sort đã lọc lấy meld ưu tiên chất
        * 
        * 
        * */
        public List<MeldsAndRemainingCards> caculateExistingMeldsSuitPriorityHigh(List<Card> cards)
        {
            // Same search as the rank-first version, but with SUIT tried first.
            List<MeldsAndRemainingCards> results = new List<MeldsAndRemainingCards>();
            foreach (SortOrderType t in new SortOrderType[] { SortOrderType.ASCENDING, SortOrderType.DESCENDING })
            {
                List<PhomMeld> phomMelds = new List<PhomMeld>();

                List<Card> sortedCards = new List<Card>(cardArrangement.sortCardsByRank(new List<Card>(cards), t));

                // As in the rank-priority version, 7 cards gives 3 passes.
                float n = sortedCards.Count / 3f;
                for (int i = 0; i < n; i++)
                {
                    PhomMeld phomMeld = getMeldByPriority(sortedCards, true);
                    if (phomMeld != null)
                    {

                        phomMelds.Add(phomMeld);

                        foreach (Card card in phomMeld.Source)
                        {
                            int index = sortedCards.IndexOf(card);
                            if (index != -1)
                                sortedCards.RemoveAt(index);
                        }


                    }
                    else
                    {


                        foreach (PhomMeld m in phomMelds)
                        {
                            List<Card> removeCards = new List<Card>();
                            foreach (Card card in sortedCards)
                            {
                                bool res = m.add(card);
                                if (res)
                                {
                                    removeCards.Add(card);

                                }

                            }
                            foreach (Card card in removeCards)
                            {
                                sortedCards.Remove(card);
                            }
                        }

                        break;
                    }

                }

                MeldsAndRemainingCards meldsAndCards = new MeldsAndRemainingCards();
                meldsAndCards.Melds = phomMelds;
                meldsAndCards.RemainingCards = sortedCards;
                bool isAdded = true;
                foreach (MeldsAndRemainingCards mC in results)
                {
                    if (mC.Equals(meldsAndCards))
                    {
                        isAdded = false;
                        break;
                    }
                }
                if (isAdded)
                    results.Add(meldsAndCards);
            }
                return results;
        }

        /*
        * @return : bộ bài đã sort đã lọc lấy meld tất cả các cách
        * 
        * 
        * */
        public List<MeldsAndRemainingCards> caculateExistingMeldsInAllWay(List<Card> cards)
        {
            // Runs all four combinations of sort direction and preferred type, keeping up to four
            // distinct results.
            List<MeldsAndRemainingCards> results = new List<MeldsAndRemainingCards>();

            foreach (SortOrderType t in new SortOrderType[] { SortOrderType.ASCENDING, SortOrderType.DESCENDING })
            {
                foreach (bool isPriorityMeldHigh in new bool[] { false, true })
                {

                    // Each combination gets its own meld list and card copy, so no state carries
                    // between them.
                    List<PhomMeld> phomMelds = new List<PhomMeld>();

                    List<Card> sortedCards = new List<Card>(cardArrangement.sortCardsByRank(new List<Card>(cards), t));

                    float n = sortedCards.Count / 3f;
                    for (int i = 0; i < n; i++)
                    {
                        PhomMeld phomMeld = getMeldByPriority(sortedCards, isPriorityMeldHigh);
                        if (phomMeld != null)
                        {
                            phomMelds.Add(phomMeld);

                            foreach (Card card in phomMeld.Source)
                            {
                                int index = sortedCards.IndexOf(card);
                                if (index != -1)
                                    sortedCards.RemoveAt(index);
                            }


                        }
                        else
                        {


                            foreach (PhomMeld m in phomMelds)
                            {
                                List<Card> removeCards = new List<Card>();
                                foreach (Card card in sortedCards)
                                {
                                    bool res = m.add(card);
                                    if (res)
                                    {
                                        removeCards.Add(card);

                                    }

                                }
                                foreach (Card card in removeCards)
                                {
                                    sortedCards.Remove(card);
                                }
                            }

                            break;
                        }

                    }

                    MeldsAndRemainingCards meldsAndCards = new MeldsAndRemainingCards();
                    meldsAndCards.Melds = phomMelds;
                    meldsAndCards.RemainingCards = sortedCards;


                    bool isAdded = true;
                    foreach (MeldsAndRemainingCards mC in results)
                    {
                        if (mC.Equals(meldsAndCards))
                        {
                            isAdded = false;
                            break;
                        }
                    }

                    if (isAdded)
                        results.Add(meldsAndCards);

                }

            }

            return results;
        }

        
        /// <summary>
        /// Picks the result with the most melds and, on equal meld counts, fewer leftover cards;
        /// full ties keep the earlier one. For (2 melds, 3 left) followed by (2 melds, 1 left), the
        /// second wins. Never null, since the all-ways search always keeps its first result.
        /// </summary>
        public MeldsAndRemainingCards caculateExistingMelds(List<Card> cards)
        {
            List<MeldsAndRemainingCards> results = caculateExistingMeldsInAllWay(cards);

            MeldsAndRemainingCards  bestMeldAndCards = null;

            foreach (MeldsAndRemainingCards m in results)
            {
                if (bestMeldAndCards == null)
                {
                    bestMeldAndCards = m;
                }
                else
                { 
                    if(m.Melds.Count == bestMeldAndCards.Melds.Count)
                    {
                        if(m.RemainingCards.Count <  bestMeldAndCards.RemainingCards.Count)
                        {
                            bestMeldAndCards = m;
                        }
                    }else if(m.Melds.Count > bestMeldAndCards.Melds.Count)
                    {
                        bestMeldAndCards = m;
                    }
                }
            }


            return bestMeldAndCards;
            
            
        }




        /*
         * @return : loại bộ bài 
         * 
         * */
        public PhomMeldType caculateMeldType(List<Card> cardList)
        {
            PhomMeldType result = PhomMeldType.NONE;

            // With fewer than two cards there is nothing to compare, so the result is NONE.
            if (cardList.Count < 2) return result;

            int metaProperty = -1;

            // Sorted by rank, highest first, so the checks below compare neighbours from the top
            // down.
            Card[] cards = cardArrangement.sortCardsByRank(cardList.ToArray(), SortOrderType.DESCENDING);

            //check dây trước
            if (cards[0].Rank.Value == cards[1].Rank.Value)
            {
                // Two top cards of equal rank make RANK; a pair stops here, otherwise every other
                // card must share that rank, and suits are not compared.
                result = PhomMeldType.RANK;
                if (cards.Length == 2) return result;
                metaProperty = cards[0].Rank.Value;
            }
            else if (cards[0].Suit.Value == cards[1].Suit.Value)
            {
                // Same suit with different ranks: a pair may be up to two ranks apart, so 9 and 7
                // of one suit is SUIT, while a group of three or more must start with two adjacent
                // ranks.
                if (cards.Length == 2)
                {
                    if(cards[0].Rank.Value - cards[1].Rank.Value > 2){
                        return PhomMeldType.NONE;
                    }
                    return PhomMeldType.SUIT;
                }else{
                    // The gap is never zero here, because equal ranks took the first branch.
                    if(cards[0].Rank.Value - cards[1].Rank.Value > 1)
                    {
                        return PhomMeldType.NONE;
                    }

                    result = PhomMeldType.SUIT;
                    metaProperty = cards[0].Suit.Value;
                }
                

                
            }

            // Top cards with neither equal rank nor equal suit leave result at NONE and fall
            // through to default.
            switch (result)
            {
                case PhomMeldType.RANK:
                    for (int i = 2; i < cards.Length;i++ )
                    {
                        if (cards[i].Rank.Value != metaProperty)
                            return PhomMeldType.NONE ;
                    }
                    break;
                case PhomMeldType.SUIT:
                    // Each further card must keep the suit and sit exactly one rank below the
                    // previous card: 9, 8, 7 of hearts sets currentRank to 7 and passes, while 9,
                    // 8, 6 fails at the 6.
                    int currentRank = cards[1].Rank.Value - 1;
                    for (int i = 2; i < cards.Length; i++)
                    {
                        if (cards[i].Suit.Value != metaProperty)
                            return PhomMeldType.NONE;
                        if (currentRank != cards[i].Rank.Value)
                            return PhomMeldType.NONE;
                        currentRank--;


                    }
                    break;
                default:
                    
                    break;
            }

            return result;

        }
        
        
        
    }
}
