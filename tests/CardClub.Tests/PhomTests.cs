/*
 * Plays rounds at the Phom card table through the shared "client" fixture. The constructor seats
 * the user at a Phom table. Tests push server JSON with client.Push, call table methods, and check
 * two things: how many card objects sit under scene paths, and what the client sent, through
 * client.Sent. Deal pushes the same nine-card hand with one meld of 8, 9, 10, so every test that
 * calls it starts from an identical hand.
 */
using UnityEngine;
using UnityPlayer;
using Xunit;

namespace CardClub.Tests
{
    [Collection ("client")]
    public class PhomTests
    {
        readonly ClientFixture client;
        readonly PhomVC table;

        public PhomTests (ClientFixture client)
        {
            this.client = client;
            client.NewDevice ();
            // The first argument names the game and the second names the scene whose root object
            // is looked up next.
            client.SitAtTable ("Phom", "Phom");
            table = GameObject.Find ("Phom").GetComponent<PhomVC> ();
        }

        void Deal ()
        {
            // "20" lists the hand's card numbers, and "46" lists melds, each with its cards under
            // "47".
            client.Push ("{\"cmd\": 20, \"20\": [8, 9, 10, 21, 25, 33, 40, 44, 50], \"46\": [{\"47\": [8, 9, 10]}]}");
            // ClientFixture.Cards counts the card objects under the given path. The wait ends once
            // all nine are laid out.
            Assert.True (Runtime.RunUntil (() => ClientFixture.Cards ("Phom/mePhom") == 9, 10));
        }

        [Fact]
        public void ARoundIsDrawnDiscardedLaidAndScored ()
        {
            Deal ();
            client.Push ("{\"cmd\": 24, \"5\": \"nam123\"}");
            // Drawing is expected to send "28":3.
            table.bocBai ();
            Assert.True (client.Sent ("\"28\":3"));
            // The pushed card 30 joins the hand, so the count goes from 9 to 10 with no wait.
            client.Push ("{\"cmd\": 19, \"5\": \"nam123\", \"19\": 30, \"46\": [{\"47\": [8, 9, 10]}]}");
            Assert.Equal (10, ClientFixture.Cards ("Phom/mePhom"));

            // Card objects are named by card number, so this path is the card just drawn. It must
            // be selected before danhBai.
            Commands.Click (GameObject.Find ("Phom/mePhom/30"));
            table.danhBai ();
            Assert.True (client.Sent ("\"28\":4,\"19\":30"));
            // The server's echo of the discard moves card 30 into the user's own seat, Ghe1, so
            // its drop pile holds 1 card and the hand goes back to 9.
            client.Push ("{\"cmd\": 23, \"5\": \"nam123\", \"19\": 30}");
            Assert.Equal (1, ClientFixture.Cards ("Phom/Ghe1/goPhomDrop"));
            Assert.Equal (9, ClientFixture.Cards ("Phom/mePhom"));

            client.Push ("{\"cmd\": 65, \"46\": [{\"47\": [8, 9, 10]}]}");
            // Gives the table time to react to cmd 65 before haBai sends the meld 8, 9, 10 under
            // "52".
            Runtime.RunSeconds (0.5f);
            table.haBai ();
            Assert.True (client.Sent ("\"52\":[8,9,10]"));
            client.Push ("{\"cmd\": 62, \"5\": \"nam123\", \"46\": [{\"47\": [8, 9, 10]}], \"48\": []}");
            // All three meld cards land in the user's catch row.
            Assert.Equal (3, ClientFixture.Cards ("Phom/Ghe1/goPhomCatch"));
            client.Push ("{\"cmd\": 70, \"45\": [21]}");
            Runtime.RunSeconds (0.3f);
            // guiBai sends card 21, the card listed under "45" in the cmd 70 push.
            table.guiBai ();
            Assert.True (client.Sent ("\"28\":9,\"45\":[21]"));

            client.Push ("{\"cmd\": 27, \"41\": 1, \"18\": [{\"u\": \"nam123\", \"5\": \"nam123\", \"6\": \"1260000\", \"11\": true, \"40\": \"10000\", \"42\": 1, \"53\": 12, \"44\": [21, 25]}]}");
            // The first result slot shows the name and score taken from the cmd 27 row, with 12
            // shown as "12 Điểm".
            Assert.Equal ("nam123", GameObject.Find ("Phom/KetQua1/lbName").GetComponent<UILabel> ().text);
            Assert.Equal ("12 Điểm", GameObject.Find ("Phom/KetQua1/lbScore").GetComponent<UILabel> ().text);
        }

