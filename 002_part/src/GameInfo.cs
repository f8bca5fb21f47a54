using System;
using System.Collections.Generic;
using System.Globalization;
using Electrotank.Electroserver5.Api;

/// <summary>
/// Static state the screens share about the game being played, like User and Save; it lasts as long
/// as the process.
/// </summary>
public class GameInfo
{
	// connection
	public static bool isDisWhenFormGame = false;
	public static string errorType = "";
	public static string strReason = "";
	public static bool isDangKy = false;
	public static PluginMessageEvent evReconnect;

	// the game picked and the room joined; -1 is none
	public static string gameName = "";
	public static string name_plugin_select = "";
	public static string name_zone_select = "";
	public static int zoneID = -1;
	public static int roomID = -1;
	public static int zoneIDOld = -1;
	public static int roomIDOld = -1;

	public static List<Player> arrPlayer = new List<Player>();

	// the table joined: its stake and child id, state, banker, bets (Poker: cards and timers)
	public static string name_banchoi_select = "";
	public static int childIdRoom;
	public static int roomGroup = 0;
	public static int minbet;
	public static string minMoney = "";
	public static string maxMoney = "";
	public static string gameState = "";
	public static int stateGameINT;
	public static bool hasBanker;
	public static string nameNhaCai = "";
	public static int[] rangeBetting;
	public static string uuidCurrent = "";
	public static int[] communityCards;
	public static int remainingTime;
	public static int totalTime;
	public static PluginMessageEvent evInforDealCard;
	public static PluginMessageEvent evTurnNext;
	public static bool notReceiInvite = false;

	// Tài Xỉu: the users online, the chat lines
	public static int userOnline;
	public static List<EsObject> arrChatRoom = new List<EsObject>();

	// lists from the server: tables of the zone, news rows, lucky wheel packs
	public static EsObject[] arrPhong;
	public static List<EsObject> listBanTrongPhong = new List<EsObject>();
	public static EsObject[] arrNews;
	public static EsObject[] arrPacks;

	// reward exchange: cards, items and the reward history, as arrays from the server and as lists
	public static EsObject[] arrListCardOut;
	public static List<EsObject> listCardOut = new List<EsObject>();
	public static EsObject[] arrListItemVatPham;
	public static List<EsObject> listItemVatPham = new List<EsObject>();
	public static EsObject[] arrListItemNhanThuong = new EsObject[0];
	public static List<EsObject> listItemNhanThuong = new List<EsObject>();

	/// <summary>
	/// The amount with its unit, as Save.convertMoney gives it: "1234567" becomes "1,234,567 V".
	/// </summary>
	public static string convertMoney(string value)
	{
		return Save.convertMoney(value);
	}

	/// <summary>
	/// The digits with separators and no unit: "1234567" becomes "1,234,567"; an empty string stays empty.
	/// </summary>
	public static string convertMoneyNum(string value)
	{
		if (value.Equals(""))
			return value;
		return Convert.ToInt64(value).ToString("#,0", CultureInfo.InvariantCulture);
	}
}
