using System.Collections.Generic;
using CardGameCommonLib.En;

namespace CardGameCommonLib.Comparator
{
    /// <summary>
    /// Orders by rank with the ace on top; returns the rank difference, not only its sign.
    /// </summary>
    public class AceHighOrderByRankCompator : IComparer<ECard>
    {
        public int Compare (ECard x, ECard y)
        {
            return x.Rank.Value - y.Rank.Value;
        }
    }
}
