using System.Collections.Generic;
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
	public static int zoneID = -1;
	public static int roomID = -1;
	public static int zoneIDOld = -1;
	public static int roomIDOld = -1;

	public static List<Player> arrPlayer = new List<Player>();
}
