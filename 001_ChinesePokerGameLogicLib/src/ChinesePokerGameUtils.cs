/*
 * Classifies Chinese poker hands: CalculateRankOfHand turns a 3-card or 5-card row into a
 * RankOfHand with a category, a deciding card and kickers. CheckSpecialHand tests all thirteen
 * cards for whole-hand specials, and CheckTripeHand tests the three rows together. The private Is*
 * predicates do the pattern tests and expect lists already ordered the way their comparisons
 * assume, so each caller sorts first. CheckTripeHand reuses CalculateRankOfHand to require that
 * back beats middle and middle beats front. No state is shared; the only side effects are in-place
 * sorts of lists passed to CheckSpecialHand and IsThreeStraights.
 */
using CardGameCommonLib.En;
using CardGameCommonLib.Comparator;
using System;
using System.Collections.Generic;

namespace ChinesePokerGameLogicLib
{
    public class ChinesePokerGameUtils
    {
        /// <summary>
        /// Works on sorted copies, so the caller's list keeps its order. The last position of
        /// sorted is treated as the highest card, and kickers are collected from the end toward the
        /// start. Any count other than 3 or 5 falls through and returns the default BAD_HAND rank
        /// with no highest card.
        /// </summary>
        public static RankOfHand CalculateRankOfHand (List<ECard> cards)
        {
            RankOfHand rank = new RankOfHand ();


            List<ECard> sorted = new List<ECard> (cards);
            sorted.Sort (new AceHighOderByIndexCompator ());
           
            // A second copy ordered with the ace low, used only to recognise the A-2-3-4-5
            // straight, in which the ace counts below the two.
            List<ECard> sortedLow = new List<ECard> (cards);
            sortedLow.Sort (new AceLowOrderByRankCompator ());



            // Three-card rows can only be three of a kind, one pair or high card; straights and
            // flushes are not checked here.
            if (sorted.Count == 3) {
                if (IsThreeOfAKind (sorted)) {
                    rank.Ranking = Ranking.THREE_OF_A_KIND;
                    rank.HighestCard = sorted [2];
                    return rank;
                }

                // Tries the window at positions 1-2 before 0-1, so a pair in the upper two sorted
                // cards is found first. For 5,9,9 the window at i=1 matches, the highest card is
                // the second 9, and the j loop adds only index 0, the 5, as kicker.
                for (int i = 1; i >= 0; i --) {
                    List<ECard> pair = sorted.GetRange (i, 2);
                    if (IsPair(pair)) {
                        rank.Ranking = Ranking.ONE_PAIR;
                        rank.HighestCard = pair [1];

                        for (int j = sorted.Count - 1; j >= 0; j --) {
                            if (j < i || j >= (i + 2))
                                rank.Kicker.Add (sorted [j]);
                        }

                        return rank;
                    }
                }

                rank.Ranking = Ranking.HIGH_CARD;
                rank.HighestCard = sorted [sorted.Count - 1];
                for (int i = 1; i >= 0; i --) {
                    rank.Kicker.Add (sorted [i]);
                }

                return rank;
            }

            if (cards.Count == 5) {
                // Straight and flush are tested on the ace-high order; a straight flush ending in
                // an ace is reported as ROYAL_FLUSH, any other as STRAIGHT_FLUSH.
                if (IsStraight (sorted) && IsFlush(sorted)) {
                    ECard theCard = sorted [sorted.Count - 1];
                    rank.Ranking = theCard.Rank == ERank.ACE ? Ranking.ROYAL_FLUSH : Ranking.STRAIGHT_FLUSH;
                    rank.HighestCard = theCard;

                    return rank;
                } else if (IsLowestStraight(sortedLow) && IsFlush(sortedLow)) 
                {
                    // HighestCard is the last card of the ace-low ordering; RankValue gives a
                    // straight flush whose highest card is a five an extra 0.5.
                    rank.Ranking = Ranking.STRAIGHT_FLUSH;
                    rank.HighestCard = sortedLow [sortedLow.Count - 1];

                    return rank;
                }

                // Four equal cards among five sorted cards must sit at positions 1-4 or 0-3, so
                // only these two windows are checked; no kickers are stored.
                for (int i = 1; i >= 0; i --) {
                    List<ECard> fourCards = sorted.GetRange (i, 4);
                    if (IsFourOfAKind (fourCards)) {
                        rank.Ranking = Ranking.FOUR_OF_A_KIND;
                        rank.HighestCard = fourCards [fourCards.Count - 1];
                        return rank;
                    }
                }

                // Each trips window from i=2 down to 0 is tried against every two-card window
                // wholly outside it (j >= i+3 or j+1 < i). For 4,4,9,9,9 the trips sit at i=2 and
                // j=0 gives the pair; for 9,9,9,K,K the trips sit at i=0 and j=3 gives it. Only
                // the trips set HighestCard.
                for (int i = sorted.Count - 3; i >= 0; i --) {
                    List<ECard> threeCards = sorted.GetRange (i, 3);
                    if (IsThreeOfAKind (threeCards)) {
                        for (int j = sorted.Count - 2; j >= 0; j --) {
                            if((j >= (i + 3) || j < i-1))
                            {
                                List<ECard> pair = sorted.GetRange (j, 2);
                                if (IsPair(pair)) {
                                    rank.Ranking = Ranking.FULL_HOUSE;
                                    rank.HighestCard = threeCards [threeCards.Count - 1];
                                    return rank;
                                }
                            }
                        }
                    }
                }

                // Flush is tested before straight; its kickers are all five cards in reverse
                // sorted order, so they run from the last position down.
                if (IsFlush(sorted)) {
                    rank.Ranking = Ranking.FLUSH;
                    rank.HighestCard = sorted [sorted.Count - 1];
                    rank.Kicker = new List<ECard> (sorted);
                    rank.Kicker.Reverse ();
                    return rank;
                }
                else if (IsStraight (sorted)) 
                {
                    rank.Ranking = Ranking.STRAIGHT;
                    rank.HighestCard = sorted [sorted.Count - 1];
                    rank.Kicker.AddRange(sorted);
                    return rank;
                } 
                else if (IsLowestStraight(sortedLow))
                {
                    // The A-2-3-4-5 straight; its kickers still come from the ace-high sorted
                    // list.
                    rank.Ranking = Ranking.STRAIGHT;
                    rank.HighestCard = sortedLow [sortedLow.Count - 1];
                    rank.Kicker.AddRange (sorted);
                    return rank;
                }

                // Reached only when no full house was found, so any trips here come with two
                // unpaired cards; no kickers are stored.
                for (int i = sorted.Count - 3; i >= 0; i --) {
                    List<ECard> threeCards = sorted.GetRange (i, 3);
                    if (IsThreeOfAKind (threeCards)) {
                        rank.Ranking = Ranking.THREE_OF_A_KIND;
                        rank.HighestCard = threeCards [threeCards.Count - 1];
                        return rank;
                    }
                }


                // Scans pair windows from the top down; only the first, highest pair found is
                // tried as pair1, and if no second pair lies below it the row is scored as one
                // pair on that pair.
                for (int i = sorted.Count - 2; i >= 0; i --) {
                    List<ECard> pair1 = sorted.GetRange (i, 2);
                    if (IsPair(pair1)) {
                        // j starts at i-2 so the second pair cannot share a card with the first.
                        for (int j = i - 2; j >= 0; j --) {
                            List<ECard> pair2 = sorted.GetRange (j, 2);
                            if (IsPair(pair2)) {
                                rank.Ranking = Ranking.TWO_PAIR;
                                rank.HighestCard = pair1 [pair1.Count - 1];
                                // Kicker starts with a card of the lower pair, then adds every
                                // card outside both pairs from the end down. For 3,3,7,J,J: i=3,
                                // j=0, so Kicker becomes 3 then 7.
                                rank.Kicker.Add(pair2[0]);
                                for (int x = sorted.Count - 1; x >= 0; x --) {
                                    if (x >= (i + 2) || (x < i && x >= j + 2) || x < j) {
                                        rank.Kicker.Add(sorted[x]);
                                    }
                                }

                                return rank;
                            }
                        }

                        rank.Ranking = Ranking.ONE_PAIR;
                        rank.HighestCard = pair1 [pair1.Count - 1];
                        for (int x = sorted.Count - 1; x >= 0; x --) {
                            if (x < i || x >= i + 2) {
                                rank.Kicker.Add(sorted[x]);
                            }
                        }

                        return rank;
                    }
                }
                    

                // No pattern matched: the card at index 4 is the highest and the other four become
                // kickers from index 3 down.
                rank.Ranking = Ranking.HIGH_CARD;
                rank.HighestCard = sorted [4];
                for (int i = 3; i >= 0; i --) {
                    rank.Kicker.Add (sorted [i]);
                }

                return rank;
            }

            return rank;
        }



