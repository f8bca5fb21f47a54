/*
 * Holds app-wide settings and text: store product IDs, bundle ID and version, carrier codes, web
 * addresses, SDK keys, card size, turn times, preference keys, zone, room, channel and plugin
 * names, action codes, and Vietnamese display strings for hands, table states and game titles.
 * Most members are const, but isOnEditor, CP, BUNDLE_ID and VERSION are static fields that code
 * can change at runtime. StartUp reads APPFLYKEY and BUNDLE_ID when it sets up AppsFlyer, and Save
 * uses codeViettel and urlwebNews as its starting values.
 */
using UnityEngine;

public class Constant
{

    /// <summary>
    /// isOnEditor is a mutable static int that starts at 0, not a const.
    /// </summary>
    public static int isOnEditor = 0;
    public static int CP = 1;
    /// <summary>
    /// The six gold product IDs are the bundle prefix followed by gold1 through gold6.
    /// </summary>
    public const string vang1 = "com.example.cardclub.gold1";
    public const string vang2 = "com.example.cardclub.gold2";
    public const string vang3 = "com.example.cardclub.gold3";
    public const string vang4 = "com.example.cardclub.gold4";
    public const string vang5 = "com.example.cardclub.gold5";
    public const string vang6 = "com.example.cardclub.gold6";
	/// <summary>
	/// Static rather than const, so it can be reassigned; StartUp passes it to AppsFlyer.setAppID.
	/// </summary>
	public static string BUNDLE_ID = "com.example.cardclub";
	
	public static string VERSION = "1.0.1";
	public const string base64 = "YOUR_BASE64_PUBLIC_KEY";


    /// <summary>
    /// Carrier codes; Save.provider defaults to codeViettel.
    /// </summary>
    public const string codeViettel = "VTT";
	public const string codeMobi = "VMS";
	public const string codeVina = "VNP";
	public const string urlwebNews = "http://cardclub.example/inapp/tin-tuc";
	public const string urlwebExpLevel = "http://cardclub.example/inapp/exp";
	public const string LinkIpPort = "http://ip.cardclub.example/1/android2.json";
	public const string APPID_IOS_ONLY = "YOUR_IOS_APP_ID";
	/// <summary>
	/// StartUp passes this value to AppsFlyer.setAppsFlyerKey.
	/// </summary>
	public const string APPFLYKEY = "YOUR_APPSFLYER_DEV_KEY";
	/// <summary>
	/// Card height 309 and width 243; the width constant is spelled WITH_CARD.
	/// </summary>
	public const int HEIGHT_CARD = 309;
	public const int WITH_CARD = 243;
	
	// ca lieng
	public const float TIME_TLDL = 20;
	/// <summary>
	/// Per-game float times: 20 for three games and 15 for TIME_XAM.
	/// </summary>
	public const float TIME_LIENG = 20;
	public const float TIME_PHOM = 20;
	public const float TIME_XAM = 15;
	
	public const int NUMBER = 9;
	
	// remember
	public const string AUTO_QUIT = "AutoQuit";
	/// <summary>
	/// Keys under which preferences are stored.
	/// </summary>
	public const string REMEMBER_ME ="rememberMe";
	public const string REMEMBER_SOUND = "REMEMBER_SOUND";

	
	public const int TYPE_CHUYENKHOAN = 3;
	
	// zone
    public const string NAME_ROOM_CHANNEL_DEMLA = "demlaChannel";
    /// <summary>
    /// Channel room names, one per game; the zone names below follow the same per-game split.
    /// </summary>
    public const string NAME_ROOM_CHANNEL_BACAY = "o3cChannel";
    public const string NAME_ROOM_CHANNEL_PHOM = "phomChannel";
    public const string NAME_ROOM_CHANNEL_LIENG = "liengChannel";
    
    /// <summary>
    /// The three lobby rooms are Lobby1, Lobby2 and Lobby3.
    /// </summary>
    public const string NAME_ROOM_LOBBY_BINHDAN = "Lobby1";
	public const string NAME_ROOM_LOBBY_SOLO = "Lobby2";
	public const string NAME_ROOM_LOBBY_DAIGIA = "Lobby3";
	
	public const string NAME_ZONE_BACAY = "bacayZone";
    public const string NAME_ZONE_DEMLA = "demlaZone";
    public const string NAME_ZONE_PHOM = "phomZone";
    public const string NAME_ZONE_LIENG = "liengZone";
    
    
    // Status trang thai choi
	public const int CHECK = 2;
	public const int RAISE = 9;
	public const int CALL  = 0;
	public const int FOLD  = 3;
	public const int ALLIN = 4;
	
