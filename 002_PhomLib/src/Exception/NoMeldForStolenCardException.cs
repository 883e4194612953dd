/*
 * Exception for cards that no meld could be found for; it keeps the list in Cards and puts the
 * cards, joined by single spaces, into its message.
 */
using CardLib.Model;
using CardLib.Utilities;
using System;
using System.Collections.Generic;

namespace PhomLib.Exception
{
    class NoMeldForStolenCardException : System.Exception
    {
        private List<Card> cards;

        public List<Card> Cards
        {
            get { return cards; }
            set { cards = value; }
        }
        public NoMeldForStolenCardException(List<Card> cards ) : base("cannot to find meld for stolen card(s) : " + CardGameCommonUtils.implode(cards," ") )
        {
            Cards = cards;
        }

    }
}
