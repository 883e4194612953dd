/*
 * Abstract group of cards that works like a set under Card.Equals, which matches the same rank and
 * suit. add appends only a card not already present and reports whether it did; subclasses may
 * override it to add further rules. ToString joins the card icons with single spaces.
 */
using System;
using System.Collections.Generic;
using CardLib.Utilities;

namespace CardLib.Model
{
    public abstract class Meld
    {
        public int size()
        {
            return this.Source.Count;
        }

        private List<Card> source = new List<Card>();

        public List<Card> Source
        {
            get { return source; }
            set { source = value; }
        }

        public virtual bool add(Card card)
        {
            if (this.Source.IndexOf(card) == -1)
            {
                this.Source.Add(card);
                return true;
            }
            return false;
        }

        public bool remove(Card card)
        {
            return this.Source.Remove(card);
        }

        override public string ToString()
        {
            return CardGameCommonUtils.implode<Card>(Source, " ");
        }
    }
}
