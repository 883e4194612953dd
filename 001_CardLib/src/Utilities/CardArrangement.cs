/*
 * Sorts cards by rank or by suit, using the comparators given at construction, which order items
 * by their position in a list. Each sort works on a copy, so the input array or list is not
 * reordered. Both sorts use a simple exchange sort that is quadratic and not stable, so cards that
 * compare equal can change their relative order.
 */
using System.Collections.Generic;
using System.Linq;
using CardLib.Model;

namespace CardLib.Utilities
{
    public enum SortOrderType
    {
        ASCENDING = 0,
        DESCENDING=1,
    }

    public class CardArrangement
    {
        private RankComparator rankComparator;
        private SuitComparator suitComparator;

        public CardArrangement(RankComparator rankComparator, SuitComparator suitComparator)
        {
            this.rankComparator = rankComparator;
            this.suitComparator = suitComparator;
        }
        /// <summary>
        /// swap two element in an array
        /// </summary>
        /// <param name="i">ranging from 0 to array length-1</param>
        /// <param name="j">ranging from 0 to array length-1</param>
        static void swap(object[] array, int i, int j)
        {
            object t = array[i];
            array[i] = array[j];
            array[j] = t;
        }
        /// <summary>
        /// sort a card array by card rank
        /// </summary>
        /// <param name="order">SortOrderType</param>
        /// <returns>sorted array of cards</returns>
        public Card[] sortCardsByRank(Card[] cards, SortOrderType order)
        {
            // The copy is shallow and shares the same Card objects. For each i, any later card
            // that compares lower is swapped into slot i. With a comparator on the KING_HIGH
            // order, K,2,A becomes 2,K,A and then A,K,2 on i = 0, then A,2,K on i = 1.
            Card[] sortedArray = new List<Card>(cards).ToArray();
            for (int i = 0; i < sortedArray.Length - 1; i++)
            {
                for (int j = i + 1; j < sortedArray.Length; j++)
                {
                    bool condition = false;
                    // An order value other than the two defined ones leaves condition false, so
                    // the copy comes back unsorted.
                    switch (order)
                    {
                        case SortOrderType.ASCENDING:
                            // A rank missing from the comparator's list has index -1, so it sorts
                            // before every listed rank in ascending order.
                            condition = rankComparator.Compare(sortedArray[i].Rank, sortedArray[j].Rank) > 0;
                            break;
                        case SortOrderType.DESCENDING:
                            condition = rankComparator.Compare(sortedArray[i].Rank, sortedArray[j].Rank) < 0;
                            break;
                    }
                    if (condition)
                        swap(sortedArray, i, j);
                }

            }
            return sortedArray;
        }
        /// <summary>
        /// sort a card list by card rank
        /// </summary>
        public List<Card> sortCardsByRank(List<Card> cards, SortOrderType order)
        {
            // Converts to an array and back, so the caller gets a new list.
            return sortCardsByRank(cards.ToArray(), order).ToList();
        }
        /// <summary>
        /// sort a card array by card suit
        /// </summary>
        /// <param name="order">SortOrderType</param>
        /// <returns>sorted array of cards</returns>
        public Card[] sortCardsBySuit(Card[] cards, SortOrderType order)
        {
            // Same exchange sort as sortCardsByRank, keyed on each suit's position in the suit
            // comparator's list.
            Card[] sortedArray = new List<Card>(cards).ToArray();
            for (int i = 0; i < sortedArray.Length - 1; i++)
            {
                for (int j = i + 1; j < sortedArray.Length; j++)
                {
                    bool condition = false;
                    switch (order)
                    {
                        case SortOrderType.ASCENDING:
                            condition = suitComparator.Compare(sortedArray[i].Suit, sortedArray[j].Suit) > 0;
                            break;
                        case SortOrderType.DESCENDING:
                            condition = suitComparator.Compare(sortedArray[i].Suit, sortedArray[j].Suit) < 0;
                            break;
                    }
                    if (condition)
                        swap(sortedArray, i, j);
                }

            }
            return sortedArray;
        }
        /// <summary>
        /// sort a card list by card suit
        /// </summary>
        public List<Card> sortCardsBySuit(List<Card> cards, SortOrderType order)
        {
            // Returns a new list; the input list keeps its order.
            return sortCardsBySuit(cards.ToArray(), order).ToList();
        }
    }
}
