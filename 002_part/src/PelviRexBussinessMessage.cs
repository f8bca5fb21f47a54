/*
 * Builds the client's outgoing ElectroServer 5 requests; every method is static, creates a fresh
 * message object, fills it and returns it, and nothing here sends it or keeps a reference to it.
 * Most game actions are PluginRequests whose Parameters EsObject carries an integer under "cmd"
 * and, for many table actions, a second integer under "28", with the action's data under further
 * short keys. Login-type requests put device and build details into a named user variable. The
 * only state touched lies outside the class: login and registration set GameInfo.isDangKy, the
 * lucky-cycle methods read GameInfo.gameName, zoneID and roomID, and several payloads copy
 * Constant.CP and Constant.BUNDLE_ID.
 */
using UnityEngine;
using System;
using Electrotank.Electroserver5.Api;


/// <summary>
/// Inherits MonoBehaviour but declares no fields or instance members, so callers use it only
/// through its static factory methods and no component instance is needed.
/// </summary>
public class PelviRexBussinessMessage : MonoBehaviour
{
    /// <summary>
    /// Uses the library's built-in PingRequest with no zone or room, unlike pingPong, which asks
    /// the room plugin instead.
    /// </summary>
    public static EsMessage pingElec()
    {
        PingRequest ping = new PingRequest();
        return ping;
    }
    /// <summary>
    /// The payload is cmd 30, sub-code 23 under "28" and the boolean isbao under "98". Zone and
    /// room must be the IDs of the room that hosts NodePlugin, or the plugin request has no target.
    /// </summary>
    public static EsMessage BaoHuySam(int ZONE_ID, int ROOM_ID, bool isbao)
    {
        Util.Log("SEND BaoHuySam :" + isbao);
        PluginRequest joinLobbyMessage;
        joinLobbyMessage = new PluginRequest();
        joinLobbyMessage.PluginName = "NodePlugin";
        joinLobbyMessage.ZoneId = ZONE_ID;
        joinLobbyMessage.RoomId = ROOM_ID;
        EsObject esObject = new EsObject();
        esObject.setInteger("cmd", 30);
        esObject.setInteger("28", 23);
        esObject.setBoolean("98", isbao);
        joinLobbyMessage.Parameters = esObject;
        return joinLobbyMessage;

    }
    /// <summary>
    /// This overload puts a single int under "27". The int[] overload below uses the same cmd 30
    /// and sub-code 19 but sends an array under "63" instead, so the key the server reads depends
    /// on which overload is called.
    /// </summary>
    public static EsMessage banCuaXocDia(int ZONE_ID, int ROOM_ID, int type)
    {
        Util.Log("SEND BÁN CUAQW");
        PluginRequest joinLobbyMessage;
        joinLobbyMessage = new PluginRequest();
        joinLobbyMessage.PluginName = "NodePlugin";
        joinLobbyMessage.ZoneId = ZONE_ID;
        joinLobbyMessage.RoomId = ROOM_ID;
        EsObject esObject = new EsObject();
        esObject.setInteger("cmd", 30);
        esObject.setInteger("28", 19);
        esObject.setInteger("27", type);
        joinLobbyMessage.Parameters = esObject;
        return joinLobbyMessage;

    }
    /// <summary>
    /// Sends only cmd 30 with sub-code 25, with no extra data; the server works out the player from
    /// the session.
    /// </summary>
    public static EsMessage muaCuaXocDia(int ZONE_ID, int ROOM_ID)
    {
        Util.Log("SEND muaCuaXocDia");
        PluginRequest joinLobbyMessage;
        joinLobbyMessage = new PluginRequest();
        joinLobbyMessage.PluginName = "NodePlugin";
        joinLobbyMessage.ZoneId = ZONE_ID;
        joinLobbyMessage.RoomId = ROOM_ID;
        EsObject esObject = new EsObject();
        esObject.setInteger("cmd", 30);
        esObject.setInteger("28", 25);
        joinLobbyMessage.Parameters = esObject;
        return joinLobbyMessage;

    }

    /// <summary>
    /// Uses cmd 100 at top level with no "28" sub-code; the chat kind goes under "27" and the text
    /// under "m". The log line labels ROOM_ID as ROOM NAME, though it is the numeric ID.
    /// </summary>
    public static EsMessage senChatXocDia(int ZONE_ID, int ROOM_ID,int type,string content)
    {
        Util.Log("SEND senChatSmile " + ZONE_ID + " ROOM NAME " + ROOM_ID + "  TYPE " + type + "  CONTENT " +content);
        PluginRequest joinLobbyMessage;
        joinLobbyMessage = new PluginRequest();
        joinLobbyMessage.PluginName = "NodePlugin";
        joinLobbyMessage.ZoneId = ZONE_ID;
        joinLobbyMessage.RoomId = ROOM_ID;
        EsObject esObject = new EsObject();
        esObject.setInteger("cmd", 100);
        esObject.setInteger("27", type);
        esObject.setString("m", content);
        joinLobbyMessage.Parameters = esObject;
        return joinLobbyMessage;

    }


    /// <summary>
    /// Uses the same cmd 30 and sub-code 23 as BaoHuySam; this payload differs only by carrying the
    /// seat index under "9" instead of a boolean under "98".
    /// </summary>
    public static EsMessage ngoiXuongXocDia(int ZONE_ID, int ROOM_ID, int index)
    {
        Util.Log("SEND ngoiXuongXocDia " + ZONE_ID + " ROOM NAME " + ROOM_ID + " VI TRI " + index);
        PluginRequest joinLobbyMessage;
        joinLobbyMessage = new PluginRequest();
        joinLobbyMessage.PluginName = "NodePlugin";
        joinLobbyMessage.ZoneId = ZONE_ID;
        joinLobbyMessage.RoomId = ROOM_ID;
        EsObject esObject = new EsObject();
        esObject.setInteger("cmd", 30);
        esObject.setInteger("28", 23);
        esObject.setInteger("9",index);
        joinLobbyMessage.Parameters = esObject;
        return joinLobbyMessage;


    }
    /// <summary>
    /// cmd 30 with sub-code 24 and no other data, addressed to the given zone and room.
    /// </summary>
    public static EsMessage dungLenXocDia(int ZONE_ID, int ROOM_ID)
    {
        Util.Log("SEND dungLenXocDia " + ZONE_ID + " ROOM NAME " + ROOM_ID);
        PluginRequest joinLobbyMessage;
        joinLobbyMessage = new PluginRequest();
        joinLobbyMessage.PluginName = "NodePlugin";
        joinLobbyMessage.ZoneId = ZONE_ID;
        joinLobbyMessage.RoomId = ROOM_ID;
        EsObject esObject = new EsObject();
        esObject.setInteger("cmd", 30);
        esObject.setInteger("28", 24);
        joinLobbyMessage.Parameters = esObject;
        return joinLobbyMessage;


    }


    /// <summary>
    /// Hashes the UTF-8 bytes of input and returns the digest as lowercase hex. MD5 always yields
    /// 16 bytes, and each byte becomes two characters, so the result is always 32 characters long.
    /// A null input makes Encoding.GetBytes throw.
    /// </summary>
    static string GetMd5Hash(string input)
    {
        // A new MD5 instance is created on every call and is not disposed here.
        System.Security.Cryptography.MD5 md5Hash = System.Security.Cryptography.MD5.Create();

        byte[] data = md5Hash.ComputeHash(System.Text.Encoding.UTF8.GetBytes(input));

        System.Text.StringBuilder sBuilder = new System.Text.StringBuilder();

        for (int i = 0; i < data.Length; i++)
        {
            // Format "x2" zero-pads and lowercases each byte, so 0x0A becomes "0a" rather than "a"
            // or "0A"; without the padding, digests would have varying lengths.
            sBuilder.Append(data[i].ToString("x2"));
        }

        return sBuilder.ToString();
    }
    /// <summary>
    /// Joins a room by numeric zone and room IDs through the library's JoinRoomRequest, not through
    /// a plugin.
    /// </summary>
    public static EsMessage joinZoneNew(int ZoneId, int RoomId)
    {
        JoinRoomRequest joinLobbyMessage = new JoinRoomRequest();
        joinLobbyMessage.ZoneId = ZoneId;
        joinLobbyMessage.RoomId = RoomId;
        return joinLobbyMessage;
    }



    /// <summary>
    /// Leaves the room identified by the numeric IDs. It is the same request that
    /// leaveRoomWithZoneID builds, apart from the log text.
    /// </summary>
    public static EsMessage leaveZoneNew(int ZoneId, int RoomId)
    {

        Debug.Log("leave zone Old " + ZoneId + "rooo" + RoomId);
        LeaveRoomRequest logoutMessage;
        logoutMessage = new LeaveRoomRequest();
        logoutMessage.ZoneId = ZoneId;
        logoutMessage.RoomId = RoomId;
        return logoutMessage;
    }

