using UnityEngine;

/// <summary>
/// The value and the name a button carries for the screen that handles its click; the game grid's
/// buttons name their game (Phom, DemLa, TaiXiu...), an empty name is a game not ready yet.
/// </summary>
public class ButtonControllerVC : MonoBehaviour {
	public int btValue;
	public string btName = "";
}
