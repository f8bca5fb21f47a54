/// <summary>
/// The server's message numbers, table states and error codes of Xóc Đĩa, which Tài Xỉu's table
/// shares.
/// </summary>
public class ServerResoucesConfig
{
	public const int MSG_ERROR_RESULT = 4;
	public const int MSG_QUIT_GAME_RESULT = 5;
	public const int MSG_GAME_STATE = 16;
	public const int MSG_END_MATCH = 27;
	public const int MSG_UPDATE_ROOM_STATE = 29;
	public const int MSG_ADD_ROOM = 31;
	public const int MSG_REMOVE_ROOM = 32;
	public const int MSG_XOCDIA_BET_SUCCESS = 80;
	public const int MSG_XOCDIA_BANKER_SUCCESS = 81;
	public const int MSG_XOCDIA_BANKER_OUT_SUCCESS = 82;
	public const int MSG_XOCDIA_BETRESULT_SUCCESS = 83;
	public const int MSG_XOCDIA_BANCUA_SUCCESS = 84;
	public const int MSG_XOCDIA_HUYCUOC_SUCCESS = 85;
	public const int MSG_XOCDIA_CHANGEBANKER_REQUEST = 86;
	public const int MSG_XOCDIA_NEWBET = 87;
	public const int MSG_XOCDIA_USER_LIST = 88;
	public const int MSG_RECONNECT_SUCCESS = 93;
	public const int MSG_JOIN_ZONE = 120;
	public const int MSG_JOIN_ZONE_ERROR = 121;
	public const int MSG_GET_ITEM_LUCKY_CYCLE_RESULT = 706;
	// No other screen tells this value: a distinct free value, which the server stand-in's console
	// uses to send the message.
	public const int MSG_XOCDIA_BANKER_IS_NOT_ENOUGH_COIN = 89;

	public enum state
	{
		S_WAITTING = 0,
		S_START = 3,
		S_PLAYING = 4,
		S_BET = 8,
		S_BET_CAN_CONTINUE = 9,
		S_WAIT_RESULT = 10,
		S_END = 12
	}

	public enum error
	{
		ERROR_NOT_MAIN = 10,
		ERROR_NOT_REMAIN_1_CARD = 11,
		ERROR_ROUND_NEW_CANT_MISS = 12,
		ERROR_UN_ENOUGH = 13,
		ERROR_NOT_READY = 14,
		ERROR_INVALID_TURN = 15,
		ERROR_INVALID_ATTACK = 16,
		ERROR_CANT_DRAW = 20,
		ERROR_INVALID_ATTACK_LEVEL = 21,
		ERROR_MONEY_OVER_RESGISTER = 30,
		ERROR_INVALID_ZONE = 31,
		ERROR_INVALID_AS = 32,
		ERROR_BANKER_IS_NOT_ENOUGH_COIN = 33,
		ERROR_ACCOUNT_IS_NOT_BANKER = 34,
		ERROR_BANKER_IS_EXIST = 35,
		ERROR_NOT_READY_BET = 36,
		ERROR_SWEEP_EVENODD = 37,
		ERROR_SWEEP_EVENODD_ALREADY = 38,
		ERROR_SWEEP_EVENODD_MONEY = 39,
		ERROR_CANCLE_BET = 40,
		ERROR_BANKER_CANT_BET = 41,
		ERROR_BANKER_NOT_EXIST = 42
	}
}
