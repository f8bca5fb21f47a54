using System.Collections.Generic;
using CardGameCommonLib.En;

namespace CardGameCommonLib.Comparator
{
    /// <summary>
    /// Orders by rank with the ace below the two; returns the rank difference.
    /// </summary>
    public class AceLowOrderByRankCompator : IComparer<ECard>
    {
        public int Compare (ECard x, ECard y)
        {
            return LowValue (x) - LowValue (y);
        }

        static int LowValue (ECard card)
        {
            return card.Rank == ERank.ACE ? 1 : card.Rank.Value;
        }
    }
}
