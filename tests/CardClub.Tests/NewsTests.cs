/*
 * Drives the client's news screen through the shared "client" fixture. Each constructor starts a
 * fresh device, has the lobby open the news scene, and waits until its grid holds two rows. Tests
 * then call screen methods or click row objects, push server commands, and check labels, panel
 * visibility and the server log. Runtime.RunUntil pumps frames until its predicate holds or the
 * limit of 10 runs out, so every assert after a wait depends on those frames having run.
 */
using UnityEngine;
using UnityPlayer;
using Xunit;

namespace CardClub.Tests
{
    /// <summary>
    /// Tests in one xUnit collection run one at a time and share the same ClientFixture, which is
    /// why every constructor calls NewDevice before doing anything else.
    /// </summary>
    [Collection ("client")]
    public class NewsTests
    {
        readonly ClientFixture client;
        readonly TinTucVC news;

        public NewsTests (ClientFixture client)
        {
            this.client = client;
            client.NewDevice ();
            client.Lobby ().SendTinTuc ();
            // The scene change is not immediate, so the test waits for it. RunUntil returns false
            // on timeout, and the Assert turns that into a failure.
            Assert.True (Runtime.RunUntil (() => Application.loadedLevelName == "TinTuc", 10));
            news = GameObject.Find ("TinTuc").GetComponent<TinTucVC> ();
            // The tests below index rows 0 and 1 directly, so they rely on this wait for exactly
            // two rows.
            Assert.True (Runtime.RunUntil (() => news.gridTinTuc.transform.childCount == 2, 10));
        }

        [Fact]
        public void TheNewsListOpensADetail ()
        {
            // Going by the asserts, child 2 of a row is its title label, child 1 its date label
            // and child 0 the object that takes the click.
            Transform row = news.gridTinTuc.transform.GetChild (0);
            Assert.Equal ("Khai trương", row.GetChild (2).GetComponent<UILabel> ().text);
            Assert.Equal ("14/12/2026", row.GetChild (1).GetComponent<UILabel> ().text);

            // The detail panel is checked right after the click with no wait, so opening it
            // happens within the click itself.
            Commands.Click (row.GetChild (0).gameObject);

            Assert.True (news.panelNewDetail.activeSelf);
            Assert.Equal ("Khai trương", news.panelNewDetail.transform.GetChild (2).GetComponent<UILabel> ().text);
        }

        [Fact]
        public void TheVipTabIsParsedFromJson ()
        {
            // The VIP tab refills the same grid. The default tab already has two rows, so the wait
            // also checks the first row's text to know the new list is in.
            news.clickVip ();

            Assert.True (Runtime.RunUntil (() => news.gridTinTuc.transform.childCount == 2
                && news.gridTinTuc.transform.GetChild (0).GetChild (1).GetComponent<UILabel> ().text == "Vip 1", 10));
            // A VIP row carries its values in children 2 and 3, one more label than a news row.
            Assert.Equal ("500", news.gridTinTuc.transform.GetChild (1).GetChild (2).GetComponent<UILabel> ().text);
            Assert.Equal ("Hoàn 2%", news.gridTinTuc.transform.GetChild (1).GetChild (3).GetComponent<UILabel> ().text);
        }

        [Fact]
        public void EmptyTabsSayWhatIsMissing ()
        {
            // texts and types are parallel arrays. Entry i pairs a tab type with the message
            // expected when that tab's list is empty.
            string[] texts = { "Không có sự kiện mới !", "Không có hướng dẫn !", "Không có tin Vip !", "Không có tin kinh nghiệm !" };
            int[] types = { 2, 3, 5, 6 };
            // Each pushed command has the type under "27" and an empty "72" list. MessageAfter
            // runs the action and returns the message the client then shows.
            for (int i = 0; i < types.Length; i++)
                Assert.Equal (texts [i], client.MessageAfter (() => client.Server.Command ("send NewsPlugin {\"cmd\": 505, \"27\": " + types [i] + ", \"72\": []}")));
        }

