/*
 * Seats the client at the GameXam table and drives its XamVC through pushed messages and direct
 * calls. The constructor keeps the table component, and the tests check its clock, the seat and
 * result labels, and outgoing log entries. The main round runs in a fixed order: ten cards, the
 * cmd 112 push that shows the clock, clickBaoXam sending, its echo setting the seat label, a
 * two-card play, and then the result push.
 */
using UnityEngine;
using UnityPlayer;
using Xunit;

namespace CardClub.Tests
{
    [Collection ("client")]
    public class XamTests
    {
        readonly ClientFixture client;
        readonly XamVC table;

        public XamTests (ClientFixture client)
        {
            this.client = client;
            client.NewDevice ();
            client.SitAtTable ("Sam", "GameXam");
            table = GameObject.Find ("GameXam").GetComponent<XamVC> ();
        }

        [Fact]
        public void ARoundWithSamAnnouncedIsPlayedAndScored ()
        {
            client.Push ("{\"cmd\": 20, \"20\": [12, 13, 14, 40, 41, 8, 9, 22, 33, 50]}");
            Assert.True (Runtime.RunUntil (() => ClientFixture.Cards ("GameXam/mePhom") == 10, 10));
            client.Push ("{\"cmd\": 112}");
            // The clock is checked right after the push, with no polling.
            Assert.True (table.goClock.activeSelf);
            table.clickBaoXam ();
            // Key 28 with value 23 must be followed directly by key 98 true in the logged text.
            Assert.True (Runtime.RunUntil (() => client.Server.Log.Exists (l => l.Contains ("\"28\":23,\"98\":true")), 10));
            client.Push ("{\"cmd\": 111, \"5\": \"nam123\", \"98\": true}");
            Assert.Equal ("Báo Xâm", GameObject.Find ("GameXam/Ghe1/gameState").GetComponent<UILabel> ().text);

            client.Push ("{\"cmd\": 26, \"5\": \"nam123\"}");
            Commands.Click (GameObject.Find ("GameXam/mePhom/12"));
            Commands.Click (GameObject.Find ("GameXam/mePhom/13"));
            table.danhBai ();
            Assert.True (Runtime.RunUntil (() => client.Server.Log.Exists (l => l.Contains ("\"45\":[12,13]")), 10));
            client.Push ("{\"cmd\": 23, \"5\": \"nam123\", \"19\": [12, 13]}");
            Assert.Equal (2, ClientFixture.Cards ("GameXam/otherPhom"));

            // Lan's entry lists three ids under key 44, and its KetQua2 label ends with that count
            // of 3. The winner's empty list goes with a label that has no count.
            client.Push ("{\"cmd\": 6, \"18\": [{\"u\": \"nam123\", \"5\": \"nam123\", \"6\": \"1290000\", \"40\": \"40000\", \"41\": 8, \"44\": []},"
                + " {\"u\": \"lan\", \"5\": \"lan\", \"6\": \"60000\", \"40\": \"-40000\", \"41\": 11, \"44\": [7, 9, 10]}]}");
            Assert.Equal ("Ăn sâm", GameObject.Find ("GameXam/KetQua1/lbScore").GetComponent<UILabel> ().text);
            Assert.Equal ("Bị bắt sâm Còn 3 lá", GameObject.Find ("GameXam/KetQua2/lbScore").GetComponent<UILabel> ().text);
        }

        [Fact]
        public void AnEmptyPlayIsRefused ()
        {
            // No card has been clicked in this test, so danhBai gives a message, and MessageAfter
            // takes the method group directly.
            Assert.Equal ("Bạn chưa chọn lá bài để đánh!", client.MessageAfter (table.danhBai));
        }

        [Fact]
        public void ErrorCodesShowTheirTexts ()
        {
            Assert.Equal ("Chưa đến lượt đánh", client.MessageAfter (() => client.Push ("{\"cmd\": 28, \"4\": \"6\"}")));
            // This code is a number under ec with cmd 4, not a string under key 4. The expected
            // text has two spaces in it and must match exactly.
            Assert.Equal ("Chỉ chủ phòng mới được  thực hiện", client.MessageAfter (() => client.Push ("{\"cmd\": 4, \"ec\": 10}")));
        }
    }
}
