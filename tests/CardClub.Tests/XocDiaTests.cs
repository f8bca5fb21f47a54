/*
 * Seats the client at the XocDia table and tests betting, cancelling and the banker sale on its
 * Xocdia component. BetOnEven is the shared setup step: a cmd 16 push, picking the second money
 * option, betting on chan, checking the sent bet, then pushing the confirmation with the new
 * balance. Each client.Sent check matches raw serialized text, so key order in the outgoing JSON
 * matters.
 */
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

        void BetOnEven ()
        {
            // The sent bet that is checked, [1,5000], ties money option 2 to 5000 and the chan bet
            // to 1.
            client.Push ("{\"cmd\": 16, \"15\": 9}");
            table.selectMoney2 ();
            table.BetChan ();
            Assert.True (client.Sent ("\"28\":16,\"b\":[1,5000]"));
            // Key 61 carries 5000, which the chan label shows as "5,000 V". 1245000 is 1250000
            // less the bet, and the cancel push restores 1250000.
            client.Push ("{\"cmd\": 80, \"5\": \"nam123\", \"27\": 1, \"6\": \"1245000\", \"61\": 5000, \"60\": 15000}");
        }

        [Fact]
        public void ARoundIsBetAndTheCoinsAreShown ()
        {
            BetOnEven ();
            Assert.Equal ("5,000 V", table.goChan.transform.GetChild (0).GetComponent<UILabel> ().text);

            client.Push ("{\"cmd\": 83, \"21\": true, \"22\": false, \"23\": false, \"24\": false, \"25\": true, \"26\": false}");

            // The result push leaves exactly one child in gridChanLe, and the check reads the
            // sprite of that child's first child.
            Assert.Equal (1, table.gridChanLe.transform.childCount);
            Assert.Equal ("gp_dot_trang", table.gridChanLe.transform.GetChild (0).GetChild (0).GetComponent<UIButton> ().normalSprite);
        }

        [Fact]
        public void CancelAndTheBankersSale ()
        {
            BetOnEven ();
            table.clickHuyCuoc ();
            Assert.True (client.Sent ("\"28\":18"));
            client.Push ("{\"cmd\": 85, \"6\": \"1250000\", \"39\": \"5000\"}");
            // After the cancel confirmation no bet remains, so a second clickHuyCuoc only gives a
            // message.
            Assert.Equal ("Bạn chưa đặt cược.", client.MessageAfter (table.clickHuyCuoc));

            client.Push ("{\"cmd\": 87, \"21\": \"30000\", \"22\": \"0\", \"23\": \"0\", \"24\": \"0\", \"25\": \"0\", \"26\": \"0\"}");
            table.clickBanCuaChan ();
            // Opened without touching the slider, goMuc1 reads 9 K, yet the send straight after
            // carries 0 with option 1.
            Assert.Equal ("9 K", table.goMuc1.transform.GetChild (0).GetComponent<UILabel> ().text);
            // Sent as the dialog shows it, with the slider untouched: nothing.
            table.sendBanCua ();
            Assert.True (client.Sent ("\"28\":19,\"63\":[1,0]"));
            table.clickBanCuaChan ();
            // selectall takes the whole 30000 under key 21 of the sale push, shows it as 30 K, and
            // then sends it as [1,30000].
            table.selectall ();
            Assert.Equal ("30 K", table._lbAllIn.GetComponent<UILabel> ().text);
            table.sendBanCua ();
            Assert.True (client.Sent ("\"28\":19,\"63\":[1,30000]"));
        }

        [Fact]
        public void ErrorCodesShowTheirTexts ()
        {
            Assert.Equal ("Cược vượt quá cho phép", client.MessageAfter (() => client.Push ("{\"cmd\": 4, \"ec\": 30}")));
        }
    }
}
