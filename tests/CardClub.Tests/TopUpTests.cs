/*
 * Opens the NapVang scene from the lobby and exercises its NapVangVC shop: a scratch-card top-up,
 * two in-app purchase buttons and the refusal texts. The constructor clicks the lobby button,
 * polls until the loaded level is NapVang, then waits a further 0.2 before it looks up the shop
 * used by every test. Results are read from the shop's fields, from User.money and from the server
 * log. New log entries are isolated by noting the log length before an action and taking the range
 * after it.
 */
using UnityEngine;
using Xunit;

namespace CardClub.Tests
{
    [Collection ("client")]
    public class TopUpTests
    {
        readonly ClientFixture client;
        readonly NapVangVC shop;

        public TopUpTests (ClientFixture client)
        {
            this.client = client;
            client.NewDevice ();
            client.Lobby ().clickNapthe ();
            Assert.True (Runtime.RunUntil (() => Application.loadedLevelName == "NapVang", 10));
            Runtime.RunSeconds (0.2f);
            shop = GameObject.Find ("NapVang").GetComponent<NapVangVC> ();
        }

        [Fact]
        public void AScratchCardIsCredited ()
        {
            shop.clickNapThe ();
            // The two inputs are picked by child position. The log check below expects MATHE456
            // under key 2, so reordering the children changes which value is sent as which.
            shop.viewNapThe.transform.GetChild (4).GetComponent<UIInput> ().value = "SERI123";
            shop.viewNapThe.transform.GetChild (3).GetComponent<UIInput> ().value = "MATHE456";

            shop.SendNapThe ();

            // Both the active panel and the exact label text are required. 1300000 is the
            // untouched 1250000 seen in the unpaid test plus the 50,000 credited.
            Assert.True (Runtime.RunUntil (() => shop.goNapThanhCong.activeSelf && shop.lbNapThanhCong.text == "Nạp thẻ thành công 50,000 V", 10));
            Assert.Equal ("1300000", User.money);
            Assert.Contains (client.Server.Log, l => l.Contains ("GBVCharging") && l.Contains ("\"2\":\"MATHE456\",\"3\":\"VTT\""));
        }

        [Fact]
        public void AnUnpaidPurchaseSendsNothing ()
        {
            int count = client.Server.Log.Count;
            shop.clickMua1 ();
            Runtime.RunSeconds (0.5f);

            // GetRange(count, Count - count) is the slice added after the click. For example, 40
            // entries before and 42 after leaves the last 2 to check.
            Assert.DoesNotContain (client.Server.Log.GetRange (count, client.Server.Log.Count - count), l => l.Contains ("IAPPlugin"));
            Assert.Equal ("1250000", User.money);
        }

        [Fact]
        public void APaidPurchaseSendsItsReceipt ()
        {
            // The paid purchase is set before clickMua2. Without it, as in the unpaid test,
            // nothing reaches IAPPlugin and the balance stays the same.
            SA_Singleton<AndroidInAppPurchaseManager>.instance.paidPurchaseForTest = new GooglePurchaseTemplate { signature = "sig-1", originalJson = "{\"orderId\":\"GPA.1\"}" };
            shop.clickMua2 ();

            Assert.True (Runtime.RunUntil (() => client.Server.Log.Exists (l => l.Contains ("IAPPlugin") && l.Contains ("\"signature\":\"sig-1\"")), 10));
            Assert.Equal ("Bạn đã nạp thêm 100,000 V trong tài khoản", client.Message ());

            // The same purchase delivered again sends nothing, and nothing waits for an answer.
            int count = client.Server.Log.Count;
            // The second purchase is a new template with the same signature and orderId as the
            // first.
            SA_Singleton<AndroidInAppPurchaseManager>.instance.paidPurchaseForTest = new GooglePurchaseTemplate { signature = "sig-1", originalJson = "{\"orderId\":\"GPA.1\"}" };
            shop.clickMua2 ();
            Runtime.RunSeconds (0.3f);
            // The loading view is still inactive after 0.3, so no waiting view was raised for the
            // repeat.
            Assert.False (PelviRexLoadView.instance.gameObject.activeSelf);
            Assert.DoesNotContain (client.Server.Log.GetRange (count, client.Server.Log.Count - count), l => l.Contains ("IAPPlugin"));
        }

        [Fact]
        public void TopUpRefusals ()
        {
            // With no serial or code entered, SendNapThe refuses on its own. The other two texts
            // come from error codes 3 and 70, sent through the server command under GBVCharging
            // and GiftCodePlugin.
            Assert.Equal ("Hãy nhập Serial và Mã thẻ", client.MessageAfter (shop.SendNapThe));
            Assert.Equal ("Thẻ đã được sử dụng.", client.MessageAfter (() => client.Server.Command ("send GBVCharging {\"cmd\": 4, \"ec\": 3}")));
            Assert.Equal ("Giftcode đã sử dụng hoặc không kích hoạt được.", client.MessageAfter (() => client.Server.Command ("send GiftCodePlugin {\"cmd\": 4, \"ec\": 70}")));
        }
    }
}
