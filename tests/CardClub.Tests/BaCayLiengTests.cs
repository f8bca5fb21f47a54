/*
 * Drives Ba Cây and Liêng tables in the client against the shared server fixture. Enter logs in,
 * opens a game's table list, sits at a table, then pushes that table's roster and the user's own
 * join as server messages. Each test then pushes deal and result messages and reads what the scene
 * shows: the user's card sprites under mePhom and each seat's hand-rank label. The last test
 * closes the server connection and watches the server log for a fresh login followed by a room
 * join.
 */
using UnityEngine;
using UnityPlayer;
using Xunit;

namespace CardClub.Tests
{
    /// <summary>
    /// The shared "client" collection makes these tests use the one ClientFixture, so they run one
    /// after another rather than in parallel against the same server and engine.
    /// </summary>
    [Collection ("client")]
    public class BaCayLiengTests
    {
        /// <summary>
        /// Three other players for the table, spliced into both roster messages by Enter. The Ba
        /// Cây test expects lan in Ghe2 and the Liêng test expects hoa in Ghe3, one seat past the
        /// value each entry has under "9".
        /// </summary>
        const string Roster = "\"pP\": [{\"5\": \"lan\", \"u\": \"lan\", \"6\": \"90000\", \"9\": 1, \"11\": false},"
            + " {\"5\": \"hoa\", \"u\": \"hoa\", \"6\": \"80000\", \"9\": 2, \"11\": false},"
            + " {\"5\": \"binh\", \"u\": \"binh\", \"6\": \"70000\", \"9\": 3, \"11\": false}], \"wP\": [], \"16\": 1";

        readonly ClientFixture client;

        /// <summary>
        /// xUnit builds a new instance for every test, so each test starts on a fresh device with
        /// its own PlayerPrefs and storage.
        /// </summary>
        public BaCayLiengTests (ClientFixture client)
        {
            this.client = client;
            client.NewDevice ();
        }

        /// <summary>The table's roster, then the user's own join, as the server sends them.</summary>
        void Enter (string game, int rosterCmd, string scene)
        {
            client.Tables (game);
            // Picks the same table child that SitAtTable clicks, but pushes the roster itself
            // rather than waiting for the scene.
            Commands.Click (GameObject.Find ("SelectRoom/gridRoom/100005000/child0"));
            Runtime.RunSeconds (0.3f);
            client.Push ("{\"cmd\": " + rosterCmd + ", " + Roster + "}");
            // The join command follows the roster command: 901 gives 901 + 1 = 902 for Ba Cây, and
            // 951 gives 951 + 1 + 2 = 954 for Liêng.
            client.Push ("{\"cmd\": " + (rosterCmd + 1 + (rosterCmd == 951 ? 2 : 0)) + ", \"28\": \"1\", \"p\": {\"5\": \"nam123\", \"u\": \"nam123\", \"6\": \"1250000\", \"9\": 0}}");
            // Enter asserts the scene loads within 10 s. The 1.5 s run after it lets the seats
            // settle before a test reads them.
            Assert.True (Runtime.RunUntil (() => Application.loadedLevelName == scene, 10));
            Runtime.RunSeconds (1.5f);
        }

        static string Rank (string scene, int seat)
        {
            // Ghe numbers count from 1, and the user's own seat is Ghe1 in these tests. The label
            // is the first child of the seat's rankOfHand object.
            return GameObject.Find (scene + "/Ghe" + seat).GetComponent<playView> ().rankOfHand.transform.GetChild (0).GetComponent<UILabel> ().text;
        }

        static string Sprite (string scene, int i)
        {
            // Index i is the i-th card object under the user's own card row.
            return GameObject.Find (scene + "/mePhom").transform.GetChild (i).GetComponent<UISprite> ().spriteName;
        }

        [Fact]
        public void ABaCayRoundIsDealtRevealedAndScored ()
        {
            Enter ("ThreeCards", 901, "BaCay");
            Assert.Equal ("lan", GameObject.Find ("BaCay/Ghe2/forView/username").GetComponent<UILabel> ().text);
            // Deals three cards to the user. The wait below holds until all three card objects
            // exist before any sprite is read.
            client.Push ("{\"cmd\": 20, \"20\": [0, 5, 10], \"tS\": 15000}");
            Assert.True (Runtime.RunUntil (() => GameObject.Find ("BaCay/mePhom").transform.childCount == 3, 10));
            Assert.Equal ("1b", Sprite ("BaCay", 0));

            // latBai is called on the scene's controller directly instead of through a click. The
            // first card's sprite name must change from its value before the call.
            GameObject.Find ("BaCay").GetComponent<BaCayVC> ().latBai ();
            Assert.Equal ("1_0", Sprite ("BaCay", 0));

            // The result message lists players by name, not by seat. The rank labels are then
            // checked by seat, so the name-to-seat mapping from Enter has to hold.
            client.Push ("{\"cmd\": 900, \"ps\": [{\"5\": \"nam123\", \"mX\": \"5000\", \"rH\": 1, \"20\": [0, 5, 10], \"u\": \"nam123\", \"6\": \"1255000\", \"11\": true},"
                + " {\"5\": \"lan\", \"mX\": \"-5000\", \"rH\": 0, \"20\": [8, 9, 11], \"u\": \"lan\", \"6\": \"85000\", \"11\": false}]}");
            Assert.Equal ("6 Điểm", Rank ("BaCay", 1));
            // Where no count comes before the rank name, the expected text keeps its leading
            // space, so the comparison is exact.
            Assert.Equal (" Sáp 3", Rank ("BaCay", 2));
        }

