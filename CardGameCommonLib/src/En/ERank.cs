/*
 * A fixed set of the thirteen card ranks as static instances, each with a display name used for
 * parsing and printing and a Value from 2 to 14 with the ace highest. The private constructor
 * keeps these the only instances, and Values yields them in ascending order.
 */
using System.Collections.Generic;

namespace CardGameCommonLib.En
{
    /// <summary>
    /// The thirteen ranks; Value runs from 2 for TWO up to 14 for ACE.
    /// </summary>
    public class ERank
    {
        private ERank (string name, int value)
        {
            _name = name;
            _value = value;
        }

        public static ERank TWO = new ERank ("2", 2);

        public static ERank THREE = new ERank ("3", 3);

        public static ERank FOUR = new ERank ("4", 4);

        public static ERank FIVE = new ERank ("5", 5);

        public static ERank SIX = new ERank ("6", 6);

        public static ERank SEVEN = new ERank ("7", 7);

        public static ERank EIGHT = new ERank ("8", 8);

        public static ERank NINE = new ERank ("9", 9);

        /// <summary>
        /// This is the only two-character name, which is why the example program takes all but a
        /// card's last character as its rank.
        /// </summary>
        public static ERank TEN = new ERank ("10", 10);

        public static ERank JACK = new ERank ("J", 11);

        public static ERank QUEEN = new ERank ("Q", 12);

        public static ERank KING = new ERank ("K", 13);

        public static ERank ACE = new ERank ("A", 14);

        private string _name;
        private int _value;

        public string Name { get { return _name; } }
        public int Value { get { return _value; } }

        /// <summary>
        /// Yields the ranks lazily in ascending Value order, so a FirstOrDefault over it stops at
        /// the first name that matches.
        /// </summary>
        public static IEnumerable<ERank> Values
        {
            get
            {
                yield return TWO;
                yield return THREE;
                yield return FOUR;
                yield return FIVE;
                yield return SIX;
                yield return SEVEN;
                yield return EIGHT;
                yield return NINE;
                yield return TEN;
                yield return JACK;
                yield return QUEEN;
                yield return KING;
                yield return ACE;
            }
        }
    }
}
