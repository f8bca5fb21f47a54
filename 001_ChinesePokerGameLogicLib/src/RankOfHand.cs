/*
 * Describes one scored row as a category, a deciding card and kicker cards, and orders rows by
 * those three in turn. ChinesePokerGameUtils fills the properties, and CheckTripeHand uses
 * CompareTo to test row order.
 */
using System;
using System.Collections.Generic;
using CardGameCommonLib.Comparator;
using CardGameCommonLib.En;

namespace ChinesePokerGameLogicLib
{
    public class RankOfHand : IComparable<RankOfHand>
    {
        private Ranking _ranking;
        private ECard _highestCard;
        private List<ECard> _kicker;

        /// <summary>
        /// Starts as BAD_HAND with no highest card and an empty kicker list, the result
        /// CalculateRankOfHand returns for unsupported card counts.
        /// </summary>
        public RankOfHand ()
        {
            _ranking = Ranking.BAD_HAND;
            _kicker = new List<ECard> ();
        }

        public Ranking Ranking { get { return _ranking; } set { _ranking = value; } }
        public ECard HighestCard { get { return _highestCard; } set { _highestCard = value; } }
        public List<ECard> Kicker { get { return _kicker; } set { _kicker = value; } }

        /// <summary>
        /// Category value plus a straight bonus: STRAIGHT is 4, so a five-high straight scores 4.5,
        /// an ace-high one 4.75 and any other 4. The same bonus applies to STRAIGHT_FLUSH.
        /// </summary>
        public float RankValue
        {
            get {
                float ret = Ranking.Value;
                if (HighestCard != null) {
                    if (Ranking == Ranking.STRAIGHT_FLUSH || Ranking == Ranking.STRAIGHT) {
                        if (HighestCard.Rank == ERank.FIVE) {
                            ret += 0.5f;
                        } else if (HighestCard.Rank == ERank.ACE) {
                            ret += 0.75f;
                        }
                    }
                }

                return ret;
            }
        }

        public int CompareTo(RankOfHand other)
        {
            if (RankValue != other.RankValue) {
                return RankValue > other.RankValue ? 1 : -1;
            }
                

            // With equal RankValue the highest cards decide, then the kickers pairwise by rank
            // value up to the shorter list; without a highest card the rows tie.
            if (HighestCard != null) {
                int result = HighestCard.CompareTo (other.HighestCard, new AceHighOrderByRankCompator ());

                if (result == 0) {
                    for (int n = 0; n < Kicker.Count && n < other.Kicker.Count; n ++) {
                        ECard myKick = Kicker [n];
                        ECard otherKick = other.Kicker [n];
                        if (myKick.Rank.Value != otherKick.Rank.Value) {
                            return myKick.Rank.Value > otherKick.Rank.Value ? 1 : -1;
                        }
                    }

                    return 0;
                }

                return result > 0 ? 1 : -1;
            }

            return 0;
        }
    }
}
