/// <summary>
/// The "cmd" values of the card games' server messages (Sâm). The values are those the other
/// screens use as literals for the same messages.
/// </summary>
public class GameCommand
{
	public const int GCMD_ERRROR = 4;
	public const int GCMD_QUIT_ROOM = 5;
	public const int GCMD_ENDMATCH = 6;
	public const int GCMD_USER_OUT_ROOM_SUCESS = 14;
	public const int GCMD_USER_JOIN_ROOM_SUCESS = 15;
	public const int GCMD_UPDATE_ROOM = 16;
	public const int GCMD_PLAYER_DEAL_CARD = 20;
	public const int GCMD_ADMIN_ROOM = 21;
	public const int GCMD_PLAYER_OUT_CARD_SUCESS = 23;
	public const int GCMD_PLAYER_HAVE_TURN = 26;
	public const int GCMD_PLAY_END = 27;
	public const int GCMD_MESSAGE = 28;
	public const int GCMD_UPDATE_BET_ROOM = 29;
	public const int GCMD_UPDATE_USER_BET_ROOM = 31;
	public const int GCMD_DESTROY_ROOM = 32;
	public const int GCMD_XAM_USER_OUT_ROOM = 36;
	public const int GCMD_CARD_PLAY_START_ROUND = 40;
	public const int GCMD_PLAYER_CHOOSE_PASS = 44;
	public const int GCMD_FINISH_ROWS = 45;
	public const int GCMD_CHAT_CHEM = 46;
	public const int GCMD_UPDATED_GAME_COIN = 47;
	public const int GCMD_NOTIFY_USER_IN_ZONE = 91;
	public const int GCMD_RECONNECT = 93;
	public const int GCMD_UPDATE_UUID = 95;
	public const int GCMD_XAM_USERINFO_FROM_WORLD = 120;
	public const int GCMD_XAM_USERINFO_FROM_OTHER_ROOM = 121;
	public const int GCMD_SET_NEW_CURRENTBET = 2020;
	public const int GCMD_CHAT_CHEM_POPUP_MESSAGE = 2120;
	public const int GCMD_XAM_USER_POPUP_MESS = 2320;

	// No other screen tells these values: each is a distinct free value, which the server
	// stand-in's console uses to send the message.
	public const int GCMD_SAM_110 = 110;
	public const int GCMD_SAM_ME_ME = 111;
	public const int GCMD_SAM_NOTIFY = 112;
	public const int GCMD_BAC_CHUNG_NOTIFY_PLAYER_CHAN = 113;
	public const int GCMD_XAM_USERINFO = 122;
	public const int GCMD_PLAYER_SET_NEW_CURRENTBET = 2021;
}