        /// <summary>
        /// Checks whole-hand specials in a fixed order and returns the first that matches, or null
        /// when none does. The passed list itself is sorted, not a copy, so the caller sees the new
        /// order.
        /// </summary>
        public static SpecialRanking CheckSpecialHand(List<ECard> allCards)
        {
            allCards.Sort (new AceHighOderByIndexCompator ());

            // A straight across all cards in ace-high order; the flush test then picks the
            // straight-flush variant.
            if (IsStraight (allCards)) {
                return IsFlush (allCards) ? SpecialRanking.COMPLETED_STRAIGHT_FLUSH : SpecialRanking.COMPLETED_STRAIGHT;
            }

            if (IsThirdteenReds (allCards)) {
                return SpecialRanking.THIRDTEEN_REDS;
            }

            if (IsThirdteenBlacks (allCards)) {
                return SpecialRanking.THIRDTEEN_BLACKS;
            }

            // Any nonzero result counts; its sign then picks which colour holds twelve cards.
            if ( IsTwelveCardsSameColorAndOneCardsDiffColor(allCards) != 0) {
                return IsTwelveCardsSameColorAndOneCardsDiffColor (allCards) > 0 ? SpecialRanking.TWELVE_BLACKS : SpecialRanking.TWELVE_REDS;
            }

            if (IsSixPairs(allCards)) {
                return SpecialRanking.SIX_PAIR;
            }

            return null;
        }

