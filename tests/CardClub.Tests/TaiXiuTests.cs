/*
 * Plays Tài Xỉu dice rounds through the shared "client" fixture. The constructor seats the user at
 * the table. Bet starts a round, picks the 5000 chip, bets on side 3, and pushes the server's
 * confirmation. Tests then push results, settlements and new rounds, and check what was sent
 * through client.Sent, sometimes starting from a saved log index. They also check dice sprites,
 * highlighted sides and error texts.
 */
using UnityEngine;
using UnityPlayer;
using Xunit;

namespace CardClub.Tests
{
    [Collection ("client")]
    public class TaiXiuTests
    {
        readonly ClientFixture client;
        readonly TaiXiuVC table;

        public TaiXiuTests (ClientFixture client)
        {
            this.client = client;
            client.NewDevice ();
            client.SitAtTable ("TaiXiu", "TaiXiu");
            table = GameObject.Find ("TaiXiu").GetComponent<TaiXiuVC> ();
        }

        void Bet ()
        {
            // cmd 16 starts a betting round. A bet is sent only after this.
            client.Push ("{\"cmd\": 16, \"15\": 9}");
            table.selectMoney2 ();
            Commands.Click (GameObject.Find ("TaiXiu/Cua3"));
            // After selectMoney2, a click on side 3 sends "b":[3,5000].
            Assert.True (client.Sent ("\"28\":16,\"b\":[3,5000]"));
            client.Push ("{\"cmd\": 80, \"u\": \"nam123\", \"5\": \"nam123\", \"27\": 3, \"b\": 5000, \"6\": \"1245000\", \"61\": 5000, \"60\": 20000}");
        }

        [Fact]
        public void ARoundIsBetAndTheDiceAreShown ()
        {
            Bet ();
            Assert.NotEqual ("", GameObject.Find ("TaiXiu/Cua3").transform.GetChild (0).GetComponent<UILabel> ().text);
            // Another player's 1 K bet leaves the user's 5 K chip as it is.
            client.Push ("{\"cmd\": 80, \"u\": \"lan\", \"5\": \"lan\", \"27\": 5, \"b\": 1000, \"6\": \"89000\", \"61\": 1000, \"60\": 6000}");
            // The other player's bet did not change the chosen chip, so side 9 is also bet 5000.
            Commands.Click (GameObject.Find ("TaiXiu/Cua9"));
            Assert.True (client.Sent ("\"b\":[9,5000]"));

            client.Push ("{\"cmd\": 83, \"0\": [3, 4, 6], \"3\": true, \"13\": true}");

            // The pushed dice are 3, 4 and 6. The second die, index 1, shows sprite gp_xx4, and
            // side 3 is highlighted.
            Assert.Equal ("gp_xx4", table.listHat [1].GetComponent<UISprite> ().spriteName);
            Assert.True (table.listCuaOver [3].activeSelf);
            Assert.Equal (1, table.gridChanLe.transform.childCount);
        }

        [Fact]
        public void RepeatResendsLastRoundsBetsAndCancelAsksTheServer ()
        {
            // Cancelling before any bet only shows the not-bet message.
            Assert.Equal ("Bạn chưa đặt cược.", client.MessageAfter (table.clickHuyCuoc));
            Bet ();
            // The result, the settlement and a new cmd 16 round come first, so the repeat has a
            // previous round to copy.
            client.Push ("{\"cmd\": 83, \"0\": [1, 2, 3]}");
            client.Push ("{\"cmd\": 27, \"40\": \"-5000\", \"6\": \"1245000\"}");
            client.Push ("{\"cmd\": 16, \"15\": 9}");
            // sent is the log length here. Sent and FindIndex then search only entries added after
            // it.
            int sent = client.Server.Log.Count;
            table.clickDatlai ();
            Assert.True (client.Sent ("\"b\":[3,5000]", sent));

            client.Push ("{\"cmd\": 80, \"u\": \"nam123\", \"5\": \"nam123\", \"27\": 3, \"b\": 5000, \"6\": \"1240000\", \"61\": 5000, \"60\": 5000}");
            // Waits 3.2 seconds after the repeated bet is confirmed before cancelling.
            Runtime.RunSeconds (3.2f);
            table.clickHuyCuoc ();
            Assert.True (client.Sent ("\"28\":18", sent));
            // After the cancel the repeat may be used again, and the cancelled stake is not repeated next round.
            client.Push ("{\"cmd\": 85, \"6\": \"1245000\", \"39\": \"5000\"}");
            sent = client.Server.Log.Count;
            table.clickDatlai ();
            Assert.True (client.Sent ("\"b\":[3,5000]", sent));
            client.Push ("{\"cmd\": 83, \"0\": [1, 2, 3]}");
            client.Push ("{\"cmd\": 16, \"15\": 9}");
            sent = client.Server.Log.Count;
            table.clickDatlai ();
            Runtime.RunSeconds (1);
            // After the cancelled round, the repeat sends no side-3 bet within one second, so
            // FindIndex from sent returns -1.
            Assert.Equal (-1, client.Server.Log.FindIndex (sent, l => l.Contains ("\"b\":[3,")));
        }

        [Fact]
        public void TakingTheBankShowsTheBanker ()
        {
            table.clickXinCai ();
            // Asking for the bank sends "28":20. The cmd 81 push naming the user then shows the
            // cancel-bank button.
            Assert.True (client.Sent ("\"28\":20"));
            client.Push ("{\"cmd\": 81, \"5\": \"nam123\", \"6\": \"1250000\", \"u\": \"nam123\"}");
            Assert.True (table._btnHuyCai.activeSelf);

            // The banker's sale sends the side and the amount.
            table.clickBanCuaLe ();
            table.sendBanCua ();
            // Selling the odd side sends "63":[2,0].
            Assert.True (client.Sent ("\"28\":19,\"63\":[2,0]"));
        }

        [Fact]
        public void ErrorCodesShowTheirTexts ()
        {
            // Error codes 30 and 31 each show their own text.
            Assert.Equal ("Cược vượt quá cho phép", client.MessageAfter (() => client.Push ("{\"cmd\": 4, \"ec\": 30}")));
            Assert.Equal ("Cửa đặt không xác định", client.MessageAfter (() => client.Push ("{\"cmd\": 4, \"ec\": 31}")));
        }
    }
}
