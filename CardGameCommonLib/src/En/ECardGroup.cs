/*
 * Wraps a list of cards; the list is kept as passed, not copied, so later changes to it show
 * through Cards.
 */
using System.Collections.Generic;

namespace CardGameCommonLib.En
{
    public class ECardGroup
    {
        private List<ECard> _cards;

        public ECardGroup (List<ECard> cards)
        {
            _cards = cards;
        }

        public List<ECard> Cards { get { return _cards; } }
    }
}