    /// <summary>
    /// Sends a flat payload to "CashOutPlugin" with no "cmd" key, with "1" fixed to 1. The cmd-500
    /// requests below instead go to "CashoutPlugin" and nest their fields under "data", so check
    /// which shape the target expects before changing either one.
    /// </summary>
    public static EsMessage cashOut(string email,string numberphone,int cardtype,int cardmoney)
    {
        PluginRequest mess = new PluginRequest();
        mess.PluginName = "CashOutPlugin";
        EsObject esObjectData = new EsObject();
        esObjectData.setInteger("1", 1);
        esObjectData.setString("2", email);
        esObjectData.setString("3", numberphone);
        esObjectData.setInteger("4", cardtype);
        esObjectData.setInteger("5", cardmoney);
        mess.Parameters= esObjectData;
        return mess;
    }
    /// <summary>
    /// Same cmd 500 and nested "data" layout as doiTheWithEmail, with "1" fixed to 3 and "2" sent
    /// as an empty string. The bank fields go under "5" to "8", so the keys 1 to 4 stay aligned
    /// between the two methods.
    /// </summary>
    public static EsMessage chuyenKhoan(string ownerAcc,string numberBankAcc,string nameOrCodeBank,string agency, string numberphone, int itemID)
    {
        PluginRequest mess = new PluginRequest();
        mess.PluginName = "CashoutPlugin";
        EsObject esObjectParam = new EsObject();
        esObjectParam.setInteger("cmd", 500);
       
        EsObject esObjectData = new EsObject();
        esObjectData.setInteger("1", 3);
        esObjectData.setString("2", string.Empty);
        esObjectData.setString("3", numberphone);
        esObjectData.setInteger("4", itemID);
        esObjectData.setString("5", numberBankAcc);
        esObjectData.setString("6", ownerAcc);
        esObjectData.setString("7", nameOrCodeBank);
        esObjectData.setString("8", agency);
        // The inner object is attached under "data" after it is filled; the server reads the
        // fields from this nested object, not from the top level.
        esObjectParam.setEsObject("data", esObjectData);
        mess.Parameters = esObjectParam;
        return mess;
    }

    /// <summary>
    /// Keeps the room-level link alive through the plugin: cmd 30 with sub-code 1 for the given
    /// zone and room.
    /// </summary>
    public static EsMessage pingPong(int ZONE_ID, int ROOM_ID)
    {
        PluginRequest pingPongMessage = new PluginRequest();
        pingPongMessage.PluginName = "NodePlugin";
        pingPongMessage.ZoneId = ZONE_ID;
        pingPongMessage.RoomId = ROOM_ID;
        EsObject esObject = new EsObject();
        esObject.setInteger("cmd", 30);
        esObject.setInteger("28", 1);

        pingPongMessage.Parameters = esObject;
        return pingPongMessage;
    }




    /// <summary>
    /// Sends cmd 501 to CashoutPlugin with no zone or room, so it goes to a server-level plugin
    /// rather than a room plugin.
    /// </summary>
    public static EsMessage getListNhanThuong()
    {
        Util.Log("SEND NHAN THUONG ");
        PluginRequest joinLobbyMessage = new PluginRequest();
        joinLobbyMessage.PluginName = "CashoutPlugin";

        EsObject esObject = new EsObject();
        esObject.setInteger("cmd", 501);

        joinLobbyMessage.Parameters = esObject;
        return joinLobbyMessage;
    }
    /// <summary>
    /// cmd 7 with no "28" sub-code, sent to NodePlugin in the given room.
    /// </summary>
    public static EsMessage getListGameXocDia(int ZONE_ID, int ROOM_ID)
    {
        Util.Log("SEND getListGameXocDia " + ZONE_ID + " ROOM NAME " + ROOM_ID);
        PluginRequest joinLobbyMessage;
        joinLobbyMessage = new PluginRequest();
        joinLobbyMessage.PluginName = "NodePlugin";
        joinLobbyMessage.ZoneId = ZONE_ID;
        joinLobbyMessage.RoomId = ROOM_ID;
        EsObject esObject = new EsObject();
        esObject.setInteger("cmd", 7);
        joinLobbyMessage.Parameters = esObject;
        return joinLobbyMessage;

    }

    /// <summary>
    /// cmd 1 with the chosen child ID under "3". joinChild and joinGameByChild use the same "3" key
    /// but cmd 12 and cmd 105.
    /// </summary>
    public static EsMessage joinGameXocDia(int ZONE_ID, int ROOM_ID, int CHILD_ID)
    {
        Util.Log("SEND joinGameXocDia " + ZONE_ID + " ROOM NAME " + ROOM_ID);
        PluginRequest joinLobbyMessage;
        joinLobbyMessage = new PluginRequest();
        joinLobbyMessage.PluginName = "NodePlugin";
        joinLobbyMessage.ZoneId = ZONE_ID;
        joinLobbyMessage.RoomId = ROOM_ID;

        EsObject esObject = new EsObject();
        esObject.setInteger("cmd", 1);
        esObject.setInteger("3", CHILD_ID);
        joinLobbyMessage.Parameters = esObject;
        return joinLobbyMessage;
    }

    /// <summary>
    /// cmd 3 with no other data; unlike joinGameXocDia, no child ID is sent.
    /// </summary>
    public static EsMessage playNowGameXocDia(int ZONE_ID, int ROOM_ID)
    {
        Util.Log("SEND playNowGameXocDia " + ZONE_ID + " ROOM NAME " + ROOM_ID);
        PluginRequest joinLobbyMessage;
        joinLobbyMessage = new PluginRequest();
        joinLobbyMessage.PluginName = "NodePlugin";
        joinLobbyMessage.ZoneId = ZONE_ID;
        joinLobbyMessage.RoomId = ROOM_ID;
        EsObject esObject = new EsObject();
        esObject.setInteger("cmd", 3);
        joinLobbyMessage.Parameters = esObject;
        return joinLobbyMessage;
    }

    /// <summary>
    /// cmd 30 with sub-code 18 and no data.
    /// </summary>
    public static EsMessage huyCuocXocDia(int ZONE_ID, int ROOM_ID)
    {
        Util.Log("SEND HỦY CƯỢC");
        PluginRequest joinLobbyMessage;
        joinLobbyMessage = new PluginRequest();
        joinLobbyMessage.PluginName = "NodePlugin";
        joinLobbyMessage.ZoneId = ZONE_ID;
        joinLobbyMessage.RoomId = ROOM_ID;
        EsObject esObject = new EsObject();
        esObject.setInteger("cmd", 30);
        esObject.setInteger("28", 18);
        joinLobbyMessage.Parameters = esObject;

        return joinLobbyMessage;
    }
    /// <summary>
    /// cmd 30 with sub-code 20; huyCaiXocDia sends the neighbouring sub-code 21.
    /// </summary>
    public static EsMessage xinCaiXocDia(int ZONE_ID, int ROOM_ID)
    {
        Util.Log("SEND XinCaiXocDia");
        PluginRequest joinLobbyMessage;
        joinLobbyMessage = new PluginRequest();
        joinLobbyMessage.PluginName = "NodePlugin";
        joinLobbyMessage.ZoneId = ZONE_ID;
        joinLobbyMessage.RoomId = ROOM_ID;
        EsObject esObject = new EsObject();
        esObject.setInteger("cmd", 30);
        esObject.setInteger("28", 20);
        joinLobbyMessage.Parameters = esObject;

        return joinLobbyMessage;
    }
    /// <summary>
    /// cmd 30 with sub-code 21 and no data.
    /// </summary>
    public static EsMessage huyCaiXocDia(int ZONE_ID, int ROOM_ID)
    {
        Util.Log("SEND HUYCaiXocDia");
        PluginRequest joinLobbyMessage;
        joinLobbyMessage = new PluginRequest();
        joinLobbyMessage.PluginName = "NodePlugin";
        joinLobbyMessage.ZoneId = ZONE_ID;
        joinLobbyMessage.RoomId = ROOM_ID;
        EsObject esObject = new EsObject();
        esObject.setInteger("cmd", 30);
        esObject.setInteger("28", 21);
        joinLobbyMessage.Parameters = esObject;

        return joinLobbyMessage;
    }
    /// <summary>
    /// The array overload of banCuaXocDia. The int[] reference goes under "63" as passed, so a null
    /// array is not checked here.
    /// </summary>
    public static EsMessage banCuaXocDia(int ZONE_ID, int ROOM_ID, int[] transfer)
    {
        Util.Log("SEND BÁN CUAQW");
        PluginRequest joinLobbyMessage;
        joinLobbyMessage = new PluginRequest();
        joinLobbyMessage.PluginName = "NodePlugin";
        joinLobbyMessage.ZoneId = ZONE_ID;
        joinLobbyMessage.RoomId = ROOM_ID;
        EsObject esObject = new EsObject();
        esObject.setInteger("cmd", 30);
        esObject.setInteger("28", 19);
        esObject.setIntegerArray("63", transfer);
        joinLobbyMessage.Parameters = esObject;

        return joinLobbyMessage;
    }
    /// <summary>
    /// cmd 30 with sub-code 16; the bet amounts go as an integer array under "b", in whatever order
    /// and length the caller builds them.
    /// </summary>
    public static EsMessage datCuocXocDia(int ZONE_ID, int ROOM_ID, int[] betting)
    {
        Util.Log("SEND datCuocXocDia" + ZONE_ID + " ROOM NAME " + ROOM_ID);
        PluginRequest joinLobbyMessage;
        joinLobbyMessage = new PluginRequest();
        joinLobbyMessage.PluginName = "NodePlugin";
        joinLobbyMessage.ZoneId = ZONE_ID;
        joinLobbyMessage.RoomId = ROOM_ID;

        EsObject esObject = new EsObject();
        esObject.setInteger("cmd", 30);
        esObject.setInteger("28", 16);
        esObject.setIntegerArray("b", betting);
        joinLobbyMessage.Parameters = esObject;
        return joinLobbyMessage;


    }

    /// <summary>
    /// cmd 30 with sub-code 22 and no data.
    /// </summary>
    public static EsMessage getUserXocDia(int ZONE_ID, int ROOM_ID)
    {
        Util.Log("SEND getUserXocDia" + ZONE_ID + " ROOM NAME " + ROOM_ID);
        PluginRequest joinLobbyMessage;
        joinLobbyMessage = new PluginRequest();
        joinLobbyMessage.PluginName = "NodePlugin";
        joinLobbyMessage.ZoneId = ZONE_ID;
        joinLobbyMessage.RoomId = ROOM_ID;
        EsObject esObject = new EsObject();
        esObject.setInteger("cmd", 30);
        esObject.setInteger("28", 22);

        joinLobbyMessage.Parameters = esObject;
        return joinLobbyMessage;
    }