        [Fact]
        public void BaCayPointsAndSpecialThrees ()
        {
            Enter ("ThreeCards", 901, "BaCay");
            // Four results with no "rH" key. The ps order matches seats 1 to 4 here, so each
            // asserted label belongs to the player at the same position in the list.
            client.Push ("{\"cmd\": 900, \"ps\": [{\"5\": \"nam123\", \"mX\": \"0\", \"20\": [4, 32, 36], \"u\": \"nam123\", \"6\": \"1\", \"11\": true},"
                + " {\"5\": \"lan\", \"mX\": \"0\", \"20\": [34, 1, 12], \"u\": \"lan\", \"6\": \"1\", \"11\": false},"
                + " {\"5\": \"hoa\", \"mX\": \"0\", \"20\": [24, 25, 26], \"u\": \"hoa\", \"6\": \"1\", \"11\": false},"
                + " {\"5\": \"binh\", \"mX\": \"0\", \"20\": [2, 33, 12], \"u\": \"binh\", \"6\": \"1\", \"11\": false}]}");

            Assert.Equal (" Tịt lòi", Rank ("BaCay", 1));
            Assert.Equal ("4 Cửu sừng", Rank ("BaCay", 2));
            Assert.Equal (" Sáp 7", Rank ("BaCay", 3));
            Assert.Equal ("4 Át cụ", Rank ("BaCay", 4));
        }

        [Fact]
        public void ALiengRoundIsDealtRevealedAndScored ()
        {
            // Liêng deals with command 955 rather than 20, but the same result command 900 scores
            // the round.
            Enter ("Lieng", 951, "Lieng");
            Assert.Equal ("hoa", GameObject.Find ("Lieng/Ghe3/forView/username").GetComponent<UILabel> ().text);
            client.Push ("{\"cmd\": 955, \"20\": [16, 21, 30], \"tS\": 15000}");
            Assert.True (Runtime.RunUntil (() => GameObject.Find ("Lieng/mePhom").transform.childCount == 3, 10));
            GameObject.Find ("Lieng").GetComponent<LiengVC> ().latBai ();
            Assert.Equal ("5_0", Sprite ("Lieng", 0));

            client.Push ("{\"cmd\": 900, \"ps\": [{\"5\": \"nam123\", \"mX\": \"5000\", \"rH\": 1, \"20\": [16, 21, 30], \"u\": \"nam123\", \"6\": \"1255000\", \"11\": true},"
                + " {\"5\": \"lan\", \"mX\": \"-5000\", \"rH\": 0, \"20\": [3, 7, 11], \"u\": \"lan\", \"6\": \"85000\", \"11\": false},"
                + " {\"5\": \"hoa\", \"mX\": \"0\", \"rH\": 0, \"20\": [40, 44, 48], \"u\": \"hoa\", \"6\": \"80000\", \"11\": false}]}");
            Assert.Equal ("9 Điểm", Rank ("Lieng", 1));
            Assert.Equal ("6 Át cụ", Rank ("Lieng", 2));
            Assert.Equal ("6 Điểm", Rank ("Lieng", 3));

            // Leaving the game must return to the table list, and leaving the table list must
            // return to the lobby. Each step waits up to 10 s for its scene.
            GameObject.Find ("Lieng").GetComponent<LiengVC> ().quytGame ();
            Assert.True (Runtime.RunUntil (() => Application.loadedLevelName == "SelectRoom", 10));
            Runtime.RunSeconds (0.2f);
            GameObject.Find ("SelectRoom").GetComponent<SelectRoomVC> ().outPhong ();
            Assert.True (Runtime.RunUntil (() => Application.loadedLevelName == "SelectZone", 10));
        }

        [Fact]
        public void ADroppedConnectionAtBaCayLogsInAgainAndRejoins ()
        {
            Enter ("ThreeCards", 901, "BaCay");
            // Only log lines from this index on count, so the login made by Enter cannot satisfy
            // the first wait.
            int count = client.Server.Log.Count;
            client.Server.Command ("close");

            Assert.True (Runtime.RunUntil (() => client.Server.Log.FindIndex (count, l => l.Contains ("\"UserName\":\"nam123\"")) >= 0, 10));
            // A rejoin means the last JoinRoomRequest in the log comes after the last login
            // request for the user.
            Assert.True (Runtime.RunUntil (() => client.Server.Log.FindLastIndex (l => l.Contains ("JoinRoomRequest"))
                > client.Server.Log.FindLastIndex (l => l.Contains ("\"UserName\":\"nam123\"")), 10));
        }
    }
}
