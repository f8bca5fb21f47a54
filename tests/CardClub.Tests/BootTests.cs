/*
 * Boots the client from its Loadding scene, which fetches the config that ClientFixture writes
 * under Www/1/android2.json and then opens Login. One test checks that the config's values end up
 * in the User fields. The other breaks the config file, expects the alert while Loadding stays
 * open, then restores the file and expects Login to open by a retry.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace CardClub.Tests
{
    [Collection ("client")]
    public class BootTests
    {
        readonly ClientFixture client;

        public BootTests (ClientFixture client)
        {
            this.client = client;
            client.NewDevice ();
        }

        [Fact]
        public void BootFetchesTheConfigAndLoadsLogin ()
        {
            Runtime.LoadScene ("Loadding");

            Assert.True (Runtime.RunUntil (() => Application.loadedLevelName == "Login", 20));
            Assert.Null (GameObject.Find ("Login/goThongBao"));
            // Each expected value matches what ClientFixture wrote into android2.json, including
            // the server's own EsPort.
            Assert.Equal ("127.0.0.1", User.ip);
            Assert.Equal (client.Server.EsPort, User.port);
            Assert.Equal ("0911222333", User.numberSupport);
            Assert.Equal ("help@cardgame.example", User.email);
            Assert.Equal ("http://push.example/push", User.ipPushNotification);
        }

        [Fact]
        public void FailedFetchShowsTheAlertAndTriesAgain ()
        {
            // The same file for both loop passes: removed on the first pass, replaced with "{}" on
            // the second.
            string config = Path.Combine (client.Www, "1", "android2.json");
            string saved = File.ReadAllText (config);
            // No config at all, then a config that is not what the client reads.
            foreach (string body in new [] { null, "{}" }) {
                if (body == null)
                    File.Delete (config);
                else
                    File.WriteAllText (config, body);
                // The finally restores the saved config even when an assertion fails, so the later
                // wait and later tests get a working config.
                try {
                    Runtime.LoadScene ("Loadding");
                    Runtime.RunSeconds (1);
                    // After one second the alert is open and the scene is still Loadding, so a bad
                    // config never reaches Login.
                    Assert.NotNull (GameObject.Find ("Main Camera/goAlert"));
                    Assert.Equal ("Loadding", Application.loadedLevelName);
                } finally {
                    File.WriteAllText (config, saved);
                }
                // The file has already been restored by now, so reaching Login shows that the
                // client fetches again by itself.
                Assert.True (Runtime.RunUntil (() => Application.loadedLevelName == "Login", 20));
            }
        }
    }
}
