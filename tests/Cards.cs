using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using CardLib.Model;

// The starts swap Console's streams, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    static class Cards
    {
        /// <summary>
        /// Deals the space-separated cards from a renewed deck, as the parts' Program.Main do.
        /// </summary>
        public static List<Card> Hand(string cards)
        {
            Deck deck = new Deck(new List<Rank>(Rank.KING_HIGH), new List<Suit>(Suit.SPADE_CLUB_DIAMOND_HEART));
            deck.renew();
            return deck.getCards(cards);
        }

        public static string Text(IEnumerable<Card> cards)
        {
            return string.Join(" ", cards);
        }

        /// <summary>
        /// Runs a part's Main with an empty input for its closing ReadLine and returns what it
        /// printed.
        /// </summary>
        public static string RunMain(Assembly part)
        {
            TextWriter stdout = Console.Out;
            TextReader stdin = Console.In;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            Console.SetIn(new StringReader(""));
            try
            {
                part.EntryPoint.Invoke(null, new object[] { new string[0] });
            }
            finally
            {
                Console.SetOut(stdout);
                Console.SetIn(stdin);
            }
            return output.ToString().Replace("\r\n", "\n");
        }
    }
}
