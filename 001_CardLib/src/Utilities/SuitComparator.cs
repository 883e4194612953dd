using System;
using System.Collections.Generic;
using System.Collections;
using CardLib.Model;

namespace CardLib.Utilities
{
    public class SuitComparator : Comparer<Suit>
    {
        private List<Suit> usingList;
        /// <summary>
        /// create a comparator with a specific list
        /// </summary>
        /// <param name="usingList">contains 4 suit; {spade,club,diamond,heart}</param>
        public SuitComparator(List<Suit> usingList)
        {
            // Requires exactly 4 suits, and their order is the ranking. With
            // SPADE_CLUB_DIAMOND_HEART, spade is lowest and heart highest.
            if (usingList == null || usingList.Count != 4)
            {
                throw new Exception("using list must not be null and its size must equal 13");
            }
            else
            {
                this.usingList = usingList;
            }
        }
        /// <summary>
        /// return the difference between x and y suit using this usingList of this comparator
        /// </summary>
        /// <param name="x">suit x</param>
        /// <param name="y">suit y</param>
        public override int Compare(Suit x, Suit y)
        {
            // The result is the difference of positions. Heart (3) against club (1) gives 2, and a
            // suit missing from the list has index -1.
            return this.UsingList.IndexOf(x) - this.UsingList.IndexOf(y);
        }
        /// <summary>
        /// get list of this comparator
        /// </summary>
        public List<Suit> UsingList
        {
            get { return usingList; }
        }
    }
}
