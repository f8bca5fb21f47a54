using System;
using System.IO;
using System.Net;
using System.Net.Http;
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
            Server = new GameServer (0, 0, Www, Path.Combine (AppContext.BaseDirectory, "replies.json"));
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
