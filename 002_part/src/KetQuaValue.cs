/// <summary>
/// One player's line of the result panel.
/// </summary>
public class KetQuaValue
{
	public string userName = "";
	public string status = "";
	public string score = "";
	public string money = "";
	public int[] arrCard;
	/// <summary>2 marks a winning Sâm outcome.</summary>
	public int typeSam;
}