        /// <summary>
        /// Three-row checks, in order: three flushes, three straights, then row order. The last
        /// check needs back strictly above middle and middle strictly above front by
        /// RankOfHand.CompareTo, so two equal rows also give BAD_HAND. Returns null when the rows
        /// are in order and not special. Each CalculateRankOfHand call recomputes the rank from
        /// scratch.
        /// </summary>
        public static SpecialRanking CheckTripeHand(List<ECard> back, List<ECard> middle, List<ECard> front)
        {
            if (IsThreeFlushes (back, middle, front)) {
                return SpecialRanking.THREE_FLUSHES;
            }

            if (IsThreeStraights(back, middle, front)) {
                return SpecialRanking.THREE_STRAIGHTS;
            }

            if (!((CalculateRankOfHand(back).CompareTo(CalculateRankOfHand(middle))) > 0
                && (CalculateRankOfHand(middle).CompareTo(CalculateRankOfHand(front))) > 0)) {
                return SpecialRanking.BAD_HAND;
            }

            return null;
        }

        static bool IsStraight (List<ECard> cards)
        {
            // prev is never advanced, so each card is measured against the first: the card at
            // index i must give exactly i from CompareTo with the ace-high rank comparator. The
            // list must already be sorted and hold at least one card.
            ECard prev = cards [0];

            for (int i = 1; i < cards.Count; i ++) {
                if (cards [i].CompareTo (prev, new AceHighOrderByRankCompator ()) != i) {
                    return false;
                }
                    
            }

            return true;
        }

        static bool IsLowestStraight (List<ECard> cards)
        {
            // Same test as IsStraight but with the ace-low comparator, so A-2-3-4-5 can pass when
            // sorted ace-low.
            ECard prev = cards [0];

            for (int i = 1; i < cards.Count; i ++) {
                if (cards [i].CompareTo (prev, new AceLowOrderByRankCompator ()) != i) {
                    return false;
                }
                    
            }

            return true;
        }

        static bool IsFlush (List<ECard> cards)
        {
            // Every suit is compared with the first card's suit; an empty list throws on cards[0].
            int suitVal = cards [0].Suit.Value;

            for (int i = 1; i < cards.Count; i ++) {
                if (cards [i].Suit.Value != suitVal) {
                    return false;
                }

            }

            return true;
        }

        static bool IsFourOfAKind (List<ECard> cards)
        {
            // The size check turns a window of the wrong size into a plain non-match.
            if (cards.Count != 4)
                return false;

            int rankVal = cards [0].Rank.Value;
            for (int i = 1; i < cards.Count; i ++) {
                if (cards [i].Rank.Value != rankVal) {
                    return false;
                }

            }

            return true;

        }

