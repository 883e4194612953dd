/*
 * Builds a deck from king-high ranks and four suits, then turns two card strings into card lists:
 * a hand and a set of base cards. It asks PhomLogicCenter for every way to split the hand into
 * melds given those base cards. For each way it prints the melds and then the remaining cards
 * joined by spaces, and waits for Enter before exiting.
 */
using System;
using System.Collections.Generic;
using CardLib.Model;
using CardLib.Utilities;
using PhomLib.Utility;
using PhomLib.Models;

namespace PhomLib
{
    class Program
    {
        public static void Main(String[] args)
        {
            List<Rank> ranks = new List<Rank>(Rank.KING_HIGH);
            List<Suit> suits = new List<Suit>(Suit.SPADE_CLUB_DIAMOND_HEART);

            Deck deck = new Deck(ranks, suits);

            deck.renew();
            String cardStr = @"8♥ 10♥ 8♦ 8♠ 6♠ 7♠ 5♣ 3♣ 9♥ 8♣";
            String cardStrBase = @"9♥ 8♣";

            List<Card> baseCards = new List<Card>();
            deck.renew();
            baseCards = deck.getCards(cardStrBase);

            deck.renew();
            List<Card> cs = deck.getCards(cardStr);
            // Each result pairs one choice of melds with the cards left outside them.
            List<MeldsAndRemainingCards> r = PhomLogicCenter.caculateExistingMeldsInAllWay(cs, baseCards);
            Console.WriteLine("Meld");
            foreach (MeldsAndRemainingCards xx in r)
            {
                foreach (PhomMeld x in xx.Melds)
                {
                    Console.WriteLine(x);
                }
                Console.WriteLine(CardGameCommonUtils.implode(xx.RemainingCards, " "));

            }
          
            Console.WriteLine("=============================== End ");
            
            Console.ReadLine();
        }
    }
}
