/*
 * Fixed set of row categories, each a display name and an integer value from -1 to 9 that sets
 * their order. The constructor is private, so the static fields are the only instances, and since
 * no == operator is declared, code elsewhere compares them by reference. Values lists them and
 * FromValue looks one up by its number.
 */
using System.Collections.Generic;

namespace ChinesePokerGameLogicLib
{
    public class Ranking
    {
        private Ranking (string name, int value)
        {
            _name = name;
            _value = value;
        }

        public static Ranking BAD_HAND = new Ranking ("Binh lủng", -1);

        public static Ranking HIGH_CARD = new Ranking ("Mậu thầu", 0);

        public static Ranking ONE_PAIR = new Ranking ("Một đôi", 1);

        public static Ranking TWO_PAIR = new Ranking ("Thú", 2);

        public static Ranking THREE_OF_A_KIND = new Ranking ("Sám cô", 3);

        public static Ranking STRAIGHT = new Ranking ("Sảnh", 4);

        public static Ranking FLUSH = new Ranking ("Thùng", 5);

        public static Ranking FULL_HOUSE = new Ranking ("Cù lũ", 6);

        public static Ranking FOUR_OF_A_KIND = new Ranking ("Tứ quý", 7);

        public static Ranking STRAIGHT_FLUSH = new Ranking ("Thùng phá sảnh", 8);

        public static Ranking ROYAL_FLUSH = new Ranking ("Thùng phá sảnh thượng",  9);

        private string _name;
        private int _value;

        public string Name { get { return _name; } }
        public int Value { get { return _value; } }

        /// <summary>
        /// Yields every category in ascending value order; FromValue scans this sequence.
        /// </summary>
        public static IEnumerable<Ranking> Values
        {
            get
            {
                yield return BAD_HAND;
                yield return HIGH_CARD;
                yield return  ONE_PAIR;
                yield return  TWO_PAIR;
                yield return  THREE_OF_A_KIND;
                yield return  STRAIGHT;
                yield return  FLUSH;
                yield return  FULL_HOUSE;
                yield return  FOUR_OF_A_KIND;
                yield return  STRAIGHT_FLUSH;
                yield return  ROYAL_FLUSH;
            }
        }

        public static Ranking FromValue (int value)
        {
            foreach (Ranking v in Ranking.Values) {
                if (v.Value == value)
                    return v;
            }

            // No category has that value, so the caller gets null.
            return null;
        }
    }
}
