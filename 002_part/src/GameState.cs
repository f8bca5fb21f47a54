/// <summary>
/// The table states of Sâm ("16"), as the server numbers them: 4 playing, 5 ending.
/// </summary>
public enum GameState
{
	GameXam_NotYetBegin = 1,
	GameXam_NewRound = 2,
	GameXam_PlayerSpecial = 3,
	GameXam_PlayerHaveTurn = 4,
	GameXam_EndMatch = 5
}
