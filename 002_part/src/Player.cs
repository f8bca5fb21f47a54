/// <summary>
/// A player seated at a table, as the server describes it; text fields default to "".
/// </summary>
public class Player
{
	public string uuid = "";
	public string userName = "";
	public string money = "";
	public string moneyUseInGame = "";
	public string currentBet = "";
	public string moneyBetPoker = "";
	public string avatar = "";
	public string stringState = "";
	public int position;
	public int positionNew;
	public int numberRemainCardTL;
	public bool isOwner;
	public bool isBanker;
	public bool isPlayingPlayer;
	public bool isHaveCardPoker;
	public bool isLaying;
	public int[] arrCardAn;
	public int[] arrCardDanh;
	public int[] arrCardHa;
}