	// generic string
    public const string HIGH_CARD = "Bài Cao";
	/// <summary>
	/// Vietnamese display labels for poker hand ranks, from one pair up to the top rank.
	/// </summary>
	public const string ONE_PAIR =	"Một Đôi";
	public const string TWO_PAIR =  "Hai Đôi";
    public const string THREE_OF_A_KIND = "Bộ Ba Lá";
	public const string STRAIGHT = "Sảnh";
    public const string FLUSH = "Đồng Chất";
    public const string FULL_HOUSE = "Cù Lủ";
    public const string FOUR_OF_A_KIND = "Tứ Quý";
    public const string STRAIGHT_FLUSH = "Sảnh Đồng Chất";
    public const string ROYAL_FLUSH = "Thùng Phá Sảnh";
    
    
	/// <summary>
	/// Vietnamese table status messages shown for each stage, from waiting for players to dealing.
	/// </summary>
	public const string WAITING_FOR_PLAYER = "Chờ người chơi.";
    public const string WAITING_FOR_READY = "Chờ người chơi sẵn sàng.";
    public const string WAITING_FOR_START = "Chờ chủ bàn bắt đầu.";
    public const string PLAYING = "Bàn đang chơi.";
    public const string ENDING = "Bàn chơi đang kết thúc.";
    public const string WAITING_FOR_DEALING = "Chuẩn bị chia bài.";
    public const string DEALING = "Chia bài";
	
	/// <summary>
	/// Vietnamese labels for the phases of the dish game, such as betting open, betting closed,
	/// open and close.
	/// </summary>
	public const string SHAKE_DISK = "Xóc đĩa";
    public const string BETTING = "Thời gian nhận đặt cược";
    public const string END_BETTING = "Không nhận đặt cược nữa";
    public const string OPEN_DISK = "Mở đĩa";
    public const string CLOSE_DISK = "Úp đĩa";
    public const string ARRANGING = "Đang xếp";
    
	public const string NAME_ROOM_DEMLA = "DemLa";
	public const string NAME_ROOM_PHOM = "Phom";
    public const string NAME_ROOM_BINH = "Binh";
    public const string NAME_ROOM_POCKER = "Poker";
    public const string NAME_ROOM_SOCDIA = "XocDia";

    /// <summary>
    /// Plugin names; each game has a lobby plugin and a room-update plugin.
    /// </summary>
    public const string PLUGIN_TYPE = "LobbyPluginGold";
    public const string PLUGIN_LOGIN = "LaGenteCore";
    
    public const string PLUGIN_DEMLA_LOBBY = "LobbyDemLaPlugin";
    public const string PLUGIN_DEMLA_UPDATE_ROOM = "DemLaPlugin";
    public const string PLUGIN_BACAY_LOBBY = "LobbyO3cPlugin";
    public const string PLUGIN_BACAY_UPDATE_ROOM = "O3CPlugin";
    public const string PLUGIN_LIENG_LOBBY = "LobbyLiengPlugin";
    public const string PLUGIN_LIENG_UPDATE_ROOM = "LiengPlugin";
    public const string PLUGIN_PHOM_LOBBY = "LobbyPhomPlugin";
    public const string PLUGIN_PHOM_UPDATE_ROOM = "PhomPlugin";
    
    
    
    /// <summary>
    /// Vietnamese game titles for display; free and SoLo versions are separate strings.
    /// </summary>
    public const string GAME_PHOM = "Phỏm Tự Do";
    public const string GAME_PHOM_SOLO = "Phỏm SoLo";
	public const string GAME_DEMLA = "Đếm Lá Tự Do";
    public const string GAME_DEMLA_SOLO = "Đếm Lá SoLo";
    public const string GAME_POKER = "Poker";
    public const string GAME_BINH = "Binh";
    public const string GAME_XOCDIA = "Xóc Đĩa";
    public const string GAME_TAIXIU = "Tài Xỉu";
    public const string GAME_SAM = "Sâm";
    public const string GAME_BACAY = "Ba Cây";
    public const string GAME_LIENG = "Liêng";
    
    public const string VQGD = "Vòng Quay Giải Đen";
    
    /// <summary>
    /// More lobby plugin names, one for each remaining game.
    /// </summary>
    public const string PLUGIN_POCKER_LOBBY   = "LobbyPockerPlugin";
    public const string PLUGIN_SOCDIA_LOBBY   = "LobbySocDiaPlugin";
    public const string PLUGIN_TAIXIU_LOBBY   = "LobbyTaiXiuPlugin";
    public const string PLUGIN_SAM_LOBBY = "LobbySamPlugin";
    public const string PLUGIN_CHINESEPOKER_LOBBY = "LobbyChinesePokerPlugin";

	public const string PID = "0";
	
	// setting
	public const string SETTING_SOUND = "settingSound";
	public const string SETTING_VIBRATION = "settingvibration";
	public const string SETTING_AUTOINVITE = "settingAutoInvite";

	
	/// <summary>
	/// Room flags kept as strings, "300" and "309".
	/// </summary>
	public const string FLAG_ROOM = "300";
	public const string FLAG_ARR_ROOM = "309";
	public const string COUNT_REGEDIT = "count_ljfaio";
	public const string GMAIL_PLAYNOW = "count_dsdsds";
	public const string PASS_ENCRYPT = "YOUR_ENCRYPTION_PASSWORD";
	/// <summary>
	/// Both file names begin with a dot, which hides them by default on Unix-like systems.
	/// </summary>
	public const string NAMEFILE_REGEDIT = ".rootin_system_";
	public const string NAMEFILE_PLAYNOW = ".root_system_quick_";
}
