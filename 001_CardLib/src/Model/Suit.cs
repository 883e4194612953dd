using System;
using System.Linq;

namespace CardLib.Model
{
    public class Suit : IComparable<Suit>
    {
        private int value;
        private string name;
        private string icon;

        /// <summary>
        /// Values 0-3 are the suit part of Card.Id and follow the order of
        /// SPADE_CLUB_DIAMOND_HEART.
        /// </summary>
        private static readonly Suit SPADE = new Suit("spade", 0, "♠");
        private static readonly Suit CLUB = new Suit("club", 1, "♣");
        private static readonly Suit DIAMOND = new Suit("diamond", 2, "♦");
        private static readonly Suit HEART = new Suit("heart", 3, "♥");

        public static readonly Suit[] SPADE_CLUB_DIAMOND_HEART
            = new Suit[] { SPADE, CLUB, DIAMOND, HEART };

        /// <summary>
        /// create a suit class
        /// </summary>
        public Suit(string name, int value, string icon)
        {
            this.name = name;
            this.value = value;
            this.icon = icon;
        }
        /// <summary>
        /// value of a suit from 0-3
        /// </summary>
        public int Value
        {
            get { return value; }
        }

        /// <summary>
        /// name of a suit: spade, club, diamond, heart
        /// </summary>
        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// icon of a suit
        /// </summary>
        public string Icon
        {
            get { return icon; }
        }
        /// <summary>
        /// create a suit from string
        /// </summary>
        public static Suit fromString(string str)
        {
            // Input is trimmed and lower-cased, then matched against the name or the icon, so
            // "Heart" and "♥" both give heart. No match returns null.
            return Array.Find(Suit.SPADE_CLUB_DIAMOND_HEART, s => s.Name == str.Trim().ToLower() || s.Icon == str.Trim().ToLower());
        }
        /// <summary>
        /// create a suit from an value
        /// </summary>
        public static Suit fromValue(int value)
        {
            return Array.Find(Suit.SPADE_CLUB_DIAMOND_HEART, s => s.Value == value);
        }
        /// <summary>
        /// create a suit from icon
        /// </summary>
        public static Suit fromIcon(string icon)
        {
            // Needs an exact icon match, with no trimming.
            return Array.Find(Suit.SPADE_CLUB_DIAMOND_HEART, s => s.Icon == icon);
        }

        /// <summary>
        /// compare with another
        /// </summary>
        public int CompareTo(Suit other)
        {
            // Returns 0 only for the same instance and -1 otherwise. Ordering comes from
            // SuitComparator.
            return (this.Equals(other) ? 0 : -1);
        }
    }
}
