/*
 * Checks the table list scene through the shared "client" fixture. client.Tables opens the list
 * for a game and returns its SelectRoomVC. Rows are scene objects named by a number, with child
 * labels for the stake and the seat count. Tests click rows, push server list updates and
 * refusals, and check the grid, GameInfo and the server log.
 */
using System.Linq;
using UnityEngine;
using UnityPlayer;
using Xunit;

namespace CardClub.Tests
{
    [Collection ("client")]
    public class TableListTests
    {
        readonly ClientFixture client;

        public TableListTests (ClientFixture client)
        {
            this.client = client;
            client.NewDevice ();
        }

        [Fact]
        public void ATableClickSeatsTheUserInTheGame ()
        {
            client.Tables ("DemLa");
            // In a row, child1 shows the stake and child2 shows seated players over seats.
            Assert.Equal ("5,000 V", GameObject.Find ("SelectRoom/gridRoom/100005000/child1").GetComponent<UILabel> ().text);
            Assert.Equal ("0/4", GameObject.Find ("SelectRoom/gridRoom/100005000/child2").GetComponent<UILabel> ().text);

            Commands.Click (GameObject.Find ("SelectRoom/gridRoom/100005000/child0"));

            Assert.True (Runtime.RunUntil (() => Application.loadedLevelName == "TlmnDemLa", 10));
            // Single also fails if more than one player is listed.
            Assert.Equal ("nam123", GameInfo.arrPlayer.Single ().userName);
            Assert.Equal (12, GameInfo.roomID);
            // The join request sends cmd 105 with "3":12, the same room id that ends up in
            // GameInfo.roomID.
            Assert.Contains (client.Server.Log, l => l.Contains ("\"cmd\":105,\"3\":12"));
        }

        [Fact]
        public void LiveUpdatesRedrawTheGrid ()
        {
            SelectRoomVC room = client.Tables ("DemLa");
            // A declined invitation leaves the list updating.
            client.Server.Command ("event PrivateMessageEvent {\"UserName\": \"lan\", \"Message\": \"invite|20000|30|13|lan\"}");
            Assert.True (Runtime.RunUntil (() => room.go_moichoi.activeSelf, 10));
            // Declining the invitation closes it, and the updates below must still redraw the
            // grid.
            room.notReciewInvite ();
            client.Server.Command ("send NodePlugin {\"cmd\": 32, \"3\": 12}");
            // cmd 32 for room 12 removes that room's row.
            Assert.True (Runtime.RunUntil (() => GameObject.Find ("SelectRoom/gridRoom/100005000") == null, 10));
            client.Server.Command ("send NodePlugin {\"cmd\": 29, \"3\": 11, \"4\": 3}");
            Assert.True (Runtime.RunUntil (() => GameObject.Find ("SelectRoom/gridRoom/100000997/child2") != null, 10));
            // cmd 29 with "3":11 and "4":3 makes row 100000997 show 3 of 4 seats.
            Assert.Equal ("3/4", GameObject.Find ("SelectRoom/gridRoom/100000997/child2").GetComponent<UILabel> ().text);
        }

        [Fact]
        public void JoinRefusalsShowTheirText ()
        {
            client.Tables ("DemLa");
            // cmd 48 and error code 82 each show their own refusal text.
            Assert.Equal ("Bạn không đủ tiền để tham gia phòng.", client.MessageAfter (() => client.Server.Command ("send NodePlugin {\"cmd\": 48}")));
            Assert.Equal ("Bàn chơi đã đầy.", client.MessageAfter (() => client.Server.Command ("send NodePlugin {\"cmd\": 4, \"ec\": 82}")));
        }

        [Fact]
        public void LeavingGoesBackToTheLobby ()
        {
            client.Tables ("DemLa").outPhong ();
            Assert.True (Runtime.RunUntil (() => Application.loadedLevelName == "SelectZone", 10));
        }
    }
}
