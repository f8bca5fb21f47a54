/*
 * Tests the lucky wheel screen, both when opened from the lobby as its own scene and when opened
 * as a panel at a table. OpenFromTheLobby stores the scene's controller in the wheel field, so
 * each test that uses wheel calls it first. Messages are either answers to the controller's own
 * clicks or pushes from the server console to the LuckyCyclePlugin.
 */
using UnityEngine;
using UnityPlayer;
using Xunit;

namespace CardClub.Tests
{
    [Collection ("client")]
    public class LuckyWheelTests
    {
        readonly ClientFixture client;
        VongQuayGiaiDenVC wheel;

        public LuckyWheelTests (ClientFixture client)
        {
            this.client = client;
            client.NewDevice ();
        }

        void OpenFromTheLobby (string account = "nam123")
        {
            client.Lobby (account);
            Commands.Click (GameObject.Find ("SelectZone/gridZonesGame/VQGD/bt"));
            Assert.True (Runtime.RunUntil (() => Application.loadedLevelName == "VongQuayGiaiDen", 10));
            Runtime.RunSeconds (0.3f);
            wheel = GameObject.Find ("VongQuayGiaiDen").GetComponent<VongQuayGiaiDenVC> ();
        }

        [Fact]
        public void ABoughtTurnIsSpunForAPrize ()
        {
            OpenFromTheLobby ();
            // With no turns, a spin is refused. Buying one turn sets the turn label to 1.
            Assert.Equal ("Bạn đã dùng hết lượt quay.", client.MessageAfter (wheel.clickQuay));
            Assert.Equal ("Chúc mừng bạn có 1 lượt. Chúc may mắn!", client.MessageAfter (wheel.clickMua1));
            Assert.Equal ("1", wheel._btLuotQuay.transform.GetChild (0).GetComponent<UILabel> ().text);

            Assert.Equal ("Bạn nhận được 50K V", client.MessageAfter (wheel.clickQuay));
            // The balance after buying and winning is 1290000, and a cmd 704 request was sent.
            Assert.Equal ("1290000", User.money);
            Assert.Contains (client.Server.Log, l => l.Contains ("\"cmd\":704"));

            // A pushed 704 with a prize name fills the prize text. Only its start is compared.
            client.MessageAfter (() => client.Server.Command ("send LuckyCyclePlugin {\"cmd\": 704, \"turns\": \"0\", \"27\": 2, \"n\": \"Xe máy\", \"code\": 5}"));
            Assert.StartsWith ("Xin chúc mừng bạn đã quay thưởng trúng \nXe máy\n", wheel.contentVpdb.text);
        }

        [Fact]
        public void WheelErrorsShowTheirTexts ()
        {
            OpenFromTheLobby ();
            string[] texts = { "Bạn đã dùng hết lượt quay.", "Không đủ tiền để mua gói này.", "Yêu cầu update version mới được quay.",
                "Số tiền còn lại phải lớn hơn 10 lần mức cược." };
            // Each code is paired by index with the text at the same position in texts, and each
            // is pushed as cmd 4 with that code.
            int[] codes = { 77, 79, 83, 84 };
            for (int i = 0; i < codes.Length; i++)
                Assert.Equal (texts [i], client.MessageAfter (() => client.Server.Command ("send LuckyCyclePlugin {\"cmd\": 4, \"ec\": " + codes [i] + "}")));
        }

        [Fact]
        public void ASpinAnsweredWithANegativeCodeCanBeTriedAgain ()
        {
            OpenFromTheLobby ("xui");
            client.MessageAfter (wheel.clickMua1);
            wheel.clickQuay ();
            // A spin disables the spin button's collider at once. The button must come back within
            // 5 s, with the turn label at 0.
            Assert.False (wheel._btQuay.GetComponent<BoxCollider> ().enabled);

            Assert.True (Runtime.RunUntil (() => wheel._btQuay.GetComponent<BoxCollider> ().enabled, 5));
            Assert.Equal ("0", wheel._btLuotQuay.transform.GetChild (0).GetComponent<UILabel> ().text);
        }

        [Fact]
        public void AtATableTheWheelOpensAsAPanel ()
        {
            client.SitAtTable ("DemLa", "TlmnDemLa");
            TienLenVC table = GameObject.Find ("TlmnDemLa").GetComponent<TienLenVC> ();
            Assert.False (table.pf_VongQuayGiaiDen.activeSelf);
            // Only requests sent after clicking count, so the cmd 703 found must come from opening
            // the panel.
            int count = client.Server.Log.Count;

            table.clickVQGD ();

            Assert.True (Runtime.RunUntil (() => table.pf_VongQuayGiaiDen.activeSelf, 10));
            Assert.True (Runtime.RunUntil (() => client.Server.Log.FindIndex (count, l => l.Contains ("\"cmd\":703")) >= 0, 10));
        }
    }
}
