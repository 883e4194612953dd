using System;
using System.Linq;

namespace CardLib.Model
{
    public class Card
    {
        public const int TYPE_NORMAL = 0;
        public const int TYPE_STOLEN = 1;
        public const int TYPE_STEALABLE = 2;
        public const int TYPE_GIVEABLE = 3;
        private Rank rank;
        private Suit suit;
        private int type;
        private int id;

        public int Id
        {
            // The getter recomputes id from rank and suit on every read, so a value given to the
            // setter never survives a read. Jack (10) of hearts (3) gives 4*10+3 = 43.
            get { id = 4 * rank.Value + suit.Value; return id; }
            set { id = value; }
        }

        public int Type
        {
            get { return type; }
            set { type = value; }
        }

        public Rank Rank
        {
            get { return rank; }
            set { rank = value; }
        }

        public Suit Suit
        {
            get { return suit; }
            set { suit = value; }
        }

        /// <summary>
        /// create a card by rank and suit
        /// </summary>
        /// <param name="r">rank</param>
        /// <param name="s">suit</param>
        public Card(Rank r, Suit s)
        {
            rank = r;
            suit = s;
        }
        /// <summary>
        /// compare two card
        /// </summary>
        /// <param name="obj">a card object</param>
        /// <returns>return true if it is equal</returns>
        public override bool Equals(object obj)
        {
            Card c = obj as Card;
            if (c == null) return false;
            // Rank and Suit are compared by reference. Cards built from the shared static
            // instances of Rank and Suit therefore compare equal.
            return this.rank == c.rank && this.suit == c.suit;
        }
        /// <summary>
        /// convert card to string
        /// </summary>
        /// <returns>icon of this card</returns>
        public override string ToString()
        {
            if (this == null || this.rank == null || this.suit == null)
            {
                return " [] ";
            }
            return this.rank.iconToString() + this.suit.Icon;
        }
        /// <summary>
        /// create card object from an certain value
        /// </summary>
        /// <param name="value">ranging from 0-51</param>
        public static Card fromValue(int value)
        {
            // This is the inverse of Id: 43/4 = 10 (jack), 43%4 = 3 (heart). Out-of-range values
            // give a null rank or suit, which ToString prints as " [] ".
            int r = value / 4;//rank can be 0-12
            int s = value % 4;//suit can be 0-3
            Rank objR = Rank.fromValue(r);
            Suit objS = Suit.fromValue(s);
            return new Card(objR, objS);
        }
        /// <summary>
        /// create a card object by string
        /// </summary>
        /// <param name="str">for example: A♥</param>
        /// <returns>card object if str is valid otherwise return null</returns>
        public static Card fromString(string str)
        {
            if (str == null) return null;
            string temp = str.Trim();
            if (temp.Length == 0) return null;
            // The last character is the suit and the rest is the rank, so "10♥" splits into "10"
            // and "♥". A non-numeric rank part makes Rank.fromString throw.
            Suit s = Suit.fromString(temp.Substring(temp.Length - 1, 1));
            Rank r = Rank.fromString(temp.Substring(0, temp.Length - 1));
            if (s == null || r == null) return null;
            return new Card(r, s);
        }
        /// <summary>
        /// create a string from the card with a certain value
        /// </summary>
        /// <param name="value">rank is 0-12 and suit 0-3</param>
        /// <returns>icon of the card with value given</returns>
        public static string stringFromValue(int value)
        {
            return Card.fromValue(value).ToString();
        }
    }
}