        [Fact]
        public void TheTopUpPopupTakesCardsAndGiftCodes ()
        {
            news.onClickNapTien ();
            // Gives the popup prefab time to be instantiated before the Find calls below.
            Runtime.RunSeconds (0.2f);
            GameObject popup = GameObject.Find ("TinTuc/pf_napthe(Clone)");
            GameObject cardView = GameObject.Find ("TinTuc/pf_napthe(Clone)/viewNapThe");
            // At first only the card view exists. The rate view and the VIP popup are absent until
            // something asks for them.
            Assert.NotNull (GameObject.Find ("TinTuc/pf_napthe(Clone)/viewNapThe/Mobi"));
            Assert.Null (GameObject.Find ("TinTuc/pf_napthe(Clone)/viewTyGia"));
            Assert.Null (GameObject.Find ("TinTuc/pf_napthe(Clone)/PopupArchiveVip"));
            PelviRexNapThe topUp = popup.GetComponent<PelviRexNapThe> ();
            // Switching to the rate tab hides the card view and creates the rate view. clickNapThe
            // then returns to the card form.
            topUp.clickTyGia ();
            Assert.False (cardView.activeSelf);
            Assert.NotNull (GameObject.Find ("TinTuc/pf_napthe(Clone)/viewTyGia"));
            topUp.clickNapThe ();

            // Child 3 of the card view is clicked before any field is filled, so the first
            // SendNapThe only shows the prompt.
            Commands.Click (cardView.transform.GetChild (3).gameObject);
            Assert.Equal ("Hãy nhập Serial và Mã thẻ", client.MessageAfter (topUp.SendNapThe));
            cardView.transform.GetChild (0).GetComponent<UIInput> ().value = "SERI123";
            cardView.transform.GetChild (1).GetComponent<UIInput> ().value = "MATHE456";
            topUp.SendNapThe ();
            Assert.True (Runtime.RunUntil (() => topUp.goNapThanhCong.activeSelf && topUp.lbNapThanhCong.text == "Nạp thẻ thành công 50,000 V", 10));
            // After the click on child 3, the charging request must carry "3":"VNP".
            Assert.Contains (client.Server.Log, l => l.Contains ("GBVCharging") && l.Contains ("\"3\":\"VNP\""));

            // count marks the log length so the next check only looks at entries added after this
            // point.
            int count = client.Server.Log.Count;
            topUp.clickMua1 ();
            topUp.clickGiftCode ();
            topUp.tfGiftCode.value = "TET2027";
            Assert.Equal ("Chúc mừng bạn đã nhận được 50000 V từ GIFTCODE", client.MessageAfter (topUp.sendGiftCode));
            // Going by this assert, clicking clickMua1 before switching to the gift code sends
            // nothing to IAPPlugin.
            Assert.DoesNotContain (client.Server.Log.GetRange (count, client.Server.Log.Count - count), l => l.Contains ("IAPPlugin"));
            Assert.False (topUp.PopupArchiveVip.activeSelf);
            // The VIP popup stays hidden until this server push, and then opens within the wait.
            client.Server.Command ("send GBVCharging {\"cmd\": 303, \"95\": 2}");
            Assert.True (Runtime.RunUntil (() => topUp.PopupArchiveVip.activeSelf, 10));

            // A paid purchase sends its receipt once; delivered again, it leaves no loading view up.
            for (int i = 0; i < 2; i++) {
                // Both iterations set the same signature, so the second delivery is a repeat of
                // the first.
                SA_Singleton<AndroidInAppPurchaseManager>.instance.paidPurchaseForTest = new GooglePurchaseTemplate { signature = "sig-2", originalJson = "{\"orderId\":\"GPA.2\"}" };
                topUp.clickMua1 ();
                Runtime.RunSeconds (0.3f);
            }
            Assert.Single (client.Server.Log.FindAll (l => l.Contains ("\"signature\":\"sig-2\"")));
            Assert.False (PelviRexLoadView.instance.gameObject.activeSelf);
        }

        [Fact]
        public void ExpLevelOpensFromTheNews ()
        {
            // Opens the experience level scene, then its back method must return to the news
            // scene.
            news.onClickExp ();
            Assert.True (Runtime.RunUntil (() => Application.loadedLevelName == "ExpLevel", 10));
            GameObject.Find ("ExpLevel").GetComponent<ExpLevel> ().back ();
            Assert.True (Runtime.RunUntil (() => Application.loadedLevelName == "TinTuc", 10));
        }
    }
}
