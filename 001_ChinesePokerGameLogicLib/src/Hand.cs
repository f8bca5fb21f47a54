/*
 * Holds one player's thirteen cards and, once CalculateRankAll runs, the scored back, middle and
 * front rows plus any special ranking. CalculateRankAll slices the card list by position, ranks
 * each row through ChinesePokerGameUtils, then checks whole-hand specials before three-row
 * specials. Until it is called, Back, Middle, Front and SpecialRanking are null and ToString
 * throws.
 */
using CardGameCommonLib.En;
using System.Collections.Generic;
using System.Diagnostics;

namespace ChinesePokerGameLogicLib
{
    public class Hand : ECardGroup
    {
        private RankOfHand _back;
        private RankOfHand _middle;
        private RankOfHand _front;

        private SpecialRanking _specialRanking;

        public SpecialRanking SpecialRanking { get { return _specialRanking; } }
        public RankOfHand Back { get { return _back; } }
        public RankOfHand Middle { get { return _middle; } }
        public RankOfHand Front { get { return _front; } }

        public Hand (List<ECard> cards) : base(cards)
        {
        }

        public void CalculateRankAll()
        {
            // Position decides the row: indices 0-4 back, 5-9 middle, 10-12 front; fewer than 13
            // cards makes GetRange throw.
            List<ECard> back = Cards.GetRange (0, 5);
            List<ECard> middle = Cards.GetRange (5, 5);
            List<ECard> front = Cards.GetRange (10, 3);

            _back = ChinesePokerGameUtils.CalculateRankOfHand (back);
            _middle = ChinesePokerGameUtils.CalculateRankOfHand (middle);
            _front = ChinesePokerGameUtils.CalculateRankOfHand (front);

            Debug.WriteLine ("fucking: " + _back.Ranking.Name);


            _specialRanking = ChinesePokerGameUtils.CheckSpecialHand (Cards);
            // Null means no whole-hand special, and only then are the rows checked for flushes,
            // straights or bad order.
            if (_specialRanking == null)
                _specialRanking = ChinesePokerGameUtils.CheckTripeHand (back, middle, front);
        }

        override public string ToString ()
        {
            return Back.Ranking.Name + ", " + Middle.Ranking.Name + ", " + Front.Ranking.Name;
        }

    }
}