    /// <summary>
    /// Goes to NewsPlugin with cmd 505 and the requested kind under "27", with no zone or room.
    /// </summary>
    public static EsMessage getNewS(int type)
    {
        Util.Log("SEND TIN TƯC " + type);
        PluginRequest joinLobbyMessage = new PluginRequest();
        joinLobbyMessage.PluginName = "NewsPlugin";

        EsObject esObject = new EsObject();
        esObject.setInteger("cmd", 505);
        esObject.setInteger("27", type);
        joinLobbyMessage.Parameters = esObject;
        return joinLobbyMessage;
    }
    /// <summary>
    /// Sets GameInfo.isDangKy to false before building the request; regedit sets it to true. That
    /// flag is the only record in this class of which flow last produced a LoginRequest.
    /// </summary>
    public static EsMessage login(string userName, string pass, string emei,string device,string version,int typeOS)
    {
        GameInfo.isDangKy = false;
        Util.Log("SEND LOGIN " + userName + " VERSION  " + version + " BUNDLE " + Constant.BUNDLE_ID + "  CP " + Constant.CP);
        LoginRequest loginMessage = new LoginRequest();
        loginMessage.UserName = userName;
        // Only the MD5 hex of the password is placed in the request; the plain text is never
        // assigned to the message.
        loginMessage.Password = GetMd5Hash(pass);
       
        // Device and build details travel as one EsObject: "79" CP, "90" bundle ID, "78" device,
        // "77" IMEI string, "89" version and "91" OS type. loginQuick and loginFacebook repeat the
        // same keys.
        EsObject esObject = new EsObject();
        esObject.setInteger("79", Constant.CP);
        esObject.setString("90", Constant.BUNDLE_ID);
        esObject.setString("78", device);
        esObject.setString("77", emei);
        esObject.setString("89", version);
        esObject.setInteger("91", typeOS) ;

        System.Collections.Generic.Dictionary<string, EsObject> userVariables = new System.Collections.Generic.Dictionary<string, EsObject>();
        // The user-variable name "zoneInfo" is what tells this payload apart from the "quickPlay",
        // "facebook" and "register" variants built by the other login methods.
        userVariables.Add("zoneInfo", esObject);

        loginMessage.UserVariables = userVariables;

        return loginMessage;
    }

    /// <summary>
    /// Uses the fixed user name and password "default" and leaves identification to the device
    /// fields under the "quickPlay" user variable. Like login, it resets GameInfo.isDangKy to
    /// false.
    /// </summary>
    public static EsMessage loginQuick(string emei, string device, string version, int typeOS)
    {
        Debug.Log("version" + version);
       
        GameInfo.isDangKy = false;
        LoginRequest loginMessage = new LoginRequest();
        loginMessage.UserName = "default";
        loginMessage.Password = "default";
        EsObject esObject = new EsObject();
        esObject.setInteger("79", Constant.CP);
        esObject.setString("90", Constant.BUNDLE_ID);
        esObject.setString("78", device);
        esObject.setString("77", emei);
        esObject.setString("89", version);
        esObject.setInteger("91", typeOS);

        System.Collections.Generic.Dictionary<string, EsObject> userVariables = new System.Collections.Generic.Dictionary<string, EsObject>();
        userVariables.Add("quickPlay", esObject);

        loginMessage.UserVariables = userVariables;

        return loginMessage;
    }





    /// <summary>
    /// Creates a room by name in the named zone with one plugin entry, where pluginName is used for
    /// both the handle and the plugin name and the extension is fixed to "CalteLin". joinChannel is
    /// the same request with the plugin fixed.
    /// </summary>
    public static EsMessage joinChanngLobby1(string nameLobby, string nameZone, string pluginName)
    {//Tạo chanel         

        CreateRoomRequest createRoomMessage = new CreateRoomRequest();

        createRoomMessage.RoomName = nameLobby;

        createRoomMessage.ZoneName = nameZone;

        System.Collections.Generic.List<PluginListEntry> plugins = new System.Collections.Generic.List<PluginListEntry>();

        PluginListEntry plugine = new PluginListEntry();

        plugine.ExtensionName = "CalteLin";

        plugine.PluginHandle = pluginName;

        plugine.PluginName = pluginName;

        plugins.Add(plugine);

        createRoomMessage.Plugins = plugins;
        return createRoomMessage;
    }

    /// <summary>
    /// Same CreateRoomRequest as joinChanngLobby1, with both the handle and the plugin name fixed
    /// to "LobbyPluginGold".
    /// </summary>
    public static EsMessage joinChannel(string nameChannel, string nameZone)
    {//Tạo chanel   

        Util.Log("SEND JOINCHANNEL ");

        CreateRoomRequest createRoomMessage = new CreateRoomRequest();

        createRoomMessage.RoomName = nameChannel;

        createRoomMessage.ZoneName = nameZone;

        System.Collections.Generic.List<PluginListEntry> plugins = new System.Collections.Generic.List<PluginListEntry>();

        PluginListEntry plugine = new PluginListEntry();

        plugine.ExtensionName = "CalteLin";

        plugine.PluginHandle = "LobbyPluginGold";

        plugine.PluginName = "LobbyPluginGold";

        plugins.Add(plugine);

        createRoomMessage.Plugins = plugins;
        return createRoomMessage;
    }

    /// <summary>
    /// The zoneName and roomName arguments appear only in the log; the request always targets the
    /// room "World" in zone "ROOT".
    /// </summary>
    public static EsMessage joinWorldRoom(string zoneName, string roomName)
    {
        Util.Log("SEND JOINWORLD ROOM " + zoneName + " ROOM NAME " + roomName);
        JoinRoomRequest joinLobbyMessage = new JoinRoomRequest();
        joinLobbyMessage.ZoneName = "ROOT";
        joinLobbyMessage.RoomName = "World";
        return joinLobbyMessage;
    }

    /// <summary>
    /// Sends cmd 34 to BuddyManagerPlugin with buddyName fixed to "demo_buddy"; the method takes no
    /// arguments.
    /// </summary>
    public static EsMessage getlistFriends()
    {
        Util.Log("SEND LIST FRIENS");
        PluginRequest mess = new PluginRequest();
        mess.PluginName = "BuddyManagerPlugin";
        EsObject esObjectParam = new EsObject();
        esObjectParam.setInteger("cmd", 34);
        esObjectParam.setString("buddyName", "demo_buddy");
        mess.Parameters = esObjectParam;
        return mess;
    }

    /// <summary>
    /// Unlike joinWorldRoom, this version passes the given zone and room names straight into the
    /// JoinRoomRequest.
    /// </summary>
    public static EsMessage joinZone(string zoneName, string roomName)
    {
        Util.Log("SEND joinZone " + zoneName + " ROOM NAME " + roomName);
        JoinRoomRequest joinLobbyMessage = new JoinRoomRequest();
        joinLobbyMessage.ZoneName = zoneName;
        joinLobbyMessage.RoomName = roomName;
        return joinLobbyMessage;
    }

    /// <summary>
    /// cmd 12 with the child ID under "3", sent to NodePlugin in the given room.
    /// </summary>
    public static EsMessage joinChild(int ZONE_ID, int ROOM_ID, int CHILD_ID)
    {
        Util.Log("SEND JOIN CHILD " + ZONE_ID + " ROOM NAME " + ROOM_ID + " CHILD ID " + CHILD_ID);
        PluginRequest joinLobbyMessage;
        joinLobbyMessage = new PluginRequest();
        joinLobbyMessage.PluginName = "NodePlugin";
        joinLobbyMessage.ZoneId = ZONE_ID;
        joinLobbyMessage.RoomId = ROOM_ID;

        EsObject esObject = new EsObject();
        esObject.setInteger("cmd", 12);
        esObject.setInteger("3", CHILD_ID);
        joinLobbyMessage.Parameters = esObject;
        return joinLobbyMessage;
    }
    /// <summary>
    /// cmd 105 with the child ID under "3"; AcceptInvite logs the same label but sends cmd 95.
    /// </summary>
    public static EsMessage joinGameByChild(int ZONE_ID, int ROOM_ID, int CHILD_ID)
    {
        Util.Log("SEND joinGameByChild " + ZONE_ID + " ROOM NAME " + ROOM_ID + " CHILD ID " + CHILD_ID);
        PluginRequest joinLobbyMessage;
        joinLobbyMessage = new PluginRequest();
        joinLobbyMessage.PluginName = "NodePlugin";
        joinLobbyMessage.ZoneId = ZONE_ID;
        joinLobbyMessage.RoomId = ROOM_ID;

        EsObject esObject = new EsObject();
        esObject.setInteger("cmd", 105);
        esObject.setInteger("3", CHILD_ID);
        joinLobbyMessage.Parameters = esObject;
        return joinLobbyMessage;
    }

