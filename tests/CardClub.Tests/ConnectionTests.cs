/*
 * Checks how the client reacts when the server drops it, kicks it or evicts it, and whether it
 * rejoins a game at login. Each test reaches the lobby or a table through ClientFixture, then
 * fires a server console command such as "close" or "event …". It then waits for the scene change
 * and reads the message box text. The last test checks that settings toggles survive an engine
 * reset on the same device.
 */
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

namespace CardClub.Tests
{
    [Collection ("client")]
    public class ConnectionTests
    {
        readonly ClientFixture client;

        public ConnectionTests (ClientFixture client)
        {
            this.client = client;
            client.NewDevice ();
        }

        [Fact]
        public void AKickFromAnotherDeviceReturnsToLogin ()
        {
            client.Lobby ();
            // The kick arrives as a server event while the user is in the lobby. The message box
            // text is read after Login opens.
            client.Server.Command ("event ServerKickUserEvent {\"EsObject\": {\"reasonKick\": \"other device\"}}");

            Assert.True (Runtime.RunUntil (() => Application.loadedLevelName == "Login", 10));
            Assert.Equal ("Tài khoản này đã đăng nhập trên thiết bị khác!", client.Message ());
        }

        [Fact]
        public void LogoutReturnsToLogin ()
        {
            client.Lobby ().logout ();

            Assert.True (Runtime.RunUntil (() => Application.loadedLevelName == "Login", 10));
            Assert.Equal ("Bạn đã thoát game !", client.Message ());
            // Logout must also send a LogOutRequest to the server, not only switch scenes.
            Assert.Contains (client.Server.Log, l => l.Contains ("LogOutRequest"));
        }

        [Fact]
        public void LosingTheServerInTheLobbyReturnsToLogin ()
        {
            client.Lobby ();
            client.Server.Command ("close");

            Assert.True (Runtime.RunUntil (() => Application.loadedLevelName == "Login", 10));
            Assert.Equal ("Không thể kết nối đến máy chủ !", client.Message ());
        }

        [Fact]
        public void TheEvictionReasonIsShownInTheTableList ()
        {
            client.SitAtTable ("DemLa", "TlmnDemLa");
            // Eviction reason "100" is asserted below as the kicked-by-host text. It only shows
            // after the user leaves the table with quytGame.
            client.Server.Command ("event UserEvictedFromRoomEvent {\"UserName\": \"nam123\", \"Reason\": \"100\"}");
            Runtime.RunSeconds (0.3f);
            GameObject.Find ("TlmnDemLa").GetComponent<TienLenVC> ().quytGame ();

            Assert.True (Runtime.RunUntil (() => Application.loadedLevelName == "SelectRoom", 10));
            Assert.Equal ("Bạn bị chủ phòng kick. ", client.Message ());
        }

        [Fact]
        public void ADroppedConnectionInAGameLogsInAgainAndRejoins ()
        {
            client.SitAtTable ("DemLa", "TlmnDemLa");
            // Counts the login requests made so far, so a reconnect shows up as one more.
            int logins = client.Server.Log.FindAll (l => l.Contains ("\"UserName\":\"nam123\"")).Count;
            client.Server.Command ("close");

            Assert.True (Runtime.RunUntil (() => PelviRexLoadView.instance.gameObject.activeSelf, 10));
            Assert.Equal ("Đang kết nối lại...", PelviRexLoadView.instance.lbText.text);
            Assert.True (Runtime.RunUntil (() => client.Server.Log.FindAll (l => l.Contains ("\"UserName\":\"nam123\"")).Count > logins, 10));
            // Either the newest log line is a JoinRoomRequest, or the last join comes after the
            // last login.
            Assert.True (Runtime.RunUntil (() => client.Server.Log [client.Server.Log.Count - 1].Contains ("JoinRoomRequest")
                || client.Server.Log.FindLastIndex (l => l.Contains ("JoinRoomRequest")) > client.Server.Log.FindLastIndex (l => l.Contains ("\"UserName\":\"nam123\"")), 10));

            // A second drop, with the server out of reach this time: the wait runs out and Login opens.
            int port = User.port;
            // Binding to port 0 gets a free port from the system. Stopping the listener leaves a
            // port that nothing answers on, so the next reconnect fails.
            TcpListener unused = new TcpListener (IPAddress.Loopback, 0);
            unused.Start ();
            User.port = ((IPEndPoint) unused.LocalEndpoint).Port;
            unused.Stop ();
            try {
                client.Server.Command ("close");
                // Twenty seconds allows for the reconnect wait to run out before Login opens.
                Assert.True (Runtime.RunUntil (() => Application.loadedLevelName == "Login", 20));
            } finally {
                // Restores the server's real port even if the wait fails.
                User.port = port;
            }
            Assert.Equal ("Không thể kết nối đến máy chủ !", client.Message ());
        }

        [Fact]
        public void ARejoinAtLoginOpensTheGame ()
        {
            // Logging in as "comeback" must open TlmnDemLa directly instead of the lobby, with two
            // cards in the user's row.
            client.SubmitLogin ("comeback", "abc123");

            Assert.True (Runtime.RunUntil (() => Application.loadedLevelName == "TlmnDemLa", 10));
            Assert.True (Runtime.RunUntil (() => GameObject.Find ("TlmnDemLa/mePhom").transform.childCount == 2, 10));
        }

        [Fact]
        public void ARejoinedTaiXiuTableSeatsWhoSitsDown ()
        {
            client.SubmitLogin ("comebacktx", "abc123");
            Assert.True (Runtime.RunUntil (() => Application.loadedLevelName == "TaiXiu", 10));
            Runtime.RunSeconds (0.3f);

            // A push with command 98 places lan in Ghe2 of the rejoined TaiXiu table.
            client.Push ("{\"cmd\": 98, \"5\": \"lan\", \"u\": \"lan\", \"6\": \"90000\", \"9\": 1}");
            Assert.Equal ("lan", GameObject.Find ("TaiXiu/Ghe2").GetComponent<playView> ().player.userName);
        }

        [Fact]
        public void SettingsTogglesAreKept ()
        {
            // onClickSettings opens the settings panel, which is checked active after one frame.
            client.Lobby ().onClickSettings ();
            Runtime.Frame (0.03f);
            PelviRexSetting settings = PelviRexSetting.instance;
            Assert.True (settings.gameObject.activeSelf);
            settings.onClickSound ();
            settings.onClickAutoInvite ();
            settings.onClickSupport ();
            Assert.True (Help.instance.gameObject.activeSelf);

            Assert.Equal ("sound_off", settings.goBtnSound.transform.GetChild (0).GetComponent<UISprite> ().spriteName);
            Assert.Equal ("pp_check_off", settings.goBtnAutoInvited.GetComponent<UIButton> ().normalSprite);
            Assert.False (Save.isSound);
            // Turning sound off writes "0" to the settingSound PlayerPrefs key.
            Assert.Equal ("0", PlayerPrefs.GetString ("settingSound"));

            // Reset without NewDevice keeps this device's storage. Setting Save.isSound to true
            // first proves that opening Login reads the stored value back.
            Runtime.Reset ();
            Save.isSound = true;
            client.OpenLogin ();
            Assert.False (Save.isSound);
            Assert.False (Save.isAutoInvite);
        }
    }
}
