using System.Collections.Generic;
using CardGameCommonLib.En;

namespace CardGameCommonLib.Comparator
{
    /// <summary>
    /// Orders by rank with the ace on top, then by suit.
    /// </summary>
    public class AceHighOderByIndexCompator : IComparer<ECard>
    {
        public int Compare (ECard x, ECard y)
        {
            int result = x.Rank.Value - y.Rank.Value;
            return result != 0 ? result : x.Suit.Value - y.Suit.Value;
        }
    }
}