    /// <summary>
    /// Uses a string "command" key set to "joinOrCreate" in place of the integer "cmd" used by the
    /// other NodePlugin requests, and adds an empty "config" object.
    /// </summary>
    public static EsMessage joinOrCreateGame(int ZONE_ID, int ROOM_ID)
    {
        Util.Log("SEND joinOrCreateGame" + ZONE_ID + " ROOM NAME " + ROOM_ID);
        PluginRequest joinLobbyMessage;
        joinLobbyMessage = new PluginRequest();
        joinLobbyMessage.PluginName = "NodePlugin";
        joinLobbyMessage.ZoneId = ZONE_ID;
        joinLobbyMessage.RoomId = ROOM_ID;


        EsObject esObject = new EsObject();
        esObject.setString("command", "joinOrCreate");
        EsObject acs = new EsObject();
        esObject.setEsObject("config", acs);


        joinLobbyMessage.Parameters = esObject;
        return joinLobbyMessage;
        
    }
    /// <summary>
    /// cmd 507 to UpdateUserInfoPlugin with no zone or room.
    /// </summary>
    public static EsMessage getUserInfo()
    {
        Util.Log("SEND USER INFO ");
        PluginRequest joinLobbyMessage = new PluginRequest();
        joinLobbyMessage.PluginName = "UpdateUserInfoPlugin";

        EsObject esObject = new EsObject();
        esObject.setInteger("cmd", 507);
        joinLobbyMessage.Parameters = esObject;
        return joinLobbyMessage;
    }
    /// <summary>
    /// Only "4" mail, "5" phone and "6" address carry values; "1", "3" and "7" are sent as empty
    /// strings and "2" as 0. Keep all seven keys if the layout changes, since the nested object
    /// always has this fixed shape.
    /// </summary>
    public static EsMessage changeUserInfo(string phone, string mail, string address)
    {
        Util.Log("[SEND ] CHANGE INFO " + phone + "  -- MAI " + mail);
        PluginRequest joinLobbyMessage;
        joinLobbyMessage = new PluginRequest();
        joinLobbyMessage.PluginName = "UpdateUserInfoPlugin";

        EsObject esObject = new EsObject();
        esObject.setInteger("cmd", 508);
        EsObject data = new EsObject();
        data.setString("1", string.Empty);
        data.setInteger("2", 0);
        data.setString("3", string.Empty);
        data.setString("4", mail);
        data.setString("5", phone);
        data.setString("6", address);
        data.setString("7", string.Empty);
        esObject.setEsObject("data", data);
        joinLobbyMessage.Parameters = esObject;
        return joinLobbyMessage;
    }
    /// <summary>
    /// Both the old and the new password are hashed separately with GetMd5Hash, so they arrive in
    /// the same 32-character hex form as the login password.
    /// </summary>
    public static EsMessage changePass(string passOld, string passNew)
    {
        Util.Log("[SEND ] DOI PASS ");
        PluginRequest joinLobbyMessage;
        joinLobbyMessage = new PluginRequest();
        joinLobbyMessage.PluginName = "UpdateUserInfoPlugin";

        EsObject esObject = new EsObject();
        esObject.setInteger("cmd", 509);
        esObject.setString("1", GetMd5Hash(passOld));
        esObject.setString("2", GetMd5Hash(passNew));
        joinLobbyMessage.Parameters = esObject;
        return joinLobbyMessage;
    }






    /// <summary>
    /// GiftCodePlugin receives only the "giftCode" string, with no "cmd" key and no zone or room.
    /// </summary>
    public static EsMessage getGiftCode(string GIFT_CODE)
    {
        Util.Log("[SEND ] getGiftCode ");
        PluginRequest joinLobbyMessage;
        joinLobbyMessage = new PluginRequest();
        joinLobbyMessage.PluginName = "GiftCodePlugin";

        EsObject esObject = new EsObject();
        esObject.setString("giftCode", GIFT_CODE);
        joinLobbyMessage.Parameters = esObject;
        return joinLobbyMessage;

    }


    /// <summary>
    /// Logs in with the fixed "default" credentials and adds the token under "76" to the usual
    /// device keys inside the "facebook" user variable. It resets GameInfo.isDangKy to false, as
    /// login does.
    /// </summary>
    public static EsMessage loginFacebook(string token,string device,string imei,string version,int typeOS)
    {
        GameInfo.isDangKy= false;
        Util.Log("SEND LOGIN Facebook");
        LoginRequest loginMessage = new LoginRequest();
        loginMessage.UserName = "default";
        loginMessage.Password = "default";
        EsObject esObject = new EsObject();
        esObject.setInteger("79", Constant.CP);
        esObject.setString("90", Constant.BUNDLE_ID);
        esObject.setString("78", device);
        esObject.setString("77", imei);
        esObject.setString("76", token);
        esObject.setString("89", version);
        esObject.setInteger("91", typeOS);
        System.Collections.Generic.Dictionary<string, EsObject> userVariables = new System.Collections.Generic.Dictionary<string, EsObject>();
        userVariables.Add("facebook", esObject);
        loginMessage.UserVariables = userVariables;
        return loginMessage;
    }

    /// <summary>
    /// cmd 120 with "30" set to false. quitGameXocdia builds an identical payload and differs only
    /// in its log text.
    /// </summary>
    public static EsMessage quitGame(int ZONE_ID, int ROOM_ID)
    {
        Util.Log("SEND quitGame" + ZONE_ID + " ROOM NAME " + ROOM_ID);
        PluginRequest joinLobbyMessage = new PluginRequest();
        joinLobbyMessage.PluginName = "NodePlugin";
        joinLobbyMessage.ZoneId = ZONE_ID;
        joinLobbyMessage.RoomId = ROOM_ID;


        EsObject esObject = new EsObject();
        esObject.setInteger("cmd", 120);
        esObject.setBoolean("30", false);

        joinLobbyMessage.Parameters = esObject;
        return joinLobbyMessage;
    }


    /// <summary>
    /// Same request as quitGame: cmd 120 and "30" false, sent to NodePlugin in the given room.
    /// </summary>
    public static EsMessage quitGameXocdia(int ZONE_ID, int ROOM_ID)
    {
        Util.Log("SEND quitGame XOC DIA" + ZONE_ID + " ROOM NAME " + ROOM_ID);
        PluginRequest joinLobbyMessage = new PluginRequest();
        joinLobbyMessage.PluginName = "NodePlugin";
        joinLobbyMessage.ZoneId = ZONE_ID;
        joinLobbyMessage.RoomId = ROOM_ID;


        EsObject esObject = new EsObject();
        esObject.setInteger("cmd", 120);
        esObject.setBoolean("30", false);

        joinLobbyMessage.Parameters = esObject;
        return joinLobbyMessage;
    }

    /// <summary>
    /// Uses cmd 41 rather than the cmd 120 of quitGame, while keeping the same "30" false flag.
    /// </summary>
    public static EsMessage quitRoom(int ZONE_ID, int ROOM_ID)
    {
        Util.Log("SEND quitRoom" + ZONE_ID + " ROOM NAME " + ROOM_ID);
        PluginRequest joinLobbyMessage = new PluginRequest();
        joinLobbyMessage.PluginName = "NodePlugin";
        joinLobbyMessage.ZoneId = ZONE_ID;
        joinLobbyMessage.RoomId = ROOM_ID;


        EsObject esObject = new EsObject();
        esObject.setInteger("cmd", 41);
        esObject.setBoolean("30", false);

        joinLobbyMessage.Parameters = esObject;
        return joinLobbyMessage;
    }

    /// <summary>
    /// cmd 30 with sub-code 202. The 200 to 203 group (guiBaiXep, guiXepLai, sanSangBinh,
    /// guiBaoLang) is kept apart from the low sub-codes the other tables use.
    /// </summary>
    public static EsMessage sanSangBinh(int ZONE_ID, int ROOM_ID)
    {
        PluginRequest joinLobbyMessage;
        joinLobbyMessage = new PluginRequest();
        joinLobbyMessage.PluginName = "NodePlugin";
        joinLobbyMessage.ZoneId = ZONE_ID;
        joinLobbyMessage.RoomId = ROOM_ID;

        EsObject esObject = new EsObject();
        esObject.setInteger("cmd",30);
        esObject.setInteger("28",202);
        joinLobbyMessage.Parameters = esObject;
        return joinLobbyMessage;
    }

    /// <summary>
    /// Sub-code 200 with the arranged cards as an integer array under "20"; guiBaoLang sends the
    /// same key with sub-code 203.
    /// </summary>
    public static EsMessage guiBaiXep(int ZONE_ID, int ROOM_ID,int []arrCard)
    {
        PluginRequest joinLobbyMessage;
        joinLobbyMessage = new PluginRequest();
        joinLobbyMessage.PluginName = "NodePlugin";
        joinLobbyMessage.ZoneId = ZONE_ID;
        joinLobbyMessage.RoomId = ROOM_ID;

        EsObject esObject = new EsObject();
        esObject.setInteger("cmd", 30);
        esObject.setInteger("28", 200);
        esObject.setIntegerArray("20", arrCard);
        joinLobbyMessage.Parameters = esObject;
        return joinLobbyMessage;
    }

    /// <summary>
    /// Same card array under "20" as guiBaiXep, but with sub-code 203.
    /// </summary>
    public static EsMessage guiBaoLang(int ZONE_ID, int ROOM_ID, int[] arrCard)
    {
        PluginRequest joinLobbyMessage;
        joinLobbyMessage = new PluginRequest();
        joinLobbyMessage.PluginName = "NodePlugin";
        joinLobbyMessage.ZoneId = ZONE_ID;
        joinLobbyMessage.RoomId = ROOM_ID;

        EsObject esObject = new EsObject();
        esObject.setInteger("cmd", 30);
        esObject.setInteger("28", 203);
        esObject.setIntegerArray("20", arrCard);
        joinLobbyMessage.Parameters = esObject;
        return joinLobbyMessage;
    }

    /// <summary>
    /// Sub-code 201 with no card data.
    /// </summary>
    public static EsMessage guiXepLai(int ZONE_ID, int ROOM_ID)
    {
        PluginRequest joinLobbyMessage;
        joinLobbyMessage = new PluginRequest();
        joinLobbyMessage.PluginName = "NodePlugin";
        joinLobbyMessage.ZoneId = ZONE_ID;
        joinLobbyMessage.RoomId = ROOM_ID;

        EsObject esObject = new EsObject();
        esObject.setInteger("cmd", 30);
        esObject.setInteger("28", 201);
        joinLobbyMessage.Parameters = esObject;
        return joinLobbyMessage;
    }

