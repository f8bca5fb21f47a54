/// <summary>
/// The "ec" error codes of Sâm; the values are those the other screens show the same texts for.
/// </summary>
public class XamServerError
{
	public const int XAM_ONLY_OWNER = 10;
	public const int XAM_SHOULD_CONSIDER_SMALLEST_PORKER = 11;
	public const int XAM_NOT_ALLOWED_PASS_TURN = 12;
	public const int XAM_NOT_ENOUGH_USER = 13;
	public const int XAM_NOT_ENOUGH_USER_2 = 14;
	public const int XAM_INVALID_PLAYER = 15;
	public const int XAM_INVALID_ACTION = 16;
	public const int XAM_AN_CART_ERROR = 20;
	public const int XAM_HA_CART_ERROR = 21;

	// No other screen tells these values: each is a distinct free value, which the server
	// stand-in's console uses to send the error.
	public const int XAM_ERR_MUST_NOT_HAVE_5S_AT_LAST_PORKER = 17;
	public const int XAM_SAM_NOT_CORRECT = 18;
	public const int XAM_CAN_NOT_CHANGE_BET = 22;
	public const int XAM_ONLY_MASTER_IS_CHANGE_BET = 23;
	public const int XAM_CAN_NOT_CHANGE_BET_NOT_ENOUGH_MONEY = 24;
}
