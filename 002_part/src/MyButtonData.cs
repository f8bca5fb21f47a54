using UnityEngine;

/// <summary>
/// The row index a list button carries, and whether it is selected.
/// </summary>
public class MyButtonData : MonoBehaviour {
	public int ButtonIntValue;
	public bool ButtonState;
}