    /// <summary>
    /// Sub-code 7 with the amount under "v" as a decimal string. Convert.ToInt64 rounds the float
    /// to the nearest whole number, with halves going to the even neighbour, so 1234.6 sends "1235"
    /// and 2.5 sends "2"; NaN or values beyond the range of long throw OverflowException.
    /// </summary>
    public static EsMessage muaVaoBanPoker(int ZONE_ID, int ROOM_ID, float money)
    {
        Util.Log("SEND MUA VAO BAN POKER: money " + money);
        PluginRequest joinLobbyMessage;
        joinLobbyMessage = new PluginRequest();
        joinLobbyMessage.PluginName = "NodePlugin";
        joinLobbyMessage.ZoneId = ZONE_ID;
        joinLobbyMessage.RoomId = ROOM_ID;
        EsObject esObject = new EsObject();
        esObject.setInteger("cmd", 30);
        esObject.setInteger("28", 7);
        esObject.setString("v", Convert.ToInt64(money).ToString());
        joinLobbyMessage.Parameters = esObject;
        return joinLobbyMessage;
    }


    /// <summary>
    /// The caller's action is sent directly as the "28" sub-code, so any value reaches the server
    /// unchecked.
    /// </summary>
    public static EsMessage playPoker(int ZONE_ID, int ROOM_ID, int action, float money)
    {
        Util.Log("SEND POKER:" + action + " money " + money);
        PluginRequest joinLobbyMessage;
        joinLobbyMessage = new PluginRequest();
        joinLobbyMessage.PluginName = "NodePlugin";
        joinLobbyMessage.ZoneId = ZONE_ID;
        joinLobbyMessage.RoomId = ROOM_ID;
        EsObject esObject = new EsObject();
        esObject.setInteger("cmd", 30);
        esObject.setInteger("28", action);
        // Only action 9 carries an amount. For every other action, money is ignored and "v" is
        // left out, using the same rounding to long as muaVaoBanPoker.
        if (action == 9)
        {
            esObject.setString("v", Convert.ToInt64(money).ToString());
        }

        joinLobbyMessage.Parameters = esObject;
        return joinLobbyMessage;
    }
    /// <summary>
    /// Sub-code 5 with the seat under "sI". anBai also sends sub-code 5, but without "sI".
    /// </summary>
    public static EsMessage sitDown(int ZONE_ID, int ROOM_ID, int slotIndex)
    {
        PluginRequest joinLobbyMessage;
        joinLobbyMessage = new PluginRequest();
        joinLobbyMessage.PluginName = "NodePlugin";
        joinLobbyMessage.ZoneId = ZONE_ID;
        joinLobbyMessage.RoomId = ROOM_ID;

        EsObject esObject = new EsObject();
        esObject.setInteger("cmd", 30);
        esObject.setInteger("28", 5);
        esObject.setInteger("sI", slotIndex);
        joinLobbyMessage.Parameters = esObject;
        return joinLobbyMessage;
    }
    /// <summary>
    /// Sub-code 6 with no data, the same payload that boLuot builds.
    /// </summary>
    public static EsMessage standUp(int ZONE_ID, int ROOM_ID)
    {
        PluginRequest joinLobbyMessage;
        joinLobbyMessage = new PluginRequest();
        joinLobbyMessage.PluginName = "NodePlugin";
        joinLobbyMessage.ZoneId = ZONE_ID;
        joinLobbyMessage.RoomId = ROOM_ID;
        EsObject esObject = new EsObject();
        esObject.setInteger("cmd", 30);
        esObject.setInteger("28", 6);
        joinLobbyMessage.Parameters = esObject;
        return joinLobbyMessage;
    }
    /// <summary>
    /// Sub-code 2 with no data, addressed to the given zone and room.
    /// </summary>
    public static EsMessage startGame(int ZONE_ID, int ROOM_ID)
    {
        Util.Log("SEND startGame" + ZONE_ID + " ROOM NAME " + ROOM_ID);
        PluginRequest joinLobbyMessage;
        joinLobbyMessage = new PluginRequest();
        joinLobbyMessage.PluginName = "NodePlugin";
        joinLobbyMessage.ZoneId = ZONE_ID;
        joinLobbyMessage.RoomId = ROOM_ID;

        EsObject esObject = new EsObject();
        esObject.setInteger("cmd", 30);
        esObject.setInteger("28", 2);
        joinLobbyMessage.Parameters = esObject;
        return joinLobbyMessage;
    }

    /// <summary>
    /// Sets GameInfo.isDangKy to true and sends registration as a LoginRequest. The MD5 of pass is
    /// computed twice, for Password and for "repass", so both hold the same hex string.
    /// </summary>
    public static EsMessage regedit(string userName, string pass, string avatar, string infoCurrentDevice, string emei, string phone)
    {
        GameInfo.isDangKy = true;
        LoginRequest loginMessage = new LoginRequest();
        loginMessage.UserName = userName;
        loginMessage.Password = GetMd5Hash(pass);
        
        // Unlike login, this payload has no "90", "89" or "91" keys, and it adds "repass", the
        // avatar under "a" and the phone under "35" inside the "register" user variable.
        EsObject esObject = new EsObject();
        esObject.setString("repass", GetMd5Hash(pass));
        esObject.setInteger("79", Constant.CP);
        esObject.setString("77",emei);
        esObject.setString("a", avatar);
        esObject.setString("78", infoCurrentDevice);
        esObject.setString("35", phone);
        System.Collections.Generic.Dictionary<string, EsObject> userVariables = new System.Collections.Generic.Dictionary<string, EsObject>();
        userVariables.Add("register", esObject);
        loginMessage.UserVariables = userVariables;
        return loginMessage;
    }

    /// <summary>
    /// Sends "1"=1, the lobby name under "9" and the plugin name under "11" to LobbyPlugin.
    /// JoinGame builds the same layout but takes the plugin from its argument and logs the request.
    /// </summary>
    public static EsMessage joinLobbyWithRoomID1(int roomID, int zoneID, string nameLobby, string namePluginUpdate)
    {
        PluginRequest mess = new PluginRequest();
        mess.RoomId = roomID;
        mess.ZoneId = zoneID;
        mess.PluginName = "LobbyPlugin";
        EsObject esObjectParam = new EsObject();
        esObjectParam.setInteger("1", 1);
        esObjectParam.setString("9", nameLobby);
        esObjectParam.setString("11", namePluginUpdate);
        mess.Parameters = esObjectParam;

        return mess;
    }

    /// <summary>
    /// Every value is fixed. money 5000 is written as the string "5000" to "2", "3" and "4", "6"
    /// false marks no password, and "8" is "Lobby1". CreateOnly is true, and no GameType or zone is
    /// set, unlike createRoomWith.
    /// </summary>
    public static EsMessage createRoom1()
    {
        int money = 5000;

        EsObject esObject = new EsObject();
        esObject.setString("1", "Room3tru");
        esObject.setString("2", money.ToString());
        esObject.setString("3", money.ToString());
        esObject.setString("4", money.ToString());
        esObject.setInteger("5", 0);
        esObject.setBoolean("6", false);
        esObject.setString("8", "Lobby1");

        QuickJoinGameRequest quickJoinGameMessage = new QuickJoinGameRequest();
        quickJoinGameMessage.GameDetails = esObject;
        quickJoinGameMessage.CreateOnly = true;

        return quickJoinGameMessage;
    }


    /// <summary>
    /// Joins an existing game by its numeric ID. The password is passed as given, not hashed.
    /// </summary>
    public static EsMessage joinRoom1(int gameID, string pass)
    {
        JoinGameRequest mess = new JoinGameRequest();
        mess.GameId = gameID;

        mess.Password = pass;
        return mess;
    }
    /// <summary>
    /// Sends only "1"=1 to whichever plugin the caller names, in the given room.
    /// </summary>
    public static EsMessage startGameWithZoomID(int roomID, int zoneID, string namePlugin)
    {
        PluginRequest mess = new PluginRequest();
        mess.RoomId = roomID;
        mess.ZoneId = zoneID;
        mess.PluginName = namePlugin;
        EsObject esObjectParam = new EsObject();
        esObjectParam.setInteger("1", 1);
        mess.Parameters = esObjectParam;
        return mess;
    }
    /// <summary>
    /// Argument order here is (zoneId, roomId); the request matches leaveZoneNew.
    /// </summary>
    public static EsMessage leaveRoomWithZoneID(int zoneId, int roomId)
    {
        Util.Log("SEND OUT ");
        LeaveRoomRequest mess = new LeaveRoomRequest();
        mess.RoomId = roomId;
        mess.ZoneId = zoneId;
        return mess;
    }
    /// <summary>
    /// A bare LogOutRequest with no fields set.
    /// </summary>
    public static EsMessage logout()
    {
        LogOutRequest request = new LogOutRequest();
         
        return request;
    }

    /// <summary>
    /// Argument order is (arrCard, zoneID, roomID). Sub-code 4 with the cards as an array under
    /// "45"; danhBaiPhom uses the same sub-code but sends one card under "19".
    /// </summary>
    public static EsMessage danhBai(int[] arrCard, int zoneID, int roomID)
    {  
        Util.Log("Send danhBai "+zoneID+ "   RoomId  " + roomID);
        PluginRequest mess = new PluginRequest();
        mess.PluginName = "NodePlugin";
        mess.ZoneId = zoneID;
        mess.RoomId = roomID;
        
        EsObject esObject = new EsObject();
        esObject.setInteger("cmd", 30);
        esObject.setInteger("28",4);
        esObject.setIntegerArray("45",arrCard);
        mess.Parameters = esObject;
       
        return mess;
    }

