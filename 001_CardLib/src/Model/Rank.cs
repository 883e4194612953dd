using System;
using System.Linq;

namespace CardLib.Model
{
    /// <summary>
    /// Values 0-12 are Rank.Value and the rank part of Card.Id: ace is 0, king is 12.
    /// </summary>
    public enum EnumRank
    {
        ace = 0,
        two, three, four,
        five, six, seven,
        eight, nine, ten,
        jack, queen, king,
    }

    /// <summary>
    /// fromString and fromValue return the thirteen shared static instances, so == and IndexOf
    /// comparisons only match those instances.
    /// </summary>
    public class Rank : IComparable<Rank>
    {
        private EnumRank rank;

        /// <summary>
        /// <typeparam name="Rank">rank object</typeparam>
        /// </summary>
        private static readonly Rank ACE = new Rank(EnumRank.ace);
        /// <summary>
        /// <typeparam name="Rank">rank object</typeparam>
        /// </summary>
        public static readonly Rank TWO = new Rank(EnumRank.two);
        /// <summary>
        /// <typeparam name="Rank">rank object</typeparam>
        /// </summary>
        private static readonly Rank THREE = new Rank(EnumRank.three);
        /// <summary>
        /// <typeparam name="Rank">rank object</typeparam>
        /// </summary>
        private static readonly Rank FOUR = new Rank(EnumRank.four);
        /// <summary>
        /// <typeparam name="Rank">rank object</typeparam>
        /// </summary>
        private static readonly Rank FIVE = new Rank(EnumRank.five);
        /// <summary>
        /// <typeparam name="Rank">rank object</typeparam>
        /// </summary>
        private static readonly Rank SIX = new Rank(EnumRank.six);
        /// <summary>
        /// <typeparam name="Rank">rank object</typeparam>
        /// </summary>
        private static readonly Rank SEVEN = new Rank(EnumRank.seven);
        /// <summary>
        /// <typeparam name="Rank">rank object</typeparam>
        /// </summary>
        private static readonly Rank EIGHT = new Rank(EnumRank.eight);
        /// <summary>
        /// <typeparam name="Rank">rank object</typeparam>
        /// </summary>
        private static readonly Rank NINE = new Rank(EnumRank.nine);
        /// <summary>
        /// <typeparam name="Rank">rank object</typeparam>
        /// </summary>
        private static readonly Rank TEN = new Rank(EnumRank.ten);
        /// <summary>
        /// <typeparam name="Rank">rank object</typeparam>
        /// </summary>
        private static readonly Rank JACK = new Rank(EnumRank.jack);
        /// <summary>
        /// <typeparam name="Rank">rank object</typeparam>
        /// </summary>
        private static readonly Rank QUEEN = new Rank(EnumRank.queen);
        /// <summary>
        /// <typeparam name="Rank">rank object</typeparam>
        /// </summary>
        private static readonly Rank KING = new Rank(EnumRank.king);

        /// <summary>
        /// {A,2,3,4,5,6,7,8,9,10,J,Q,K}
        /// </summary>
        public static readonly Rank[] KING_HIGH = new Rank[]{
        ACE,TWO,THREE,FOUR,FIVE,SIX,
        SEVEN,EIGHT,NINE,TEN,JACK,QUEEN,KING,
        };
        /// <summary>
        /// {3,4,5,6,7,8,9,10,J,Q,K,A,2}
        /// </summary>
        public static readonly Rank[] TWO_HIGH = new Rank[]{
        THREE,FOUR,FIVE,SIX,SEVEN,EIGHT, 
        NINE, TEN,JACK,QUEEN,KING,ACE,TWO,
        };

        /// <summary>
        /// Instances made here are new objects, distinct by reference from the shared ranks with
        /// the same value.
        /// </summary>
        public Rank(EnumRank rank)
        {
            this.rank = rank;
        }

        /// <summary>
        /// value of a rank from 0-12
        /// </summary>
        public int Value
        {
            get { return (int)rank; }
        }
        /// <summary>
        /// name of a rank
        /// </summary>
        public string Name
        {
            get { return rank.ToString(); }
        }
        /// <summary>
        /// convert number to icon of this rank
        /// </summary>
        public string iconToString()
        {
            switch (this.Value)
            {
                case 0: return "A";//ace
                case 10: return "J";//jack
                case 11: return "Q";//queen
                case 12: return "K";//king            
            }
            // Number ranks print as value+1: two (1) prints "2", ten (9) prints "10".
            return (Value + 1) + "";
        }
        /// <summary>
        /// create a rank from string
        /// </summary>
        /// <param name="str">"a" or "j" or "k" or "q" or "1"-"13"</param>
        /// <returns>rank object</returns>
        public static Rank fromString(string str)
        {
            // Letters are checked first, case-insensitively.
            string input = str.Trim().ToLower();
            if (input.Equals("a")) return Rank.ACE;
            if (input.Equals("j")) return Rank.JACK;
            if (input.Equals("q")) return Rank.QUEEN;
            if (input.Equals("k")) return Rank.KING;
            // Numeric text is shifted down by one, so "1" finds ace, "10" finds ten (9) and "13"
            // finds king. Numbers outside 1-13 give null, and non-numeric text makes
            // Convert.ToInt32 throw.
            return Array.Find(Rank.KING_HIGH, r => r.Value == (Convert.ToInt32(str.Trim().ToLower()) - 1));
        }
        /// <summary>
        /// create a rank from value
        /// </summary>
        /// <param name="value">from 0-12</param>
        /// <returns>rank object</returns>
        public static Rank fromValue(int value)
        {
            // Values outside 0-12 return null.
            return Array.Find(Rank.KING_HIGH, r => r.Value == value);
        }

        /// <summary>
        /// compare with another
        /// </summary>
        public int CompareTo(Rank other)
        {
            // Returns 0 only for the same instance and -1 otherwise, in both directions.
            // CardArrangement orders ranks through RankComparator.
            return (this.Equals(other) ? 0 : -1);
        }
    }
}
