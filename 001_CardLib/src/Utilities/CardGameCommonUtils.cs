using System;
using System.Collections.Generic;
using System.Linq;
using CardLib.Model;

namespace CardLib.Utilities
{
    public class CardGameCommonUtils
    {
        /// <summary>
        /// implode a list with a glue
        /// </summary>
        public static string implode<T>(List<T> list, string glue)
        {
            string line = "";
            foreach (T t in list)
            {
                line += t.ToString() + glue;
            }
            // Covers an empty list, where line is shorter than the glue. With empty glue, the
            // Substring call keeps the whole line.
            if (line.Length < glue.Length) return line;
            return line.Substring(0, line.Length - glue.Length);
        }
        /// <summary>
        /// implode a list with a glue
        /// </summary>
        public static string implode(object[] list, string glue)
        {
            return implode<object>(new List<object>(list), glue);
        }
        /// <summary>
        /// compare 2 similar list, means that each are equal in size and each contains all elements of the other
        /// </summary>
        public static bool isSimilarLists<T>(List<T> list1, List<T> list2)
        {
            // Only counts and membership by Equals are checked, so [a,a,b] and [a,b,b] count as
            // similar.
            if (list1 == list2) return true;
            if (list1 == null || list2 == null) return false;
            if (list1.Count != list2.Count) return false;
            foreach (T t in list1)
            {
                if (!list2.Contains(t)) return false;
            }
            return true;
        }
        /// <summary>
        /// return the cards of sample whose icons appear in the space-separated string
        /// </summary>
        public static List<Card> getCardChildrenByString(string str, List<Card> sample)
        {
            string[] cardsStr = str.Split(' ');
            List<Card> cs = new List<Card>();
            foreach (string s in cardsStr)
            {
                string temp = s.Trim();
                if (temp.Length == 0) continue;
                foreach (Card c in sample)
                {
                    // Compares the token against each card's icon text. A repeated token adds the
                    // matching card again.
                    if (c.ToString().Equals(temp))
                    {
                        cs.Add(c);
                    }
                }
            }
            return cs;
        }
    }
}