    /// <summary>
    /// Sends "1"=105 to DemLaPlugin. The three-argument overload below sends the same payload to
    /// whatever plugin name it is given.
    /// </summary>
    public static EsMessage quytWithZoneID(int zoneID, int roomID)
    {
        PluginRequest mess = new PluginRequest();
        mess.RoomId = roomID;
        mess.ZoneId = zoneID;
        mess.PluginName = "DemLaPlugin";
        EsObject esObjectParam = new EsObject();
        esObjectParam.setInteger("1", 105);
        mess.Parameters = esObjectParam;

      
        return mess;
    }
    /// <summary>
    /// Takes (roomID, zoneID), the reverse of danhBai, so swapped arguments compile silently. Sends
    /// sub-code 6, the same as standUp.
    /// </summary>
    public static EsMessage boLuot(int roomID, int zoneID)
    {  
        PluginRequest mess = new PluginRequest();
        mess.PluginName = "NodePlugin";
        mess.ZoneId = zoneID;
        mess.RoomId = roomID;

        EsObject esObject = new EsObject();
        esObject.setInteger("cmd", 30);
        esObject.setInteger("28",6);
        mess.Parameters = esObject;
        return mess;
    }

    /// <summary>
    /// Sends "1"=34 with the player name under "51" to DemLaPlugin; kickBacayWithRoomID sends the
    /// same keys to O3CPlugin.
    /// </summary>
    public static EsMessage kickPlayer(string namePlayer, int roomID, int zoneID)
    {
        PluginRequest mess = new PluginRequest();
        mess.RoomId = roomID;
        mess.ZoneId = zoneID;
        mess.PluginName = "DemLaPlugin";
        EsObject esObjectParam = new EsObject();
        esObjectParam.setInteger("1", 34);
        esObjectParam.setString("51", namePlayer);
        mess.Parameters = esObjectParam;


        return mess;
    }


    /// <summary>
    /// Always goes to LuckyCyclePlugin with cmd 706. The log evaluates GameInfo.gameName.Equals, so
    /// a null gameName throws here even though routing does not depend on it.
    /// </summary>
    public static EsMessage getItemLuckyCycle()
    {
        Util.Log("SEND REQUEST GET ITEM LUCKY CYCLE " + GameInfo.gameName.Equals("Vòng Quay Giải Đen"));
        PluginRequest mess = new PluginRequest();
        mess.PluginName = "LuckyCyclePlugin";
        EsObject esObjectParam = new EsObject();
        esObjectParam.setInteger("cmd", 706);
        mess.Parameters = esObjectParam;


        return mess;
    }
    /// <summary>
    /// Sends cmd 705 with the name under "n" to one of two places, chosen by GameInfo.gameName. For
    /// any other game name, it goes to NodePlugin in the current GameInfo.zoneID and roomID; when
    /// the name matches, it goes to the server-level LuckyCyclePlugin with no zone or room.
    /// </summary>
    public static EsMessage buyTurnLuckyCycle(string name)
    {
        PluginRequest mess = new PluginRequest();
        if (!GameInfo.gameName.Equals("Vòng Quay Giải Đen"))
        {
            mess.PluginName = "NodePlugin";
            mess.ZoneId = GameInfo.zoneID;
            mess.RoomId = GameInfo.roomID;
        }else
        {
            mess.PluginName = "LuckyCyclePlugin";
        }
      
        EsObject esObjectParam = new EsObject();
        esObjectParam.setInteger("cmd", 705);
        esObjectParam.setString("n", name);
        mess.Parameters = esObjectParam;


        return mess;
    }
    /// <summary>
    /// Always goes to LuckyCyclePlugin with cmd 703, whatever the game name. The log line reads
    /// GameInfo.gameName and needs it to be non-null.
    /// </summary>
    public static EsMessage getCountTurnLuckyCycle()
    {
        Util.Log("SEND getCountTurnLuckyCycle " + GameInfo.gameName.Equals("Vòng Quay Giải Đen"));
        PluginRequest mess = new PluginRequest();
        mess.PluginName = "LuckyCyclePlugin";
        EsObject esObjectParam = new EsObject();
        esObjectParam.setInteger("cmd", 703);
        mess.Parameters = esObjectParam;


        return mess;
    }

    /// <summary>
    /// Uses the same routing as buyTurnLuckyCycle, reading GameInfo.gameName, zoneID and roomID at
    /// call time, and sends cmd 704 with no other data.
    /// </summary>
    public static EsMessage QuayLuckyCycle()
    {
        Util.Log("SEND QuayLuckyCycle " + GameInfo.gameName.Equals("Vòng Quay Giải Đen"));
        PluginRequest mess = new PluginRequest();
        if (!GameInfo.gameName.Equals("Vòng Quay Giải Đen"))
        {
            mess.PluginName = "NodePlugin";
            mess.ZoneId = GameInfo.zoneID;
            mess.RoomId = GameInfo.roomID;
        }
        else
        {
            mess.PluginName = "LuckyCyclePlugin";
        }


        EsObject esObjectParam = new EsObject();
        esObjectParam.setInteger("cmd", 704);
        mess.Parameters = esObjectParam;


        return mess;
    }

    /// <summary>
    /// Sends the text as a library PublicMessageRequest to the room, not through a plugin.
    /// </summary>
    public static EsMessage chatInRoomWithRoomId(int roomId, int zoneId, string message)
    {
        PublicMessageRequest mess = new PublicMessageRequest();
        mess.RoomId = roomId;
        mess.ZoneId = zoneId;
        mess.Message = message;

        return mess;
    }

    /// <summary>
    /// Puts roomName into PluginName, so the caller must pass the plugin's name; the payload is the
    /// same "1"=105 as the two-argument overload.
    /// </summary>
    public static EsMessage quytWithZoneID(int zoneID, int roomID, string roomName)
    {
        PluginRequest mess = new PluginRequest();
        mess.RoomId = roomID;
        mess.ZoneId = zoneID;
        mess.PluginName = roomName;
        EsObject esObjectParam = new EsObject();
        esObjectParam.setInteger("1", 105);
        mess.Parameters = esObjectParam;
        return mess;
    }

    /// <summary>
    /// The roomName argument is not used; the plugin is always O3CPlugin with "1"=105.
    /// </summary>
    public static EsMessage quytBaCayWithZoneID(int zoneID, int roomID, string roomName)
    {
        PluginRequest mess = new PluginRequest();
        mess.RoomId = roomID;
        mess.ZoneId = zoneID;
        mess.PluginName = "O3CPlugin"; 
        EsObject esObjectParam = new EsObject();
        esObjectParam.setInteger("1", 105);
        mess.Parameters = esObjectParam;
        return mess;
    }
    /// <summary>
    /// Takes (roomID, zoneID), with "1"=40 and the amount as a caller-formatted string under "25";
    /// nothing converts or checks it here.
    /// </summary>
    public static EsMessage betBacay(int roomID, int zoneID, string money)
    {
        PluginRequest mess = new PluginRequest();
        mess.RoomId = roomID;
        mess.ZoneId = zoneID;
        mess.PluginName = "O3CPlugin";
        EsObject esObjectParam = new EsObject();
        esObjectParam.setInteger("1", 40);
        esObjectParam.setString("25", money);
        mess.Parameters = esObjectParam;
        return mess;
    }


    /// <summary>
    /// Code 45 with the player under "51" and the amount under "25", both as given.
    /// </summary>
    public static EsMessage keCua(int roomID, int zoneID, string money, string player)
    {
        PluginRequest mess = new PluginRequest();
        mess.RoomId = roomID;
        mess.ZoneId = zoneID;
        mess.PluginName = "O3CPlugin";    
        EsObject esObjectParam = new EsObject();
        esObjectParam.setInteger("1", 45);
        esObjectParam.setString("51", player);
        esObjectParam.setString("25", money);
        mess.Parameters = esObjectParam;

        
        return mess;
    }

    /// <summary>
    /// Code 46 puts the player under "75" instead of "51", an int under "65" and the amount under
    /// "25".
    /// </summary>
    public static EsMessage diDem(int roomID, int zoneID, string money,string player,int request)
    {
        PluginRequest mess = new PluginRequest();
        mess.RoomId = roomID;
        mess.ZoneId = zoneID;
        mess.PluginName = "O3CPlugin";  
        EsObject esObjectParam = new EsObject();
        esObjectParam.setInteger("1", 46);
        esObjectParam.setString("75", player);
        esObjectParam.setInteger("65", request);
        esObjectParam.setString("25", money);
        mess.Parameters = esObjectParam;
        
        return mess;
    }

    /// <summary>
    /// Code 49 with the amount under "44", not the "25" used by the other O3CPlugin bets.
    /// </summary>
    public static EsMessage thitGa(int roomID, int zoneID, string money)
    {
        PluginRequest mess = new PluginRequest();
        mess.RoomId = roomID;
        mess.ZoneId = zoneID;
        mess.PluginName = "O3CPlugin";  
        EsObject esObjectParam = new EsObject();
        esObjectParam.setInteger("1", 49);
        esObjectParam.setString("44",money);
        mess.Parameters = esObjectParam;
        
        return mess;
    }


    /// <summary>
    /// Code 43 with no other data.
    /// </summary>
    public static EsMessage latBai(int roomID, int zoneID)
    {
        PluginRequest mess = new PluginRequest();
        mess.RoomId = roomID;
        mess.ZoneId = zoneID;
        mess.PluginName = "O3CPlugin";
        EsObject esObjectParam = new EsObject();
        esObjectParam.setInteger("1", 43);
        mess.Parameters = esObjectParam;

        
        return mess;
    }

