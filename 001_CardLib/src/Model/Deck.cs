/*
 * Deck of cards built from caller-given rank and suit orders, from which cards are drawn by rank
 * and suit, by icon string, by id or at random. renew must be called first: until then cards is
 * null, so getRemainingCards returns null and the draw, peek and size methods throw. Each draw
 * removes the card, so a card is handed out at most once per renew, while the Peek methods only
 * look. Random draws use a cryptographic generator with rejection sampling so every remaining card
 * is equally likely.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace CardLib.Model
{
    public class Deck
    {
        public const int FULL_SIZE = 52;
        /// <summary>
        /// Shared by every Deck instance and used only by nextIndex.
        /// </summary>
        private static readonly RandomNumberGenerator rng = RandomNumberGenerator.Create();
        //data area
        protected List<Card> cards = null;
        private List<Rank> ranksList;
        private List<Suit> suitsList;
        /// <summary>
        /// create a deck
        /// </summary>
        /// <param name="ranksList">specific ranks list order</param>
        /// <param name="suitsList">specific suits list order</param>
        public Deck(List<Rank> ranksList, List<Suit> suitsList)
        {
            // The lists are stored by reference and read only in renew, so later changes to them
            // affect the next renew.
            this.ranksList = ranksList;
            this.suitsList = suitsList;
        }
        /// <summary>
        /// return all cards left
        /// </summary>
        /// <returns>null if cards are null otherwise return an array of cards</returns>
        public Card[] getRemainingCards()
        {
            if (cards != null)
                return cards.ToArray();
            return null;//empty deck
        }
        /// <summary>
        /// generated a deck whose cards are full
        /// </summary>
        public void renew()
        {
            // Replacing the list discards any undrawn cards. Cards are added rank by rank, all
            // suits of the first rank first; 13 ranks by 4 suits gives 52 cards.
            cards = new List<Card>();//reset cards
            for (int i = 0; i < ranksList.Count; i++)
            {
                for (int j = 0; j < suitsList.Count; j++)
                {
                    cards.Add(new Card(ranksList[i], suitsList[j]));
                }
            }
        }
        /// <summary>
        /// return a card meet rank, suit condition
        /// </summary>
        /// <param name="rank">ranging enumeration</param>
        /// <param name="suit">ranging enumeration</param>
        public Card getCard(Rank rank, Suit suit)
        {
            // Rank and Suit are compared by reference, so only the same instances the deck's cards
            // hold will match. Returning right after Remove ends the loop before the changed list
            // is iterated again, which would throw.
            foreach (Card c in cards)
            {
                if (c.Rank == rank && c.Suit == suit)//has found
                {
                    if (cards.Remove(c))//remove from deck to keep consistent card glow
                        return c;
                }
            }
            return null;
        }
        /// <summary>
        /// return a card meet the icon condition
        /// </summary>
        /// <example>A♠,10♥,10♣,J♥,3♦,5♦,3♣</example>
        /// <param name="str">A♠,10♥,10♣,J♥,3♦,5♦,3♣</param>
        public Card getCard(string str)
        {
            // str must not be null. The last character is the suit and the rest the rank, so "10♥"
            // splits into "10" and "♥". A rank text that is neither a face letter nor a number
            // makes Convert.ToInt32 throw.
            string s = str.Trim();
            if (s.Length >= 2)
            {
                string suitStr = s.Substring(s.Length - 1);
                string rankStr = s.Substring(0, s.Length - 1);
                Suit suit = Suit.fromString(suitStr);//determine suit icon
                Rank rank = Rank.fromString(rankStr);
                return this.getCard(rank, suit);
            }
            return null;
        }
        /// <summary>
        /// return a card with a certain value
        /// </summary>
        /// <param name="index">ranging from 0-51</param>
        public Card getCard(int index)
        {
            // Matches Card.Id, computed as 4 × rank value + suit value, e.g. ten of diamonds is 4
            // × 9 + 2 = 38. The return right after Remove keeps the loop from continuing over the
            // changed list.
            foreach (Card c in cards)
            {
                if (c.Id == index)
                {
                    cards.Remove(c);
                    return c;
                }
            }
            return null;
        }

        /// <summary>
        /// Same lookup by Id as getCard(int), but the card stays in the deck.
        /// </summary>
        public Card PeekCard(int index)
        {
            foreach (Card c in cards)
            {
                if (c.Id == index)
                {
                    return c;
                }
            }
            return null;
        }
        /// <summary>
        /// return a card randomly
        /// </summary>
        public Card getCard()
        {
            // An empty deck returns null instead of calling nextIndex with zero, where the modulo
            // would divide by zero.
            if (this.size() == 1)
            {
                Card c = cards[0];
                cards.Remove(c);
                return c;
            }
            else if (this.size() == 0)
            {
                return null;
            }
            int i = nextIndex(cards.Count);
            Card card = cards[i];
            this.cards.Remove(card);
            return card;
        }

        /// <summary>
        /// Returns a uniform index in [0, max) for max above zero. limit is the largest multiple of
        /// max not above uint.MaxValue, and draws at or above it are retried so each remainder is
        /// equally likely; for max = 52, limit is 4294967248 and the top 48 values are rejected.
        /// </summary>
        private static int nextIndex(int max)
        {
            byte[] bytes = new byte[4];
            uint limit = uint.MaxValue - uint.MaxValue % (uint)max;
            uint v;
            do
            {
                rng.GetBytes(bytes);
                v = BitConverter.ToUInt32(bytes, 0);
            } while (v >= limit);
            return (int)(v % (uint)max);
        }

        /// <summary>
        /// Draws size random cards. Once the deck is empty, getCard() returns null, so the
        /// remaining slots of the list hold nulls. A size below 1 throws.
        /// </summary>
        public List<Card> getCards(int size)
        {
            if (size < 1)
            {
                throw new Exception();
            }
            List<Card> list = new List<Card>();
            for (int i = 0; i < size; i++)
            {
                list.Add(getCard());
            }
            return list;
        }

        /// <summary>
        /// Ids not in the deck are reported on the console and skipped, so the result can be
        /// shorter than indexes. No card is removed.
        /// </summary>
        public List<Card> PeekCards(int[] indexes)
        {
            List<Card> cs = new List<Card>();
            foreach (int i in indexes)
            {
                Card temp = PeekCard(i);
                if (temp != null)
                {
                    cs.Add(temp);
                }
                else
                {
                    Console.WriteLine("cannot found card " + Card.stringFromValue(i));
                }
            }
            return cs;
        }

        /// <summary>
        /// Like PeekCards, but each found card is removed, so a repeated id is found only the first
        /// time.
        /// </summary>
        public List<Card> getCards(int[] indexes)
        {
            List<Card> cs = new List<Card>();
            foreach (int i in indexes)
            {
                Card temp = getCard(i);
                if (temp != null)
                {
                    cs.Add(temp);
                }
                else
                {
                    Console.WriteLine("cannot found card " + Card.stringFromValue(i));
                }
            }
            return cs;
        }

        /// <summary>
        /// List overload with the same behaviour as the array version.
        /// </summary>
        public List<Card> getCards(List<int> indexes)
        {
            List<Card> cs = new List<Card>();
            foreach (int i in indexes)
            {
                Card temp = getCard(i);
                if (temp != null)
                {
                    cs.Add(temp);
                }
                else
                {
                    Console.WriteLine("cannot found card " + Card.stringFromValue(i));
                }
            }
            return cs;
        }

        public List<Card> getCards(string str)
        {
            // Splits on single spaces, so doubled spaces give empty pieces; getCard(string)
            // returns null for those, and they are logged and skipped. The message prints the
            // whole input, not the piece that failed.
            string[] cardStrs = str.Split(' ');
            List<Card> cs = new List<Card>();
            foreach (string s in cardStrs)
            {
                Card temp = getCard(s);
                if (temp != null)
                {
                    cs.Add(temp);
                }
                else
                {
                    Console.WriteLine("cannot found card for string " + str);
                }
            }
            return cs;
        }

        public bool isEmpty()
        {
            return cards.Count == 0;
        }

        public int size()
        {
            return cards.Count;
        }
    }
}
