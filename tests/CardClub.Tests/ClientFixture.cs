using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text.Json.Nodes;
using GameServerStandIn;
using UnityEngine;
using Xunit;

namespace CardClub.Tests
{
    /// <summary>
    /// One game server stand-in on free loopback ports for all client tests, with the client's HTTP
    /// going through it as through the http_proxy setting; the engine stand-in reads Scenes.txt.
    /// </summary>
    public class ClientFixture : IDisposable
    {
        public readonly GameServer Server;
        public readonly string Www;

        public ClientFixture ()
        {
            Www = Path.Combine (Path.GetTempPath (), "cardclub-www-" + Guid.NewGuid ().ToString ("N"));
            Directory.CreateDirectory (Path.Combine (Www, "1"));
            // The tests' own rules, then the default replies (the first rule that matches is used).
            JsonArray rules = JsonNode.Parse (File.ReadAllText (Path.Combine (AppContext.BaseDirectory, "test-replies.json"))).AsArray ();
            foreach (JsonNode rule in JsonNode.Parse (File.ReadAllText (Path.Combine (AppContext.BaseDirectory, "replies.json"))).AsArray ())
                rules.Add (rule.DeepClone ());
            string replies = Path.Combine (Www, "replies.json");
            File.WriteAllText (replies, rules.ToJsonString ());
            Server = new GameServer (0, 0, Www, replies);
            Server.Start ();
            File.WriteAllText (Path.Combine (Www, "1", "android2.json"),
                "{\"ip\": \"127.0.0.1\", \"port\": \"" + Server.EsPort + "\", \"support\": \"0911222333\", \"charing\": \"1\", "
                + "\"email\": \"help@cardgame.example\", \"mess\": \"\", \"push\": \"http://push.example/push\"}");
            File.WriteAllText (Path.Combine (Www, "push"), "ok");
            HttpClient.DefaultProxy = new WebProxy ("http://127.0.0.1:" + Server.HttpPort);
            Runtime.Init (Path.Combine (AppContext.BaseDirectory, "Scenes.txt"), typeof (Loadding).Assembly, typeof (UIWidget).Assembly);
        }

        /// <summary>A fresh device (its own PlayerPrefs and storage) with nothing loaded.</summary>
        public void NewDevice ()
        {
            Runtime.Reset ();
            Runtime.DataFolder = Path.Combine (Path.GetTempPath (), "cardclub-device-" + Guid.NewGuid ().ToString ("N"));
        }

        /// <summary>The Login scene of a booted client, pointed at the server, once it has settled (as a user sees it).</summary>
        public LoginVC OpenLogin ()
        {
            User.ip = "127.0.0.1";
            User.port = Server.EsPort;
            GameInfo.isDisWhenFormGame = false;
            Runtime.LoadScene ("Login");
            for (int i = 0; i < 3; i++)
                Runtime.Frame (0.03f);
            return GameObject.Find ("Login").GetComponent<LoginVC> ();
        }

        /// <summary>At Login, types the account and password and presses the login button, as a user does.</summary>
        public LoginVC SubmitLogin (string account, string password)
        {
            LoginVC login = OpenLogin ();
            login.clickLoginBg ();
            login.tfTk.value = account;
            login.tfMk.value = password;
            login.clickDangNhap ();
            return login;
        }

        /// <summary>Logs in with an account as a user does, up to the lobby.</summary>
        public void LogIn (string account, string password)
        {
            SubmitLogin (account, password);
            Assert.True (Runtime.RunUntil (() => Application.loadedLevelName == "SelectZone", 10));
        }

        /// <summary>The text the message box shows, once it shows one.</summary>
        public string Message ()
        {
            Runtime.RunUntil (() => PelviRexMess.instance.gameObject.activeSelf, 10);
            return PelviRexMess.instance.lbText.text;
        }

        /// <summary>The text the message box shows after the user closes it and does this.</summary>
        public string MessageAfter (System.Action action)
        {
            PelviRexMess.instance.gameObject.SetActive (false);
            action ();
            return Message ();
        }

        /// <summary>Logged in, in the lobby, once it has settled.</summary>
        public SelectZoneVC Lobby (string account = "nam123")
        {
            LogIn (account, "abc123");
            Runtime.RunSeconds (0.2f);
            return GameObject.Find ("SelectZone").GetComponent<SelectZoneVC> ();
        }

        /// <summary>From the lobby, a game's button, up to its table list.</summary>
        public SelectRoomVC Tables (string game)
        {
            Lobby ();
            UnityPlayer.Commands.Click (GameObject.Find ("SelectZone/gridZonesGame/" + game + "/bt"));
            Assert.True (Runtime.RunUntil (() => Application.loadedLevelName == "SelectRoom", 10));
            Runtime.RunSeconds (0.2f);
            return GameObject.Find ("SelectRoom").GetComponent<SelectRoomVC> ();
        }

        /// <summary>From the lobby, a game's button and the 5,000 table, up to its scene.</summary>
        public void SitAtTable (string game, string scene)
        {
            Tables (game);
            UnityPlayer.Commands.Click (GameObject.Find ("SelectRoom/gridRoom/100005000/child0"));
            Assert.True (Runtime.RunUntil (() => Application.loadedLevelName == scene, 10));
            Runtime.RunSeconds (0.3f);
        }

        /// <summary>Whether the server gets a request with this text (from the request at that index on) within 10 s.</summary>
        public bool Sent (string text, int from = 0)
        {
            return Runtime.RunUntil (() => Server.Log.FindIndex (from, l => l.Contains (text)) >= 0, 10);
        }

        /// <summary>The number of cards (children) of a card row.</summary>
        public static int Cards (string path)
        {
            return GameObject.Find (path).transform.childCount;
        }

        /// <summary>Pushes a NodePlugin message from the server's console and lets it arrive.</summary>
        public void Push (string json)
        {
            Server.Command ("send NodePlugin " + json);
            Runtime.RunSeconds (0.3f);
        }

        public void Dispose ()
        {
            Runtime.Reset ();
            Server.Stop ();
        }
    }

    [CollectionDefinition ("client")]
    public class ClientCollection : ICollectionFixture<ClientFixture>
    {
    }
}
