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

        bool Sent (string text)
        {
            return Runtime.RunUntil (() => client.Server.Log.Exists (l => l.Contains (text)), 10);
        }

        void Bet ()
        {
            client.Push ("{\"cmd\": 16, \"15\": 9}");
            table.selectMoney2 ();
            Commands.Click (GameObject.Find ("TaiXiu/Cua3"));
            Assert.True (Sent ("\"28\":16,\"b\":[3,5000]"));
            client.Push ("{\"cmd\": 80, \"u\": \"nam123\", \"5\": \"nam123\", \"27\": 3, \"b\": 5000, \"6\": \"1245000\", \"61\": 5000, \"60\": 20000}");
        }

        [Fact]
        public void ARoundIsBetAndTheDiceAreShown ()
        {
            Bet ();
            Assert.NotEqual ("", GameObject.Find ("TaiXiu/Cua3").transform.GetChild (0).GetComponent<UILabel> ().text);

            client.Push ("{\"cmd\": 83, \"0\": [3, 4, 6], \"3\": true, \"13\": true}");

            Assert.Equal ("gp_xx4", table.listHat [1].GetComponent<UISprite> ().spriteName);
            Assert.True (table.listCuaOver [3].activeSelf);
            Assert.Equal (1, table.gridChanLe.transform.childCount);
        }

        [Fact]
        public void RepeatResendsLastRoundsBetsAndCancelAsksTheServer ()
        {
            Assert.Equal ("Bạn chưa đặt cược.", client.MessageAfter (table.clickHuyCuoc));
            Bet ();
            client.Push ("{\"cmd\": 83, \"0\": [1, 2, 3]}");
            client.Push ("{\"cmd\": 27, \"40\": \"-5000\", \"6\": \"1245000\"}");
            client.Push ("{\"cmd\": 16, \"15\": 9}");
            int sent = client.Server.Log.Count;
            table.clickDatlai ();
            Assert.True (Runtime.RunUntil (() => client.Server.Log.FindIndex (sent, l => l.Contains ("\"b\":[3,5000]")) >= 0, 10));

            client.Push ("{\"cmd\": 80, \"u\": \"nam123\", \"5\": \"nam123\", \"27\": 3, \"b\": 5000, \"6\": \"1240000\", \"61\": 5000, \"60\": 5000}");
            Runtime.RunSeconds (3.2f);
            table.clickHuyCuoc ();
            Assert.True (Runtime.RunUntil (() => client.Server.Log.FindIndex (sent, l => l.Contains ("\"28\":18")) >= 0, 10));
        }

        [Fact]
        public void TakingTheBankShowsTheBanker ()
        {
            table.clickXinCai ();
            Assert.True (Sent ("\"28\":20"));
            client.Push ("{\"cmd\": 81, \"5\": \"nam123\", \"6\": \"1250000\", \"u\": \"nam123\"}");
            Assert.True (table._btnHuyCai.activeSelf);
        }

        [Fact]
        public void ErrorCodesShowTheirTexts ()
        {
            Assert.Equal ("Cược vượt quá cho phép", client.MessageAfter (() => client.Push ("{\"cmd\": 4, \"ec\": 30}")));
            Assert.Equal ("Cửa đặt không xác định", client.MessageAfter (() => client.Push ("{\"cmd\": 4, \"ec\": 31}")));
        }
    }
}
