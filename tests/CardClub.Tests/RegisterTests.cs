/*
 * Exercises account registration, quick play and Facebook login on the login screen. Register
 * opens the login screen, fills the account and both password fields, and sends. Message wraps
 * Register and returns the message the client shows. A per-device counter file in the data
 * folder's sdcard directory is read and written through the screen's EncryptText and DecryptText
 * with one fixed key string, and the limit test depends on the value stored there.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace CardClub.Tests
{
    [Collection ("client")]
    public class RegisterTests
    {
        readonly ClientFixture client;

        public RegisterTests (ClientFixture client)
        {
            this.client = client;
            client.NewDevice ();
        }

        LoginVC Register (string account, string password)
        {
            LoginVC login = client.OpenLogin ();
            // The register form is opened first so the fields below belong to it.
            login.clickRegisterBg ();
            login.tfTkRe.value = account;
            login.tfMkRe.value = password;
            // The confirmation field always gets the same password, so only the account and
            // password rules are tested.
            login.tfMkRere.value = password;
            login.sendRequestDangki ();
            return login;
        }

        [Fact]
        public void RegisterCountsTheAccountAndLogsIn ()
        {
            LoginVC login = Register ("moi2024", "abc12345");

            Assert.True (Runtime.RunUntil (() => Application.loadedLevelName == "SelectZone", 10));
            Assert.Equal ("moi2024", User.userName);
            Assert.True (Save.isRegisterAccount);
            // The first line of the counter file holds the encrypted count. After one registration
            // it decrypts to "1".
            string counter = File.ReadAllLines (Path.Combine (Runtime.DataFolder, "sdcard", ".rootin_system_")) [0];
            Assert.Equal ("1", login.DecryptText (counter, "YOUR_FILE_KEY"));
            Assert.Contains (client.Server.Log, l => l.Contains ("\"register\"") && l.Contains ("\"UserName\":\"moi2024\""));
        }

        [Fact]
        public void RegisterChecksTheFormInOrder ()
        {
            // The cases run in check order, and each input passes every earlier check: empty name,
            // name with a space, empty password, a 5-character password, letters only, and digits
            // only.
            Assert.Equal ("Nhập tên đăng nhập", Message ("", "abc12345"));
            Assert.Equal ("Tên tài khoản chỉ cho phép A-Z a-z 0-9", Message ("moi 2024", "abc12345"));
            Assert.Equal ("Nhập mật khẩu", Message ("moi2024", ""));
            Assert.Equal ("Mật khẩu phải từ (6-32 kí tự)", Message ("moi2024", "ab123"));
            Assert.Equal ("Mật khẩu phải bao gồm cả số và chữ.", Message ("moi2024", "abcdefgh"));
            Assert.Equal ("Mật khẩu phải bao gồm cả số và chữ.", Message ("moi2024", "12345678"));

            LoginVC login = client.OpenLogin ();
            // Storing an encrypted "11" as the count makes the next registration on this device
            // hit the limit.
            File.WriteAllText (Path.Combine (Runtime.DataFolder, "sdcard", ".rootin_system_"), login.EncryptText ("11", "YOUR_FILE_KEY"));
            Assert.Equal ("Bạn đã đăng ký quá giới hạn cho phép trên thiết bị!", Message ("moi2024", "abc12345"));
        }

        string Message (string account, string password)
        {
            // The returned screen is not needed here, only the message that follows.
            Register (account, password);
            return client.Message ();
        }

        [Fact]
        public void TakenNameIsRefusedByTheServer ()
        {
            Assert.Equal ("Tài khoản đã tồn tại", Message ("takenname", "abc12345"));
        }

        [Fact]
        public void QuickPlayUsesTheDeviceAccountOnce ()
        {
            // The first line of accounts.txt is taken as the device account for quick play.
            // CreateDirectory makes sure the folder exists before the write.
            File.WriteAllText (Path.Combine (Directory.CreateDirectory (Runtime.DataFolder).FullName, "accounts.txt"), "an.nguyen@gmail.example\n");
            client.OpenLogin ().clickChoiNgay ();
            Assert.True (Runtime.RunUntil (() => Application.loadedLevelName == "SelectZone", 10));
            Assert.Equal ("an.nguyen@gmail.example", User.userName);
            Assert.Contains (client.Server.Log, l => l.Contains ("quickPlay") && l.Contains ("an.nguyen@gmail.example"));

            // After Reset, a second quick play with a different account in the file is refused
            // with the once-only message.
            Runtime.Reset ();
            File.WriteAllText (Path.Combine (Runtime.DataFolder, "accounts.txt"), "binh.tran@gmail.example\n");
            client.OpenLogin ().clickChoiNgay ();

            Assert.Equal ("Tài khoản chơi ngày chỉ được 1 lần duy nhất !", client.Message ());
        }

        [Fact]
        public void FacebookLoginSendsItsToken ()
        {
            client.OpenLogin ().clickFacebook ();

            Assert.True (Runtime.RunUntil (() => Application.loadedLevelName == "SelectZone", 10));
            // The logged facebook request must contain the token stored in
            // User.accessTokenFacebook.
            Assert.Contains (client.Server.Log, l => l.Contains ("\"facebook\"") && l.Contains (User.accessTokenFacebook));
        }
    }
}
