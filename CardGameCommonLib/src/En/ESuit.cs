/*
 * A fixed set of the four suits as static instances, each with a one-letter name and a Value from
 * 0 for CLUB to 3 for SPADE. AceHighOderByIndexCompator uses that Value to break ties between
 * equal ranks, and Values yields the suits in that order.
 */
using System.Collections.Generic;

namespace CardGameCommonLib.En
{
    /// <summary>
    /// The four suits; Value orders them CLUB, DIAMOND, HEART, SPADE.
    /// </summary>
    public class ESuit
    {
        private ESuit (string name, int value)
        {
            _name = name;
            _value = value;
        }

        public static ESuit CLUB = new ESuit ("C", 0);

        public static ESuit DIAMOND = new ESuit ("D", 1);

        public static ESuit HEART = new ESuit ("H", 2);

        public static ESuit SPADE = new ESuit ("S", 3);

        private string _name;
        private int _value;

        public string Name { get { return _name; } }
        public int Value { get { return _value; } }

        public static IEnumerable<ESuit> Values
        {
            get
            {
                yield return CLUB;
                yield return DIAMOND;
                yield return HEART;
                yield return SPADE;
            }
        }
    }
}
