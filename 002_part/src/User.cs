/*
 * Holds the signed-in user's session data as static fields shared across the whole app; money
 * amounts are stored as strings and start at "0".
 */
using UnityEngine;
using Electrotank.Electroserver5.Api;

public class User  {
	public static string uuid = "";
	public static string userName = ""; 
	public static string money = "0";
	public static string moneyUseInGame = "0";
	public static string charing = "2"; 
	public static string numberSupport = "0000000000";
	
	public static string ip;
	public static int port;
	public static int exp;
	public static int level;
	public static int point;
	public static int vip;

	public static int expArchive; 
	public static int pointArchive;
	public static string textThongBao = "";
	public static string textThongBaoAlterLogin = "";
	public static string email = "support@cardgame.example";
	public static string ipPushNotification = null;

	/// <summary>
	/// Raw user data object from the Electroserver API; it stays null until something assigns it,
	/// and nothing here fills it.
	/// </summary>
	public static EsObject eoUserInfo;
	public static Texture2D screenOld;
	public static string accessTokenFacebook;
	public static bool isReconnect = false;
	public static bool isLoginFacebook = false;
}