        [Fact]
        public void ExactlyOneCardIsDiscarded ()
        {
            Deal ();
            // The same message appears with no card selected and with two selected (40 and 44). A
            // discard goes out only when exactly one card is chosen.
            Assert.Equal ("Chọn 1 quân bài để đánh.", client.MessageAfter (table.danhBai));
            Commands.Click (GameObject.Find ("Phom/mePhom/40"));
            Commands.Click (GameObject.Find ("Phom/mePhom/44"));
            Assert.Equal ("Chọn 1 quân bài để đánh.", client.MessageAfter (table.danhBai));
        }

        [Fact]
        public void EatingTakesTheCardFromTheOthersDropPile ()
        {
            // cmd 15 seats a second player, whose cards then show under Ghe2.
            client.Push ("{\"cmd\": 15, \"5\": \"lan\", \"u\": \"lan\", \"6\": \"95000\", \"9\": 1, \"11\": false}");
            Deal ();
            client.Push ("{\"cmd\": 23, \"5\": \"lan\", \"19\": 22}");
            Assert.Equal (1, ClientFixture.Cards ("Phom/Ghe2/goPhomDrop"));

            table.AnBai ();
            Assert.True (client.Sent ("\"28\":5"));
            // In cmd 63, "5" names the player who eats, "50" names the player whose pile loses the
            // card, and "19" is the card.
            client.Push ("{\"cmd\": 63, \"5\": \"nam123\", \"50\": \"lan\", \"19\": 22, \"46\": [{\"47\": [21, 22, 23]}]}");

            Assert.Equal (0, ClientFixture.Cards ("Phom/Ghe2/goPhomDrop"));
            Assert.Equal (10, ClientFixture.Cards ("Phom/mePhom"));

            // The eaten card is paid for once, to and then by the user.
            client.Push ("{\"cmd\": 46, \"37\": \"nam123\", \"38\": \"lan\", \"39\": \"5000\", \"40\": \"5000\"}");
            // Each cmd 46 push lowers User.money by 5000: first to 1255000, then to 1250000.
            Assert.Equal ("1255000", User.money);
            client.Push ("{\"cmd\": 46, \"37\": \"lan\", \"38\": \"nam123\", \"39\": \"5000\", \"40\": \"5000\"}");
            Assert.Equal ("1250000", User.money);

            // lan eats a card that is not in the user's drop pile: it lands in lan's catch row.
            client.Push ("{\"cmd\": 63, \"5\": \"lan\", \"50\": \"nam123\", \"19\": 7, \"46\": [{\"47\": [5, 6, 7]}]}");
            // Only the single eaten card is counted in the catch row, not the three cards of the
            // meld.
            Assert.Equal (1, ClientFixture.Cards ("Phom/Ghe2/goPhomCatch"));
        }

        [Fact]
        public void AnothersUShowsTheirMelds ()
        {
            client.Push ("{\"cmd\": 15, \"5\": \"lan\", \"u\": \"lan\", \"6\": \"95000\", \"9\": 1, \"11\": false}");
            Deal ();
            client.Push ("{\"cmd\": 69, \"5\": \"lan\", \"46\": [{\"47\": [0, 4, 12]}, {\"47\": [16, 17, 18]}], \"48\": [4]}");

            // The two pushed melds of three cards give 6 cards in the catch row, and the extra
            // "48" entry adds no seventh.
            Assert.Equal (6, ClientFixture.Cards ("Phom/Ghe2/goPhomCatch"));
        }

        [Fact]
        public void ReconnectRebuildsTheHandMeldsFirst ()
        {
            // A reconnect snapshot. The hand under "20" starts with 40, but after the rebuild the
            // first child is 8, so meld cards are laid out before the rest. The single card under
            // "49" fills the Ghe1 drop pile.
            client.Push ("{\"cmd\": 93, \"b\": 5000, \"p\": {\"5\": \"nam123\", \"u\": \"nam123\"}, \"16\": 2, \"rmT\": 9000,"
                + " \"cP\": {\"5\": \"nam123\", \"pS\": 6},"
                + " \"18\": [{\"5\": \"nam123\", \"u\": \"nam123\", \"6\": \"1250000\", \"9\": 0, \"11\": true, \"48\": [], \"49\": [3], \"52\": [], \"iL\": false,"
                + " \"20\": [40, 8, 9, 10, 2], \"46\": [{\"47\": [8, 9, 10]}]}]}");

            Assert.True (Runtime.RunUntil (() => ClientFixture.Cards ("Phom/mePhom") == 5, 10));
            Assert.Equal ("8", GameObject.Find ("Phom/mePhom").transform.GetChild (0).name);
            Assert.Equal (1, ClientFixture.Cards ("Phom/Ghe1/goPhomDrop"));
        }
    }
}