    /// <summary>
    /// Code 30 under key "1", with the new bet as a string under "bet".
    /// </summary>
    public static EsMessage changeBetting(int roomID, int zoneID, string moneyNew)
    {
        PluginRequest mess = new PluginRequest();
        mess.RoomId = roomID;
        mess.ZoneId = zoneID;
        mess.PluginName = "O3CPlugin";
        EsObject esObjectParam = new EsObject();
        esObjectParam.setInteger("1", 30);
        esObjectParam.setString("bet",moneyNew);
        mess.Parameters = esObjectParam;

        
        return mess;
    }

    /// <summary>
    /// Has no "1" key. Instead it sets "28" to the string "104" and the answer as a boolean under
    /// "104", so the value under "28" is a string here, not an integer.
    /// </summary>
    public static EsMessage agreeOrNotChangBetting(int roomID, int zoneID, bool cofirm)
    {
        PluginRequest mess = new PluginRequest();
        mess.RoomId = roomID;
        mess.ZoneId = zoneID;
        mess.PluginName = "O3CPlugin";
        EsObject esObjectParam = new EsObject();
        esObjectParam.setString("28", "104");
        esObjectParam.setBoolean("104", cofirm);
        mess.Parameters = esObjectParam;

        
        return mess;
    }

    /// <summary>
    /// Also uses "28" as a string key, with the value "getListUserInLobby", and the lobby under
    /// "lobbyName". The DemLa, Phom and Lieng invites use "1" and the key spelled "loobyName".
    /// </summary>
    public static EsMessage moiChoiBaCay(int roomID, int zoneID, string looby)
    {
        PluginRequest mess = new PluginRequest();
        mess.RoomId = roomID;
        mess.ZoneId = zoneID;
        mess.PluginName = "O3CPlugin";   
        EsObject esObjectParam = new EsObject();
        esObjectParam.setString("28", "getListUserInLobby"); 
        esObjectParam.setString("lobbyName",looby);
        mess.Parameters = esObjectParam;

        return mess;
    }

    /// <summary>
    /// Sends one card as an int under "19" with sub-code 4, where danhBai sends an array under
    /// "45".
    /// </summary>
    public static EsMessage danhBaiPhom(int card, int zoneID, int roomID)
    {
        Util.Log("Send Danh Bai Phom "+ card);
        PluginRequest mess = new PluginRequest();
        mess.PluginName = "NodePlugin";
        mess.ZoneId = zoneID;
        mess.RoomId = roomID;
        EsObject esObject = new EsObject();
        esObject.setInteger("cmd", 30);
        esObject.setInteger("28", 4);
        esObject.setInteger("19", card);
        mess.Parameters = esObject;        
        return mess;
    }

    /// <summary>
    /// Sub-code 3 with no data; parameters are (roomID, zoneID).
    /// </summary>
    public static EsMessage bocBai(int roomID, int zoneID)
    {
        Util.Log("Send boc Bai Phom ");
        PluginRequest mess = new PluginRequest();
        mess.PluginName = "NodePlugin";
        mess.ZoneId = zoneID;
        mess.RoomId = roomID; 
        EsObject esObject = new EsObject();
        esObject.setInteger("cmd", 30);
        esObject.setInteger("28", 3);
        mess.Parameters = esObject;
        return mess;
    }

    /// <summary>
    /// Sub-code 5 with no data, the same sub-code that sitDown sends with a seat index.
    /// </summary>
    public static EsMessage anBai(int roomID, int zoneID)
    {
        Util.Log("Send An Bai Phom ");
        PluginRequest mess = new PluginRequest();
        mess.PluginName = "NodePlugin";
        mess.ZoneId = zoneID;
        mess.RoomId = roomID; 
        EsObject esObject = new EsObject();
        esObject.setInteger("cmd", 30);
        esObject.setInteger("28", 5);
        mess.Parameters = esObject;

        
        return mess;
    }

    /// <summary>
    /// Logs every card before sending, so arrPhom must not be null; a null array throws at the
    /// Length read, before the request is built.
    /// </summary>
    public static EsMessage haBai(int roomID, int zoneID, int[] arrPhom)
    {  
        Util.Log("SEND HA BAI "+arrPhom.Length);
        for(int i = 0; i<arrPhom.Length; i++){
            Util.Log("QUAN BAI HA THU "+i+" LA "+arrPhom[i]);
        }
        PluginRequest mess = new PluginRequest();
        mess.PluginName = "NodePlugin";
        mess.ZoneId = zoneID;
        mess.RoomId = roomID; 
        EsObject esObject = new EsObject();
        esObject.setInteger("cmd", 30);
        esObject.setInteger("28", 7);
        // The cards go as one flat integer array under "52". Any grouping of them has to be
        // implied by their order in the array.
        esObject.setIntegerArray("52", arrPhom);
        mess.Parameters= esObject;

        
        return mess;   
    }

    /// <summary>
    /// Sub-code 8 with no data.
    /// </summary>
    public static EsMessage uDi(int roomID, int zoneID)
    {
        PluginRequest mess = new PluginRequest();
        mess.PluginName = "NodePlugin";
        mess.ZoneId = zoneID;
        mess.RoomId = roomID; 
        EsObject esObject = new EsObject();
        esObject.setInteger("cmd", 30);
        esObject.setInteger("28", 8);
        mess.Parameters = esObject;

        
        return mess;   
    }

    /// <summary>
    /// Sub-code 9 with the cards under "45", the same key danhBai uses.
    /// </summary>
    public static EsMessage guiBai(int roomID, int zoneID, int[] arrCard)
    {
        PluginRequest mess = new PluginRequest();
        mess.RoomId = roomID;
        mess.ZoneId = zoneID;
        mess.PluginName = "NodePlugin";
        EsObject esObjectParam = new EsObject();
        esObjectParam.setInteger("cmd", 30);
        esObjectParam.setInteger("28", 9);
        esObjectParam.setIntegerArray("45", arrCard);
        mess.Parameters = esObjectParam;
     
        
        return mess;
    }
  
    /// <summary>
    /// Sends "1"=32 to DemLaPlugin with the lobby under the key "loobyName".
    /// </summary>
    public static EsMessage moiChoiTienLenWithRoomID(int roomID, int zoneID, string looby)
    {
        PluginRequest mess = new PluginRequest();
        mess.RoomId = roomID;
        mess.ZoneId = zoneID;
        mess.PluginName = "DemLaPlugin";
        EsObject esObjectParam = new EsObject();
        esObjectParam.setInteger("1", 32);
        esObjectParam.setString("loobyName", looby);
        mess.Parameters = esObjectParam;

        return mess;
    }

    /// <summary>
    /// Sends "1"=28 to PhomPlugin with the same "loobyName" key.
    /// </summary>
    public static EsMessage moiChoiPhomWithRoomID(int roomID, int zoneID, string looby)
    {
        PluginRequest mess = new PluginRequest();
        mess.RoomId = roomID;
        mess.ZoneId = zoneID;
        mess.PluginName = "PhomPlugin";
        EsObject esObjectParam = new EsObject();
        esObjectParam.setInteger("1", 28);
        esObjectParam.setString("loobyName",looby);
        mess.Parameters = esObjectParam;

        return mess;
    }

    /// <summary>
    /// Sends "1"=5 to LiengPlugin with the amount as a string under "5".
    /// </summary>
    public static EsMessage toWithRoomID(int roomID, int zoneID, string money)
    {
        PluginRequest mess = new PluginRequest();
        mess.RoomId = roomID;
        mess.ZoneId = zoneID;
        mess.PluginName = "LiengPlugin";
        EsObject esObjectParam = new EsObject();
        esObjectParam.setInteger("1", 5);
        esObjectParam.setString("5", money);
        mess.Parameters = esObjectParam;

        return mess;
    }

    /// <summary>
    /// Sends "1"=4 to LiengPlugin with no other data.
    /// </summary>
    public static EsMessage upBoWithRoomID(int roomID,int zoneID)
    {
        PluginRequest mess = new PluginRequest();
        mess.RoomId = roomID;
        mess.ZoneId = zoneID;
        mess.PluginName = "LiengPlugin";
        EsObject esObjectParam = new EsObject();
        esObjectParam.setInteger("1", 4);
        mess.Parameters = esObjectParam;

        return mess;
    }

    /// <summary>
    /// Sends "1"=23 with "loobyName", the same shape as the other invite requests.
    /// </summary>
    public static EsMessage moiChoiLiengWithRoomID(int roomID, int zoneID, string looby)
    {
        PluginRequest mess = new PluginRequest();
        mess.RoomId = roomID;
        mess.ZoneId = zoneID;
        mess.PluginName = "LiengPlugin";
        EsObject esObjectParam = new EsObject();
        esObjectParam.setInteger("1", 23);
        esObjectParam.setString("loobyName", looby);
        mess.Parameters = esObjectParam;

        return mess;
    }

    /// <summary>
    /// LiengPlugin uses "1"=27 with the player under "57". The Phom kick also uses 27 but puts the
    /// name under "9".
    /// </summary>
    public static EsMessage kickLiengWithRoomID(int roomID, int zoneID,string playerName)
    {
        PluginRequest mess = new PluginRequest();
        mess.RoomId = roomID;
        mess.ZoneId = zoneID;
        mess.PluginName = "LiengPlugin";
        EsObject esObjectParam = new EsObject();
        esObjectParam.setInteger("1", 27);
        esObjectParam.setString("57", playerName);
        mess.Parameters = esObjectParam;
       
        return mess;
    }

