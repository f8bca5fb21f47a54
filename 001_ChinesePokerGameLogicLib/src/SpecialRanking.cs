/*
 * A fixed set of named special rankings, each a static instance with a display name and an integer
 * Value. Value is -1 for BAD_HAND and 1 to 9 for the others; 0 is unused.
 */
namespace ChinesePokerGameLogicLib
{
    /// <summary>
    /// Thirteen-card and three-row special hands; BAD_HAND marks rows out of order.
    /// </summary>
    public class SpecialRanking
    {
        /// <summary>
        /// Private, so the static fields below are the only instances, and two rankings can be told
        /// apart by reference.
        /// </summary>
        private SpecialRanking (string name, int value)
        {
            _name = name;
            _value = value;
        }

        public static SpecialRanking BAD_HAND = new SpecialRanking ("Binh lủng", -1);

        public static SpecialRanking THREE_STRAIGHTS = new SpecialRanking ("Ba sảnh", 1);

        public static SpecialRanking THREE_FLUSHES = new SpecialRanking ("Ba thùng", 2);

        public static SpecialRanking SIX_PAIR = new SpecialRanking ("Lục phé bôn", 3);

        public static SpecialRanking TWELVE_BLACKS = new SpecialRanking ("Mười hai lá đen", 4);

        public static SpecialRanking TWELVE_REDS = new SpecialRanking ("Mười hai lá đỏ", 5);

        public static SpecialRanking THIRDTEEN_BLACKS = new SpecialRanking ("Đồng hoa đen", 6);

        public static SpecialRanking THIRDTEEN_REDS = new SpecialRanking ("Đồng hoa đỏ", 7);

        public static SpecialRanking COMPLETED_STRAIGHT = new SpecialRanking ("Sảnh rồng", 8);

        public static SpecialRanking COMPLETED_STRAIGHT_FLUSH = new SpecialRanking ("Sảnh rồng đồng hoa", 9);

        private string _name;
        private int _value;

        public string Name { get { return _name; } }
        public int Value { get { return _value; } }
    }
}
