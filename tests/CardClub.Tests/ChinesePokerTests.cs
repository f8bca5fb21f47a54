/*
 * Checks the Chinese poker hand logic without the client or the fixture. Cards turns text such as
 * "10S" into ECard values, Rank ranks one row, and the tests compare rows, split a 13-card hand
 * into rows, and detect special hands.
 */
using System.Collections.Generic;
using System.Linq;
using CardGameCommonLib.En;
using ChinesePokerGameLogicLib;
using Xunit;

namespace CardClub.Tests
{
    public class ChinesePokerTests
    {
        static List<ECard> Cards (string text)
        {
            // The rank is everything before the last character and the suit is the last character,
            // so "10S" gives rank "10". Tokens must be separated by single spaces: an empty token
            // makes Substring get a length of -1 and throw, and an unknown name makes First throw.
            return text.Split (' ').Select (c => new ECard (
                ERank.Values.First (r => r.Name == c.Substring (0, c.Length - 1)),
                ESuit.Values.First (s => s.Name == c.Substring (c.Length - 1)))).ToList ();
        }

        static RankOfHand Rank (string text)
        {
            return ChinesePokerGameUtils.CalculateRankOfHand (Cards (text));
        }

        [Fact]
        public void RanksFrontAndFiveCardRows ()
        {
            // Three-card rows can rank as a pair or a high card. A four-card list is neither a
            // front row nor a five-card row, and it ranks BAD_HAND.
            Assert.Same (Ranking.ONE_PAIR, Rank ("9C 4D 9H").Ranking);
            Assert.Same (Ranking.HIGH_CARD, Rank ("KC 9D 4H").Ranking);
            Assert.Same (Ranking.FULL_HOUSE, Rank ("7C 7D 7H 2S 2C").Ranking);
            Assert.Same (Ranking.FLUSH, Rank ("2H 9H JH 4H KH").Ranking);
            Assert.Same (Ranking.ROYAL_FLUSH, Rank ("10S JS QS KS AS").Ranking);
            Assert.Same (Ranking.BAD_HAND, Rank ("2H 3H 4H 5H").Ranking);
        }

        [Fact]
        public void ComparesTwoRows ()
        {
            // A full house beats trips of aces. With equal top pairs, the second pair decides (5s
            // over 4s) before the kicker does.
            Assert.True (Rank ("7C 7D 7H 2S 2C").CompareTo (Rank ("AC AD AH KS 2C")) > 0);
            Assert.True (Rank ("9C 9D 5H 5S KC").CompareTo (Rank ("9H 9S 4H 4S AC")) > 0);
            // The same pairs and the same kicker rank, with only suits differing, compare as 0, so
            // suits break no ties.
            Assert.Equal (0, Rank ("9C 9D 5H 5S KC").CompareTo (Rank ("9H 9S 5C 5D KD")));
            Assert.Same (Ranking.FULL_HOUSE, Ranking.FromValue (6));
            Assert.Null (Ranking.FromValue (42));
        }

        [Fact]
        public void JudgesAWholeHand ()
        {
            // The expected rows match reading the list as five back cards, five middle cards and
            // three front cards: 888-22, QQ-55-3, A-K-4.
            Hand hand = new Hand (Cards ("8C 8D 8H 2S 2C QS QH 5D 5C 3S AD KH 4C"));
            hand.CalculateRankAll ();

            Assert.Same (Ranking.FULL_HOUSE, hand.Back.Ranking);
            Assert.Same (Ranking.TWO_PAIR, hand.Middle.Ranking);
            Assert.Same (Ranking.HIGH_CARD, hand.Front.Ranking);
            Assert.Null (hand.SpecialRanking);
            Assert.Equal ("Cù lũ, Thú, Mậu thầu", hand.ToString ());
        }

        [Fact]
        public void WheelIsTheLowestStraightButBeatsOtherStraightsByItsBonus ()
        {
            RankOfHand wheel = Rank ("AC 2D 3H 4S 5C");
            Assert.Same (Ranking.STRAIGHT, wheel.Ranking);
            Assert.Same (ERank.FIVE, wheel.HighestCard.Rank);
            Assert.Same (Ranking.STRAIGHT_FLUSH, Rank ("AD 2D 3D 4D 5D").Ranking);
            // The wheel's highest card is FIVE, yet it still compares above a king-high straight.
            Assert.True (wheel.CompareTo (Rank ("9C 10D JH QS KC")) > 0);
            // Swapping the 5 for a 6 breaks the run, so the same ace-low cards rank as only a high
            // card.
            Assert.Same (Ranking.HIGH_CARD, Rank ("AC 2D 3H 4S 6C").Ranking);
        }

        [Fact]
        public void SpecialThirteenCardHands ()
        {
            Assert.Same (SpecialRanking.SIX_PAIR,
                ChinesePokerGameUtils.CheckSpecialHand (Cards ("2C 2D 4H 4S 6C 6D 8H 8S 10C 10D QH QS AC")));
            // Twelve red cards plus one black ace. The blacks case mirrors it with one red ace.
            Assert.Same (SpecialRanking.TWELVE_REDS,
                ChinesePokerGameUtils.CheckSpecialHand (Cards ("2D 3H 4D 5H 7D 8H 9D 10H JD QH KD AH AS")));
            Assert.Same (SpecialRanking.TWELVE_BLACKS,
                ChinesePokerGameUtils.CheckSpecialHand (Cards ("2C 3S 4C 5S 7C 8S 9C 10S JC QS KC AS AH")));
            // All thirteen ranks once each, from 2 to A.
            Assert.Same (SpecialRanking.COMPLETED_STRAIGHT,
                ChinesePokerGameUtils.CheckSpecialHand (Cards ("2C 3D 4H 5S 6C 7D 8H 9S 10C JD QH KS AC")));
        }

        [Fact]
        public void RowArrangements ()
        {
            Assert.Same (SpecialRanking.THREE_FLUSHES, ChinesePokerGameUtils.CheckTripeHand (
                Cards ("2C 5C 9C JC KC"), Cards ("3D 6D 8D 10D QD"), Cards ("4H 7H AH")));
            // The back row is only king-high while the middle holds a pair of 3s. A middle row
            // stronger than the back ranks the arrangement BAD_HAND.
            Assert.Same (SpecialRanking.BAD_HAND, ChinesePokerGameUtils.CheckTripeHand (
                Cards ("2C 5D 9C JH KC"), Cards ("3D 3S 8D 10C QD"), Cards ("4H 7S AH")));
            // Trips, then a pair, then ace-high keeps the rows in order with nothing special,
            // which gives null.
            Assert.Null (ChinesePokerGameUtils.CheckTripeHand (
                Cards ("3D 3S 3C 10C QD"), Cards ("2C 2D 9C JH KC"), Cards ("4H 7S AH")));
        }
    }
}
