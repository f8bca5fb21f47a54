/*
 * Covers the reward exchange screen through the shared "client" fixture. The constructor opens the
 * screen from the lobby and waits for two card offers in gridTuyen. Tests switch between the card,
 * item and bank transfer lists, click offers, fill the phone or transfer fields, and confirm. They
 * then check panels, User.money, messages and the server log, and one test follows the exchange
 * history into the news and history scenes.
 */
using UnityEngine;
using UnityPlayer;
using Xunit;

namespace CardClub.Tests
{
    [Collection ("client")]
    public class RewardTests
    {
        readonly ClientFixture client;
        readonly DoiThuongVC rewards;

        public RewardTests (ClientFixture client)
        {
            this.client = client;
            client.NewDevice ();
            client.Lobby ().SendDoiThuong ();
            Assert.True (Runtime.RunUntil (() => Application.loadedLevelName == "DoiThuong", 10));
            rewards = GameObject.Find ("DoiThuong").GetComponent<DoiThuongVC> ();
            Assert.True (Runtime.RunUntil (() => rewards.gridTuyen.transform.childCount == 2, 10));
        }

        [Fact]
        public void ACardOfferIsExchangedForThePhone ()
        {
            // Back from the item tab, the cached card list is shown again and exchanged as a card (type 1).
            rewards.SendListItem ();
            // The item tab loads one offer into its own grid.
            Assert.True (Runtime.RunUntil (() => rewards.gridVatPham.transform.childCount == 1, 10));
            rewards.SendListCard ();
            // The card list is checked right after switching back, with no wait, because it comes
            // from the cached list.
            Assert.Equal ("50,000 VNĐ", rewards.gridTuyen.transform.GetChild (0).GetChild (1).GetComponent<UILabel> ().text);
            // Child 0 of an offer row takes the click and opens the exchange panel.
            Commands.Click (rewards.gridTuyen.transform.GetChild (0).GetChild (0).gameObject);
            Assert.True (rewards.panelDoi.activeSelf);
            rewards.tfSdt.value = "0912345678";

            rewards.clickXacNhan ();

            Assert.True (Runtime.RunUntil (() => rewards.panelDoithanhcong.activeSelf, 10));
            Assert.Equal ("1190000", User.money);
            // The exchange request is cmd 500. It starts with "1":1, the card type, and also
            // carries the phone number and "4":11.
            Assert.Contains (client.Server.Log, l => l.Contains ("\"cmd\":500") && l.Contains ("{\"1\":1,") && l.Contains ("0912345678") && l.Contains ("\"4\":11"));
        }

        [Fact]
        public void TheItemTabShowsItsOffers ()
        {
            rewards.SendListItem ();

            Assert.True (Runtime.RunUntil (() => rewards.gridVatPham.transform.childCount == 1, 10));
            // Opening the item tab requests cmd 502 with "27":2.
            Assert.Contains (client.Server.Log, l => l.Contains ("\"cmd\":502,\"27\":2"));
        }

        [Fact]
        public void ExchangeChecksAndErrors ()
        {
            // The second offer is chosen but no phone is entered, so confirming only shows the
            // phone prompt.
            Commands.Click (rewards.gridTuyen.transform.GetChild (1).GetChild (0).gameObject);
            Assert.Equal ("Mời bạn nhập số điện thoại!", client.MessageAfter (rewards.clickXacNhan));
            // Error code 61 shows its message with "remain" formatted as 500,000.
            Assert.Equal ("Bạn cần phải có tối thiểu 500,000 V sau khi đổi thưởng.",
                client.MessageAfter (() => client.Server.Command ("send CashoutPlugin {\"cmd\": 4, \"ec\": 61, \"remain\": 500000}")));
        }