    /// <summary>
    /// Same keys as kickPlayer ("1"=34, "51"), sent to O3CPlugin instead of DemLaPlugin.
    /// </summary>
    public static EsMessage kickBacayWithRoomID(int roomID, int zoneID,string playerName)
    {
        PluginRequest mess = new PluginRequest();
        mess.RoomId = roomID;
        mess.ZoneId = zoneID;
        mess.PluginName = "O3CPlugin";
        EsObject esObjectParam = new EsObject();
        esObjectParam.setInteger("1", 34);
        esObjectParam.setString("51", playerName);
        mess.Parameters = esObjectParam;
       
        return mess;
    }
    /// <summary>
    /// "1"=27 with the player name under "9", sent to PhomPlugin.
    /// </summary>
    public static EsMessage kickPhomWithRoomID(int roomID, int zoneID,string playerName)
    {
        PluginRequest mess = new PluginRequest();
        mess.RoomId = roomID;
        mess.ZoneId = zoneID;
        mess.PluginName = "PhomPlugin";
        EsObject esObjectParam = new EsObject();
        esObjectParam.setInteger("1", 27);
        esObjectParam.setString("9", playerName);
        mess.Parameters = esObjectParam;
        return mess;
    }

    /// <summary>
    /// Sends "27"=1 to IAPPlugin with the receipt string under "receiptData", with no zone or room.
    /// </summary>
    public static EsMessage muaApple(string receiptData)
    {
        PluginRequest mess = new PluginRequest();
        mess.PluginName = "IAPPlugin";
        EsObject esObjectParam = new EsObject();
        esObjectParam.setInteger("27", 1);
        esObjectParam.setString("receiptData", receiptData);
        mess.Parameters = esObjectParam;
        return mess;
    }

    /// <summary>
    /// Sends "27"=2; the first argument goes under "signature" even though it is named receiptData,
    /// and the second goes under "data".
    /// </summary>
    public static EsMessage muaAndroi(string receiptData,string data)
    {
        PluginRequest mess = new PluginRequest();
        mess.PluginName = "IAPPlugin";
        EsObject esObjectParam = new EsObject();
        esObjectParam.setInteger("27", 2);
        esObjectParam.setString("signature", receiptData);
        esObjectParam.setString("data", data);
        mess.Parameters = esObjectParam;
        return mess;
    }

    /// <summary>
    /// GBVCharging gets the serial, code and provider as strings under "1" to "3", and Constant.CP
    /// under "4". Only the serial and provider are logged.
    /// </summary>
    public static EsMessage napTienWithSerial(string serial, string mathe, string provider)
    {
        Util.Log("SEND NAP THE " + serial + "  PROVIDER " + provider  + "  CP " + Constant.CP );
        PluginRequest providerMessage = new PluginRequest();
        providerMessage.PluginName = "GBVCharging";

        EsObject esObject = new EsObject();
        esObject.setString("1", serial);
        esObject.setString("2", mathe);
        esObject.setString("3", provider);
        esObject.setInteger("4", Constant.CP);
        providerMessage.Parameters = esObject;
        return providerMessage;
    }

    /// <summary>
    /// The caller's type goes under "1" inside "data"; chuyenKhoan sends the same layout with the
    /// type fixed to 3 and extra bank fields.
    /// </summary>
    public static EsMessage doiTheWithEmail(int type, string email, string phone, int itemId)
    {
        Util.Log("SEND DOI THE " + phone);
        PluginRequest mess = new PluginRequest();
        mess.PluginName = "CashoutPlugin";
        EsObject esObjectParam = new EsObject();
        esObjectParam.setInteger("cmd", 500);
        EsObject esObjectData = new EsObject();
        esObjectData.setInteger("1",type);
        esObjectData.setString("2", email);
        esObjectData.setString("3", phone);
        esObjectData.setInteger("4", itemId);

        esObjectParam.setEsObject("data", esObjectData);

        mess.Parameters = esObjectParam;
        return mess;
    }

    /// <summary>
    /// cmd 502 with "27"=1. getListItem and getListItemChuyenKhoan send the same cmd with 2 and 3.
    /// </summary>
    public static EsMessage getListCard()
    {
        Util.Log("SEND LIST CARD ");
        PluginRequest joinLobbyMessage = new PluginRequest();
        joinLobbyMessage.PluginName = "CashoutPlugin";
      
        EsObject esObject = new EsObject();
        esObject.setInteger("cmd", 502);
        esObject.setInteger("27", 1);
       
        joinLobbyMessage.Parameters = esObject;
        return joinLobbyMessage;
    }
    /// <summary>
    /// cmd 502 with "27"=2 to CashoutPlugin.
    /// </summary>
    public static EsMessage getListItem()
    {
        Util.Log("SEND LIST ITEM ");
        PluginRequest joinLobbyMessage = new PluginRequest();
        joinLobbyMessage.PluginName = "CashoutPlugin";
        
        EsObject esObject = new EsObject();
        esObject.setInteger("cmd", 502);
        esObject.setInteger("27",2);
     
        joinLobbyMessage.Parameters = esObject;
        return joinLobbyMessage;
    }

    /// <summary>
    /// cmd 502 with "27"=3. Its log text is the same as getListItem's, so only the payload tells
    /// the two apart.
    /// </summary>
    public static EsMessage getListItemChuyenKhoan()
    {
        Util.Log("SEND LIST ITEM ");
        PluginRequest joinLobbyMessage = new PluginRequest();
        joinLobbyMessage.PluginName = "CashoutPlugin";

        EsObject esObject = new EsObject();
        esObject.setInteger("cmd", 502);
        esObject.setInteger("27", 3);

        joinLobbyMessage.Parameters = esObject;
        return joinLobbyMessage;
    }
    /// <summary>
    /// Creates a game without joining one that already exists (CreateOnly). For betBase 100, "2"
    /// and "3" become "100" and "4" becomes "100000", and betBase times 1000 can overflow long with
    /// no check.
    /// </summary>
    public static EsMessage createRoomWith(string namePlugin,string nameZone,string typeLobby,long betBase,string pass)
    {
        EsObject esObject = new EsObject();
        esObject.setString("1", typeLobby);
        esObject.setString("2", betBase.ToString());
        esObject.setString("3", betBase.ToString());
        esObject.setString("4", (betBase * 1000).ToString());
        esObject.setInteger("5", 0);
        // "6" is true only for a non-empty password; pass must not be null, or Equals throws
        // before the request is built.
        if (pass.Equals(string.Empty))
        {
            esObject.setBoolean("6", false);
        }
        else
        {
            esObject.setBoolean("6", true);
        }
        
        // The lobby type is written twice, under "1" and under "8".
        esObject.setString("8", typeLobby);

        QuickJoinGameRequest quickJoinGameMessage = new QuickJoinGameRequest();
        quickJoinGameMessage.GameType = namePlugin;
        quickJoinGameMessage.ZoneName = nameZone;
        quickJoinGameMessage.Password = pass;
        quickJoinGameMessage.GameDetails = esObject;
        quickJoinGameMessage.CreateOnly = true;
        return quickJoinGameMessage;
    }

    /// <summary>
    /// pluginType picks the plugin that receives the request, while pluginName is only sent as data
    /// under "11", together with roomName under "9".
    /// </summary>
    public static EsMessage JoinGame(string pluginType, string pluginName, int roomId, int zoneId, string roomName)
    {
        Util.Log("SEND REQUEST  -- PLUGINTYPE " + pluginType + " -- pluginName " + pluginName + " -- roomId " + roomId + " -- roomName " + roomName);
        PluginRequest mess = new PluginRequest();
        mess.RoomId = roomId;

        mess.ZoneId = zoneId;
        mess.PluginName = pluginType;
        EsObject esObjectParam = new EsObject();
        esObjectParam.setInteger("1", 1);

        esObjectParam.setString("9", roomName);

        esObjectParam.setString("11", pluginName);
        mess.Parameters = esObjectParam;
        return mess;
    }

    /// <summary>
    /// cmd 511 to NodePlugin in the given room.
    /// </summary>
    public static EsMessage GetListInvite(int ZONE_ID, int ROOM_ID)
    {
        Util.Log("SEND GetListInvite " + ZONE_ID + " ROOM NAME " + ROOM_ID);
        PluginRequest mess = new PluginRequest();
        mess.PluginName = "NodePlugin";
        mess.ZoneId = ZONE_ID;
        mess.RoomId = ROOM_ID;

        EsObject esObject = new EsObject();
        esObject.setInteger("cmd", 511);
        mess.Parameters = esObject;
        return mess;
    }

    /// <summary>
    /// Sends one PrivateMessageRequest to every listed user. The log reads arrUser[0], so an empty
    /// array throws IndexOutOfRangeException and a null one throws NullReferenceException before
    /// the message is built.
    /// </summary>
    public static EsMessage InvitePlayers( string[] arrUser,string message)
    {
        
        Util.Log("SEND InvitePlayers " + arrUser[0] + " message " + message);
        PrivateMessageRequest mess = new PrivateMessageRequest();
        mess.UserNames = arrUser;
        mess.Message = message;
        return mess;
    }

    /// <summary>
    /// Goes to the room given by ZONE_ID and ROOM_ID with cmd 95, and carries the second pair under
    /// "1" and "2". The log uses the joinGameByChild label and prints only the first pair.
    /// </summary>
    public static EsMessage AcceptInvite(int ZONE_ID, int ROOM_ID,int ZONE_ID1,int ROOM_ID1)
    {
        Util.Log("SEND joinGameByChild " + ZONE_ID + " ROOM NAME " + ROOM_ID);
        PluginRequest mess = new PluginRequest();
        mess.PluginName = "NodePlugin";
        mess.ZoneId = ZONE_ID;
        mess.RoomId = ROOM_ID;

        EsObject esObject = new EsObject();
        esObject.setInteger("cmd", 95);
        esObject.setInteger("1", ZONE_ID1);
        esObject.setInteger("2", ROOM_ID1);
        mess.Parameters = esObject;
        return mess;
    }
}
