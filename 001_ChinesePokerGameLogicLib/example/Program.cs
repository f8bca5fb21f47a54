/*
 * Reads 13 cards from the command line, turns each into an ECard by matching its rank and suit
 * names, ranks them as a Hand and prints the ranking name of the back, middle and front rows and
 * any special ranking; exit code is 1 for bad input, 0 otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CardGameCommonLib.En;

namespace ChinesePokerGameLogicLib.Example
{
    /// <summary>
    /// Judges the 13 cards given on the command line (rank + suit, e.g. AS KD 10C): cards 1-5 are
    /// the back row, 6-10 the middle and 11-13 the front.
    /// </summary>
    class Program
    {
        static int Main (string[] args)
        {
            if (args.Length != 13) {
                Console.Error.WriteLine ("usage: example <13 cards, e.g. AS KD 10C ...>");
                return 1;
            }

            List<ECard> cards = new List<ECard> ();
            foreach (string arg in args) {
                string text = arg.ToUpperInvariant ();
                // All but the last character is the rank and the last character is the suit: "10c"
                // becomes "10C", giving rank "10" and suit "C"; a name with no match leaves null.
                ERank rank = ERank.Values.FirstOrDefault (r => r.Name == text.Substring (0, text.Length - 1));
                ESuit suit = ESuit.Values.FirstOrDefault (s => s.Name == text.Substring (text.Length - 1));
                if (rank == null || suit == null) {
                    Console.Error.WriteLine ("not a card: " + arg);
                    return 1;
                }
                cards.Add (new ECard (rank, suit));
            }

            Hand hand = new Hand (cards);
            // The row rankings and the special ranking printed below are read only after this
            // call.
            hand.CalculateRankAll ();
            Console.WriteLine ("back: " + hand.Back.Ranking.Name);
            Console.WriteLine ("middle: " + hand.Middle.Ranking.Name);
            Console.WriteLine ("front: " + hand.Front.Ranking.Name);
            // A null SpecialRanking prints as "none".
            Console.WriteLine ("special: " + (hand.SpecialRanking == null ? "none" : hand.SpecialRanking.Name));
            return 0;
        }
    }
}
