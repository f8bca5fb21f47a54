/*
 * Covers the in-table UI of the shared "client" fixture: inviting from an empty seat, accepting an
 * invitation, seat profiles, a Pocker seat request and chat. Most tests seat the user at a table
 * with SitAtTable, push server commands, and then check seat objects, popups or the server log.
 * Invitations travel as private messages. Going by these tests, in "invite|…" the second field is
 * the stake and the fourth is the room id.
 */
using UnityEngine;
using UnityPlayer;
using Xunit;

namespace CardClub.Tests
{
    [Collection ("client")]
    public class TableTests
    {
        readonly ClientFixture client;

        public TableTests (ClientFixture client)
        {
            this.client = client;
            client.NewDevice ();
        }

        [Fact]
        public void AnEmptySeatInvitesTheTickedPlayers ()
        {
            client.SitAtTable ("DemLa", "TlmnDemLa");
            // Clicking an empty seat opens the invite list, which cmd 511 then fills with two
            // players.
            Commands.Click (GameObject.Find ("TlmnDemLa/Ghe3"));
            client.Push ("{\"cmd\": 511, \"93\": [{\"5\": \"lan\", \"u\": \"lan\"}, {\"5\": \"hoa\", \"u\": \"hoa\"}]}");

            DanhSachMoiChoi invite = DanhSachMoiChoi.instance;
            Assert.Equal (2, invite.go_table.transform.childCount);
            // With no one ticked, SendInvite only shows the prompt.
            Assert.Equal ("Chọn người cần mời chơi.", client.MessageAfter (invite.SendInvite));
            // Ticking child 1 means the request names only the second listed player.
            Commands.Click (invite.go_table.transform.GetChild (1).gameObject);
            invite.SendInvite ();

            Assert.True (Runtime.RunUntil (() => client.Server.Log.Exists (l => l.Contains ("PrivateMessageRequest")
                && l.Contains ("[\"hoa\"]") && l.Contains ("invite|5000|30|12|nam123")), 10));
        }

        [Fact]
        public void AReceivedInvitationIsAccepted ()
        {
            SelectRoomVC room = client.Tables ("DemLa");

            client.Server.Command ("event PrivateMessageEvent {\"UserName\": \"lan\", \"Message\": \"invite|20000|30|13|lan\"}");
            UILabel invitation = room.go_moichoi.transform.GetChild (0).GetComponent<UILabel> ();
            // The wait also checks the label text, because the panel may become active before its
            // text is set.
            Assert.True (Runtime.RunUntil (() => room.go_moichoi.activeSelf && invitation.text.Contains ("bàn"), 10));
            Assert.Equal ("Bạn đã nhận được lời mời chơi bàn 20000 từ lan", invitation.text);
            // Accepting joins the room id taken from the invitation, 13 here.
            room.confirmInviteFromPlayer ();

            Assert.True (Runtime.RunUntil (() => Application.loadedLevelName == "TlmnDemLa", 10));
            Assert.Equal (13, GameInfo.roomID);
        }

        [Fact]
        public void SeatsShowThePlayersAndOpenTheirProfile ()
        {
            client.SitAtTable ("DemLa", "TlmnDemLa");
            client.Push ("{\"cmd\": 15, \"5\": \"lan\", \"u\": \"lan\", \"6\": \"95000\", \"9\": 1, \"11\": false}");
            playView seat = GameObject.Find ("TlmnDemLa/Ghe2").GetComponent<playView> ();
            Assert.Equal ("lan", seat.username.text);
            // Money is shown with thousands separators and a " V" suffix.
            Assert.Equal ("95,000 V", seat.money.text);
            // The owner marker appears only on the user's own seat, Ghe1. The pushed player has
            // "11": false.
            Assert.True (GameObject.Find ("TlmnDemLa/Ghe1/imgOwner") != null);
            Assert.Null (GameObject.Find ("TlmnDemLa/Ghe2/imgOwner"));

            Commands.Click (seat.gameObject);

            UserInfoVC profile = seat.popupUserInfo.GetComponent<UserInfoVC> ();
            Assert.True (seat.popupUserInfo.activeSelf);
            Assert.Equal ("lan", profile.lblName.text);
            Assert.Equal ("95,000 V", profile.lblMoney.text);

            // cmd 14 removes the player from the seat, so its username object is gone.
            client.Push ("{\"cmd\": 14, \"5\": \"lan\"}");
            Assert.Null (GameObject.Find ("TlmnDemLa/Ghe2/forView/username"));
        }

        [Fact]
        public void PockerEmptySeatSitsDown ()
        {
            client.Lobby ();
            // The plugin, zone and room are set directly and the scene is loaded, so the table
            // list is skipped.
            GameInfo.name_plugin_select = "LobbyPockerPlugin";
            GameInfo.zoneID = 30;
            GameInfo.roomID = 15;
            Runtime.LoadScene ("Pocker");
            Runtime.Frame (0.03f);

            Commands.Click (GameObject.Find ("Pocker/Ghe3"));

            // The request carries the zone and room set above, and clicking Ghe3 sends "sI":2.
            Assert.True (Runtime.RunUntil (() => client.Server.Log.Exists (l => l.Contains ("\"ZoneId\":30,\"RoomId\":15") && l.Contains ("\"28\":5,\"sI\":2")), 10));
        }

        [Fact]
        public void ChatReachesTheSendersSeat ()
        {
            client.SitAtTable ("DemLa", "TlmnDemLa");
            TienLenVC table = GameObject.Find ("TlmnDemLa").GetComponent<TienLenVC> ();
            table.clickChat ();
            TapPannelChat panel = table.goChat.GetComponent<TapPannelChat> ();
            panel.goText.GetComponent<UIInput> ().value = "xin chào";
            panel.sendChat ();

            // The user's own chat shows in the bubble of their seat, Ghe1.
            TapChat bubble = GameObject.Find ("TlmnDemLa/Ghe1").GetComponent<playView> ().goTapChat.GetComponent<TapChat> ();
            Assert.True (Runtime.RunUntil (() => bubble.gameObject.activeSelf && bubble.lblChat.text == "xin chào", 10));

            table.clickChat ();
            // Quick-chat buttons are named by their text. Clicking one sends that text and closes
            // the chat panel.
            Commands.Click (GameObject.Find ("TlmnDemLa/pf_panel_chat/Nhanh lên nào"));
            Assert.True (Runtime.RunUntil (() => bubble.lblChat.text == "Nhanh lên nào", 10));
            Assert.False (table.goChat.activeSelf);
        }
    }
}