        [Fact]
        public void ATransferOfferOpensThePopupThatChecksItsFieldsAndSends ()
        {
            rewards.SendListItemChuyenKhoan ();
            // The transfer offers are appended after the two card offers, giving 4 rows. Row 2
            // shows its amount in child 0, and row 3 is clicked as a whole.
            Assert.True (Runtime.RunUntil (() => rewards.gridTuyen.transform.childCount == 4, 10));
            Assert.Equal ("500,000 VND", rewards.gridTuyen.transform.GetChild (2).GetChild (0).GetComponent<UILabel> ().text);
            Commands.Click (rewards.gridTuyen.transform.GetChild (3).gameObject);
            // Lets one frame run so the transfer popup can appear.
            Runtime.Frame (0.03f);

            ChuyenKhoanScript transfer = ChuyenKhoanScript.instance;
            Assert.True (transfer.gameObject.activeInHierarchy);
            Assert.Equal ("Bạn chưa nhập tên tài khoản !", client.MessageAfter (transfer.clickConfirmChuyenKhoan));
            // values and missing are parallel. Filling field i makes the next confirm report field
            // i+1 as missing, so the form's children run: account name, account number, bank,
            // branch, phone.
            string[] values = { "NGUYEN VAN NAM", "0123456789", "VCB", "Hà Nội", "0912345678" };
            string[] missing = { "Bạn chưa nhập số tài khoản !", "Bạn chưa nhập tên ngân hàng hoặc mã ngân hàng !",
                "Bạn chưa nhập tên chi nhánh mở ngân hàng !", "Bạn chưa nhập số điện thoại liên hệ !" };
            Transform form = transfer.transform.GetChild (1);
            for (int i = 0; i < 4; i++) {
                form.GetChild (i).GetComponent<UIInput> ().value = values [i];
                Assert.Equal (missing [i], client.MessageAfter (transfer.clickConfirmChuyenKhoan));
            }
            // With the phone filled in as well, the next confirm succeeds and sends the request.
            form.GetChild (4).GetComponent<UIInput> ().value = values [4];

            Assert.Equal ("Bạn đã chuyển khoản thành công !", client.MessageAfter (transfer.clickConfirmChuyenKhoan));
            // A transfer is also cmd 500, but it carries the bank code and "4":32.
            Assert.Contains (client.Server.Log, l => l.Contains ("\"cmd\":500") && l.Contains ("VCB") && l.Contains ("\"4\":32"));
        }

        [Fact]
        public void TheHistoryShowsTheRows ()
        {
            rewards.clickHuongDan ();
            // The help button requests cmd 501, and two items then appear in
            // GameInfo.listItemNhanThuong.
            Assert.True (client.Sent ("\"cmd\":501"));
            Assert.True (Runtime.RunUntil (() => GameInfo.listItemNhanThuong.Count == 2, 10));
            rewards.back ();
            Assert.True (Runtime.RunUntil (() => Application.loadedLevelName == "SelectZone", 10));
            // Gives the lobby time to settle before its component is looked up and used.
            Runtime.RunSeconds (0.2f);
            GameObject.Find ("SelectZone").GetComponent<SelectZoneVC> ().SendTinTuc ();
            Assert.True (Runtime.RunUntil (() => Application.loadedLevelName == "TinTuc", 10));
            Runtime.RunSeconds (0.2f);
            GameObject.Find ("TinTuc").GetComponent<TinTucVC> ().onClickNhanThuong ();
            Assert.True (Runtime.RunUntil (() => Application.loadedLevelName == "NhanThuong", 10));
            NhanThuongVC history = GameObject.Find ("NhanThuong").GetComponent<NhanThuongVC> ();
            Assert.True (Runtime.RunUntil (() => history.gridTuyen.transform.childCount == 2, 10));

            Transform row = history.gridTuyen.transform.GetChild (0);
            Assert.Equal ("14/12/2026", row.GetChild (1).GetComponent<UILabel> ().text);
            // The code and the serial are joined on two lines in child 3 of a history row.
            Assert.Equal ("Mã thẻ : 1234\nSeri thẻ :5678", row.GetChild (3).GetComponent<UILabel> ().text);
            Assert.Equal ("Đã trả", row.GetChild (4).GetComponent<UILabel> ().text);
            // The two history rows show different status texts in child 4.
            Assert.Equal ("Xét duyệt", history.gridTuyen.transform.GetChild (1).GetChild (4).GetComponent<UILabel> ().text);
        }
    }
}
