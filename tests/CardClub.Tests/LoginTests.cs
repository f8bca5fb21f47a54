/*
 * Covers logging in from the Login scene. The tests check the request the server receives, the
 * User fields afterwards, and the remember-me behaviour across an engine reset. They also check
 * the refusal messages shown for bad input or bad accounts, and the update panel.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace CardClub.Tests
{
    [Collection ("client")]
    public class LoginTests
    {
        readonly ClientFixture client;

        public LoginTests (ClientFixture client)
        {
            this.client = client;
            client.NewDevice ();
        }

        [Fact]
        public void AccountLoginReachesTheLobby ()
        {
            client.LogIn ("nam123", "abc123");

            Assert.Equal ("nam123", User.userName);
            Assert.Equal ("1250000", User.money);
            // A single request must carry the account, the password in the form the client sends,
            // and zoneInfo.
            Assert.Contains (client.Server.Log, l => l.Contains ("\"UserName\":\"nam123\"")
                && l.Contains ("\"Password\":\"e9a5b934db6905019371cfe0d9a9ede8\"") && l.Contains ("zoneInfo"));
        }

        [Fact]
        public void RememberedAccountLogsInByItselfOnTheNextStart ()
        {
            client.LogIn ("hoa456", "pass789");
            // Reset keeps this device's storage, and clearing User.userName means the name seen
            // after the automatic login must come from the remembered account.
            Runtime.Reset ();
            User.userName = "";

            client.OpenLogin ();

            Assert.True (Runtime.RunUntil (() => Application.loadedLevelName == "SelectZone", 10));
            Assert.Equal ("hoa456", User.userName);
        }

        [Fact]
        public void RememberMeOffKeepsTheNextStartAtLogin ()
        {
            LoginVC login = client.OpenLogin ();
            Runtime.Frame (0.03f);
            // luuMK switches remember-me off, shown by the checkbox's normal sprite.
            login.luuMK ();
            Assert.Equal ("lg_check_off", login._btnSave.GetComponent<UIButton> ().normalSprite);
            login.clickLoginBg ();
            login.tfTk.value = "lan001";
            login.tfMk.value = "pass001";
            login.clickDangNhap ();
            Assert.True (Runtime.RunUntil (() => Application.loadedLevelName == "SelectZone", 10));
            Runtime.Reset ();

            login = client.OpenLogin ();
            // One second gives an automatic login time to happen. The scene stays Login and the
            // account field stays empty.
            Runtime.RunSeconds (1);

            Assert.Equal ("Login", Application.loadedLevelName);
            Assert.Equal ("", login.tfTk.value);
        }

        [Fact]
        public void EmptyFieldsAreRefused ()
        {
            // A filled account with an empty password is refused.
            client.SubmitLogin ("nam123", "");

            Assert.Equal ("Cần cập nhập đầy đủ thông tin.", client.Message ());
        }

        [Theory]
        [InlineData ("nouser", "Tài khoản không tồn tại.")]
        [InlineData ("wrongpass", "Mật khẩu không chính xác.")]
        [InlineData ("locked", "Tài khoản đã bị khóa.")]
        public void LoginErrorsShowTheirMessage (string account, string message)
        {
            client.SubmitLogin (account, "abc123");

            // Each bad account shows its own text and leaves the client at Login.
            Assert.Equal (message, client.Message ());
            Assert.Equal ("Login", Application.loadedLevelName);
        }

        [Fact]
        public void OldClientIsSentToTheUpdate ()
        {
            LoginVC login = client.SubmitLogin ("oldclient", "abc123");

            Assert.True (Runtime.RunUntil (() => login.goUpdate.activeSelf, 10));
        }
    }
}
