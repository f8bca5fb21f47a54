using System.Collections.Generic;

namespace CardGameCommonLib.En
{
    public class ECard
    {
        private ERank _rank;
        private ESuit _suit;

        public ECard (ERank rank, ESuit suit)
        {
            _rank = rank;
            _suit = suit;
        }

        public ERank Rank { get { return _rank; } }
        public ESuit Suit { get { return _suit; } }

        /// <summary>
        /// Returns the comparer's result as it is, so a rank comparer gives the rank difference.
        /// </summary>
        public int CompareTo (ECard other, IComparer<ECard> comparer)
        {
            return comparer.Compare (this, other);
        }

        override public string ToString ()
        {
            return Rank.Name + Suit.Name;
        }
    }
}
