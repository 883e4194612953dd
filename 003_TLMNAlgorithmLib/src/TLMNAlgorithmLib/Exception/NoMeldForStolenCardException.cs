/*
 * Exception that holds the cards for which no meld could be found. Its message joins them with
 * spaces through CardGameCommonUtils.implode, and Cards returns the same list.
 */
using System;
using CardLib.Model;
using CardLib.Utilities;
using System.Collections.Generic;

namespace TLMNAlgorithmLib.Exception {
    class NoMeldForStolenCardException : System.Exception {
        List<Card> cards;

        public List<Card> Cards {
            get { return cards; }
            set { cards = value; }
        }

        public NoMeldForStolenCardException(List<Card> cards)
                : base("cannot to find meld for stolen card(s) : " + CardGameCommonUtils.implode(cards, " ")) {
            Cards = cards;
        }
    }
}
