using UnityEngine;
using Xunit;

namespace CardClub.Tests
{
    [Collection ("client")]
    public class XocDiaTests
    {
        readonly ClientFixture client;
        readonly Xocdia table;

        public XocDiaTests (ClientFixture client)
        {
            this.client = client;
            client.NewDevice ();
            client.SitAtTable ("XocDia", "XocDia");
            table = GameObject.Find ("XocDia").GetComponent<Xocdia> ();
        }

        bool Sent (string text)
        {
            return Runtime.RunUntil (() => client.Server.Log.Exists (l => l.Contains (text)), 10);
        }

        void BetOnEven ()
        {
            client.Push ("{\"cmd\": 16, \"15\": 9}");
            table.selectMoney2 ();
            table.BetChan ();
            Assert.True (Sent ("\"28\":16,\"b\":[1,5000]"));
            client.Push ("{\"cmd\": 80, \"5\": \"nam123\", \"27\": 1, \"6\": \"1245000\", \"61\": 5000, \"60\": 15000}");
        }

        [Fact]
        public void ARoundIsBetAndTheCoinsAreShown ()
        {
            BetOnEven ();
            Assert.Equal ("5,000 V", table.goChan.transform.GetChild (0).GetComponent<UILabel> ().text);

            client.Push ("{\"cmd\": 83, \"21\": true, \"22\": false, \"23\": false, \"24\": false, \"25\": true, \"26\": false}");

            Assert.Equal (1, table.gridChanLe.transform.childCount);
            Assert.Equal ("gp_dot_trang", table.gridChanLe.transform.GetChild (0).GetChild (0).GetComponent<UIButton> ().normalSprite);
        }

        [Fact]
        public void CancelAndTheBankersSale ()
        {
            BetOnEven ();
            table.clickHuyCuoc ();
            Assert.True (Sent ("\"28\":18"));

            table.clickBanCuaChan ();
            table.sendBanCua ();
            Assert.True (Sent ("\"28\":19,\"63\":[1,"));
        }

        [Fact]
        public void ErrorCodesShowTheirTexts ()
        {
            Assert.Equal ("Cược vượt quá cho phép", client.MessageAfter (() => client.Push ("{\"cmd\": 4, \"ec\": 30}")));
        }
    }
}
