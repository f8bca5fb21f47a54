/*
 * Drives the TlmnDemLa table scene through pushed server messages and direct calls on its
 * TienLenVC component, then checks labels, card counts and the server log. Before each test the
 * constructor runs NewDevice and then SitAtTable, so every test starts seated at this table.
 * Checks that follow a push read the scene at once. Checks that follow a sending call poll with
 * Runtime.RunUntil, with a limit of 10.
 */
using UnityEngine;
using UnityPlayer;
using Xunit;

namespace CardClub.Tests
{
    /// <summary>
    /// In xUnit, classes in the same collection share its fixture and are not run in parallel with
    /// each other.
    /// </summary>
    [Collection ("client")]
    public class TienLenTests
    {
        readonly ClientFixture client;

        public TienLenTests (ClientFixture client)
        {
            this.client = client;
            client.NewDevice ();
            client.SitAtTable ("DemLa", "TlmnDemLa");
        }

        [Fact]
        public void ARoundIsDealtPlayedAndScored ()
        {
            Assert.Equal ("nam123", GameObject.Find ("TlmnDemLa/Ghe1/forView/username").GetComponent<UILabel> ().text);
            // The 13 ids under key 20 are what the next line waits for: the test goes on only once
            // mePhom holds 13 cards.
            client.Push ("{\"cmd\": 20, \"20\": [12, 5, 40, 33, 0, 17, 22, 9, 50, 28, 44, 3, 14]}");
            Assert.True (Runtime.RunUntil (() => ClientFixture.Cards ("TlmnDemLa/mePhom") == 13, 10));
            client.Push ("{\"cmd\": 26, \"5\": \"nam123\"}");

            // The card objects are found by id as their name. The outgoing text checked below
            // lists exactly [12,14], in the order they were clicked.
            Commands.Click (GameObject.Find ("TlmnDemLa/mePhom/12"));
            Commands.Click (GameObject.Find ("TlmnDemLa/mePhom/14"));
            GameObject.Find ("TlmnDemLa").GetComponent<TienLenVC> ().danhBai ();
            // The server log is matched as raw text, so the key order and the lack of spaces in
            // the serialized message must stay as written.
            Assert.True (Runtime.RunUntil (() => client.Server.Log.Exists (l => l.Contains ("\"28\":4,\"45\":[12,14]")), 10));

            // After the pushed echo of the same two ids, otherPhom holds 2 cards and mePhom drops
            // from 13 to 11. These checks do not wait.
            client.Push ("{\"cmd\": 23, \"5\": \"nam123\", \"19\": [12, 14]}");
            Assert.Equal (2, ClientFixture.Cards ("TlmnDemLa/otherPhom"));
            Assert.Equal (11, ClientFixture.Cards ("TlmnDemLa/mePhom"));

            // The first result entry fills KetQua1 and the second fills KetQua2. The second
            // entry's key 44 list of two ids becomes the two children of its cardView.
            client.Push ("{\"cmd\": 27, \"41\": 7777, \"18\": [{\"u\": \"nam123\", \"5\": \"nam123\", \"6\": \"1255000\", \"11\": true, \"40\": \"5000\", \"44\": []},"
                + " {\"u\": \"lan\", \"5\": \"lan\", \"6\": \"95000\", \"11\": false, \"40\": \"-5000\", \"44\": [7, 8]}]}");
            Assert.True (GameObject.Find ("TlmnDemLa/goKetQuaVIew") != null);
            Assert.Equal ("nam123", GameObject.Find ("TlmnDemLa/KetQua1/lbName").GetComponent<UILabel> ().text);
            Assert.Equal ("Thắng", GameObject.Find ("TlmnDemLa/KetQua1/lbStatus").GetComponent<UILabel> ().text);
            Assert.Equal ("Thua", GameObject.Find ("TlmnDemLa/KetQua2/lbStatus").GetComponent<UILabel> ().text);
            Assert.Equal (2, GameObject.Find ("TlmnDemLa/KetQua2/cardView").transform.childCount);
        }

        [Fact]
        public void ErrorCodesShowTheirTexts ()
        {
            // The error code is a string under key 4, and codes 6 and 9 each map to their own
            // text.
            Assert.Equal ("Chưa đến lượt đánh", client.MessageAfter (() => client.Push ("{\"cmd\": 28, \"4\": \"6\"}")));
            Assert.Equal ("bai danh khong hop le", client.MessageAfter (() => client.Push ("{\"cmd\": 28, \"4\": \"9\"}")));
        }

        [Fact]
        public void PassLowersTheRaisedCards ()
        {
            client.Push ("{\"cmd\": 20, \"20\": [12, 5, 40, 33, 0, 17, 22, 9, 50, 28, 44, 3, 14]}");
            Assert.True (Runtime.RunUntil (() => ClientFixture.Cards ("TlmnDemLa/mePhom") == 13, 10));
            // One card is raised before the cmd 44 push. The danhBai call after that push sends an
            // empty key 45 list, so the raised card is not played.
            Commands.Click (GameObject.Find ("TlmnDemLa/mePhom/40"));
            client.Push ("{\"cmd\": 44, \"5\": \"nam123\"}");
            int count = client.Server.Log.Count;
            GameObject.Find ("TlmnDemLa").GetComponent<TienLenVC> ().danhBai ();

            Assert.True (client.Sent ("\"45\":[]", count));
            Assert.Equal ("Bỏ lượt", GameObject.Find ("TlmnDemLa/Ghe1/textChat").GetComponent<UILabel> ().text);
        }

        [Fact]
        public void ReconnectRebuildsTheTable ()
        {
            // Only the seated user's entry carries ids under key 20, and there are three of them,
            // so mePhom ends with 3 cards. The second entry, lan, is placed in Ghe2.
            client.Push ("{\"cmd\": 93, \"p\": {\"5\": \"nam123\", \"u\": \"nam123\"}, \"16\": 2, \"b\": 5000, \"cP\": \"nam123\", \"rmT\": 12000,"
                + " \"18\": [{\"nCs\": 3, \"5\": \"nam123\", \"u\": \"nam123\", \"6\": \"1250000\", \"9\": 0, \"cB\": \"\", \"11\": true, \"20\": [30, 2, 45]},"
                + " {\"nCs\": 9, \"5\": \"lan\", \"u\": \"lan\", \"6\": \"90000\", \"9\": 1, \"cB\": \"\", \"11\": false}], \"cDC\": [8, 9]}");

            Assert.True (Runtime.RunUntil (() => ClientFixture.Cards ("TlmnDemLa/mePhom") == 3, 10));
            Assert.Equal ("lan", GameObject.Find ("TlmnDemLa/Ghe2/forView/username").GetComponent<UILabel> ().text);
        }
    }
}
