using System;
using System.Collections.Generic;
using System.Collections;
using CardLib.Model;

namespace CardLib.Utilities
{
    public class RankComparator : Comparer<Rank>
    {
        private List<Rank> usingList;
        /// <summary>
        /// create a comparator with a specific list
        /// </summary>
        /// <param name="usingList">contains 13 rank; {rONE,...,rKING}</param>
        public RankComparator(List<Rank> usingList)
        {
            // Requires exactly 13 ranks, and their order is the ranking. Rank.TWO_HIGH, wrapped in
            // a list, puts three lowest and two highest.
            if (usingList == null || usingList.Count != 13)
            {
                throw new Exception("using list must not be null and its size must equal 13");
            }
            else
            {
                this.usingList = usingList;
            }
        }
        /// <summary>
        /// return the difference between x and y rank using this usingList of this comparator
        /// </summary>
        /// <param name="x">rank x</param>
        /// <param name="y">rank y</param>
        public override int Compare(Rank x, Rank y)
        {
            // The result is the difference of positions. In TWO_HIGH, ace (11) against king (10)
            // gives 1. A rank missing from the list has index -1 and sorts below every listed
            // rank.
            return this.UsingList.IndexOf(x) - this.UsingList.IndexOf(y);
        }
        /// <summary>
        /// get list of this comparator
        /// </summary>
        public List<Rank> UsingList
        {
            get { return usingList; }
        }
    }
}
