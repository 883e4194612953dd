/*
 * Console demo that builds a deck from the TWO_HIGH rank order and the SPADE_CLUB_DIAMOND_HEART
 * suit order, takes twelve cards named in a string and passes them to
 * TLMNLogicCenter.arrangeCards. It prints each returned arrangement on its own line.
 */
using System;
using System.Collections.Generic;
using CardLib.Model;
using CardLib.Utilities;

namespace TLMNAlgorithmLib {
    class Program {
        static void Main(string[] args) {
            List<Rank> rankFactory = new List<Rank>(Rank.TWO_HIGH);
            List<Suit> suitFactory = new List<Suit>(Suit.SPADE_CLUB_DIAMOND_HEART);
            Deck deck = new Deck(rankFactory, suitFactory);

            string cardsStr = "5♣ 6♦ 6♣ 7♠ 8♦ 9♥ 9♠ 10♦ J♠ J♥ Q♥ K♣";

            deck.renew();
            List<Card> cards = deck.getCards(cardsStr);

            List<Card[]> arrangedCards = TLMNLogicCenter.arrangeCards(cards);


            foreach (Card[] arr in arrangedCards) {
                string display = "";
                foreach (Card card in arr) {
                    // Cards are joined with no separator.
                    display += card;
                }
                Console.WriteLine(display);
            }

            Console.ReadLine();
        }
    }
}
