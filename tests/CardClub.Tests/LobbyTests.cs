/*
 * Exercises the lobby after a login: the shown user and money, opening a game's table list, gift
 * codes, and the account popup's password and info forms. Form fields are filled by child index
 * and submitted through the controller's own methods. ClientFixture.MessageAfter closes the
 * message box, runs the submit and returns the next message.
 */
using UnityEngine;
using UnityPlayer;
using Xunit;

namespace CardClub.Tests
{
    [Collection ("client")]
    public class LobbyTests
    {
        readonly ClientFixture client;

        public LobbyTests (ClientFixture client)
        {
            this.client = client;
            client.NewDevice ();
        }

        [Fact]
        public void LobbyShowsTheUserAndAGameButtonOpensItsTables ()
        {
            SelectZoneVC lobby = client.Lobby ();
            Assert.Equal ("nam123", lobby.lblUseName.text);
            // User.money is "1250000" after this login, and the label shows it with thousands
            // separators and a " V" suffix.
            Assert.Equal ("1,250,000 V", lobby.lblMoney.text);

            Commands.Click (GameObject.Find ("SelectZone/gridZonesGame/Phom/bt"));

            Assert.True (Runtime.RunUntil (() => Application.loadedLevelName == "SelectRoom", 10));
            Assert.Equal ("Phỏm Tự Do", GameInfo.gameName);
            Assert.Equal (3, GameInfo.listBanTrongPhong.Count);
            // Opening a game requests the room by its zone and room names.
            Assert.Contains (client.Server.Log, l => l.Contains ("\"ZoneName\":\"World\",\"RoomName\":\"Phom\""));
        }

        [Fact]
        public void GiftCodeCreditsTheMoney ()
        {
            SelectZoneVC lobby = client.Lobby ();
            lobby.clickGiftCode ();
            lobby.tfGiftCode.value = "TET2027";

            Assert.Equal ("Chúc mừng bạn đã nhận được 50000 V từ GIFTCODE", client.MessageAfter (lobby.sendGiftCode));
            Runtime.Frame (0.03f);
            // The label only updates after a frame: 1,250,000 plus the 50000 credited gives
            // 1,300,000.
            Assert.Equal ("1,300,000 V", lobby.lblMoney.text);
        }

        [Fact]
        public void GiftCodeRefusals ()
        {
            SelectZoneVC lobby = client.Lobby ();
            lobby.clickGiftCode ();
            // An empty code is refused with its own message. The second refusal is for a code
            // given in the field.
            Assert.Equal ("Mời bạn nhập mã giftcode!", client.MessageAfter (lobby.sendGiftCode));
            lobby.tfGiftCode.value = "DUNGROI";
            Assert.Equal ("Giftcode đã sử dụng hoặc không kích hoạt được.", client.MessageAfter (lobby.sendGiftCode));
        }

        [Fact]
        public void PasswordChangeIsSentAndConfirmed ()
        {
            SelectZoneVC lobby = client.Lobby ();
            lobby.clickUserInfo ();
            lobby.onClickChangePass ();
            Transform pass = lobby.go_viewChangePass.transform;
            // Child 2 gets the login password, and children 0 and 1 get the same new password.
            pass.GetChild (2).GetComponent<UIInput> ().value = "abc123";
            pass.GetChild (0).GetComponent<UIInput> ().value = "xyz789";
            pass.GetChild (1).GetComponent<UIInput> ().value = "xyz789";

            Assert.Equal ("Cập nhật mật khẩu thành công.", client.MessageAfter (lobby.onChange));
            Assert.False (lobby.gO_ChangeInfo.activeSelf);
            // The request with cmd 509 carries the same Password string that the login of abc123
            // sends in LoginTests, taken from child 2.
            Assert.Contains (client.Server.Log, l => l.Contains ("\"cmd\":509") && l.Contains ("e99a18c428cb38d5f260853678922e03"));
        }

        [Fact]
        public void AccountPopupChecks ()
        {
            SelectZoneVC lobby = client.Lobby ();
            lobby.clickUserInfo ();
            lobby.onClickChangePass ();
            Transform pass = lobby.go_viewChangePass.transform;
            // Submitting with every field empty is refused before the mismatch check below.
            Assert.Equal ("Nhập thiếu thông tin.", client.MessageAfter (lobby.onChange));
            pass.GetChild (2).GetComponent<UIInput> ().value = "abc123";
            pass.GetChild (0).GetComponent<UIInput> ().value = "xyz789";
            pass.GetChild (1).GetComponent<UIInput> ().value = "xyz788";
            Assert.Equal ("Pass nhập lại không đúng.", client.MessageAfter (lobby.onChange));

            lobby.onClickChangeInfo ();
            Transform info = lobby.go_viewChangeInfo.transform;
            // The info form fills from the server, so the test waits for the phone field before it
            // reads the email.
            Assert.True (Runtime.RunUntil (() => info.GetChild (1).GetComponent<UIInput> ().value == "0912345678", 10));
            Assert.Equal ("an@mail.example", info.GetChild (0).GetComponent<UIInput> ().value);
            info.GetChild (2).GetComponent<UIInput> ().value = "";
            // Clearing only child 2 is enough for the missing-field message.
            Assert.Equal ("Nhập thiếu Số điện thoại, Email hoặc địa chỉ.", client.MessageAfter (lobby.onChange));
            info.GetChild (2).GetComponent<UIInput> ().value = "Đà Nẵng";
            Assert.Equal ("Cập nhật thông tin thành công.", client.MessageAfter (lobby.onChange));
        }
    }
}