        static bool IsThreeOfAKind (List<ECard> cards)
        {
            if (cards.Count != 3)
                return false;

            int rankVal = cards [0].Rank.Value;
            for (int i = 1; i < cards.Count; i ++) {
                if (cards [i].Rank.Value != rankVal) {
                    return false;
                }

            }

            return true;
        }

        static bool IsPair (List<ECard> cards)
        {
            if (cards.Count != 2)
                return false;

            if (cards [0].Rank.Value != cards [1].Rank.Value)
                return false;

            return true;
        }

        static bool IsThirdteenReds (List<ECard> cards)
        {
            foreach (ECard c in cards) {
                // Red means diamond or heart; one card of any other suit fails the test.
                if (c.Suit != ESuit.DIAMOND && c.Suit != ESuit.HEART)
                    return false;
            }

            return true;
        }

        static bool IsThirdteenBlacks(List<ECard> cards)
        {
            foreach (ECard c in cards) {
                if (c.Suit != ESuit.CLUB && c.Suit != ESuit.SPADE)
                    return false;
            }

            return true;
        }

        static bool IsSixPairs (List<ECard> cards)
        {
            // Pairs are counted on a rank-sorted copy, so the input order is left alone.
            List<ECard> sortedCards = new List<ECard> (cards);
            sortedCards.Sort (new AceHighOrderByRankCompator ());
            int numPairs = 0;

            for (int i = sortedCards.Count - 2; i >= 0; i --) {
                List<ECard> pair = sortedCards.GetRange (i, 2);
                if (IsPair(pair)) {
                    numPairs ++;
                    // The extra decrement skips past the matched pair so no card counts in two
                    // pairs. Four of a kind counts as two pairs and three of a kind as one: for
                    // ranks 2,2,5,5,5 the scan matches the top two fives, skips, fails on 2,5 and
                    // matches 2,2, giving two.
                    i --;
                }
            }

            return numPairs == 6;
        }

        // return 0; not
        // return > 0; 12 blacks
        // return < 0; 12 reds
        static int IsTwelveCardsSameColorAndOneCardsDiffColor (List<ECard> cards)
        {
            int numBlack = 0;
            foreach (ECard c in cards) {
                if (c.Suit == ESuit.SPADE || c.Suit == ESuit.CLUB) {
                    numBlack ++;
                }
            }

            // Only black cards are counted; with thirteen cards, 12 black leaves one red, and 1
            // black means twelve red.
            if (numBlack == 12) {
                return 1;
            }

            if (numBlack == 1) {
                return -1;
            } 

            return 0;
        }

        static bool IsThreeStraights (List<ECard> back, List<ECard> middle, List<ECard> front)
        {
            // Back and middle count as straights through any straight-type category, including
            // both flush ones; CalculateRankOfHand has no straight category for three cards, so
            // the front is tested directly.
            RankOfHand r1 = CalculateRankOfHand (back);
            if (r1.Ranking == Ranking.STRAIGHT || r1.Ranking == Ranking.STRAIGHT_FLUSH
                || r1.Ranking == Ranking.ROYAL_FLUSH) {
                RankOfHand r2 = CalculateRankOfHand (middle);
                if (r2.Ranking == Ranking.STRAIGHT || r2.Ranking == Ranking.STRAIGHT_FLUSH
                    || r2.Ranking == Ranking.ROYAL_FLUSH) {
                    // front is sorted in place twice, ace-high then ace-low, and stays in ace-low
                    // order if the first test fails.
                    front.Sort (new AceHighOrderByRankCompator ());
                    if (IsStraight (front)) {
                        return true;
                    }

                    front.Sort (new AceLowOrderByRankCompator ());
                    if (IsLowestStraight (front)) {
                        return true;
                    }
                }
            }

            return false;
        }

        static bool IsThreeFlushes (List<ECard> back, List<ECard> middle, List<ECard> front)
        {
            // Each row is tested only against its own first card, so the three flushes may be of
            // different suits.
            if (IsFlush (back) && IsFlush (middle) && IsFlush (front)) {
                return true;
            }

            return false;
        }
    }
}
