using UnityEngine;

/// <summary>
/// One card of a card row (the "card" prefab): its code, its sprite name and whether a tap may
/// raise it. Codes run 0-51: rank = code / 4 + 1 (1 ace ... 13 king), suit = code % 4.
/// </summary>
public class TUCard : MonoBehaviour {
	public int code;
	public string nameCard = "";
	public float distanceCard;
	public bool isDisTouch;
	public bool isPush;

	/// <summary>
	/// The face sprite is named "<rank>_<suit>" (e.g. "1_0" the ace of code 0); there is no art, so a
	/// code outside 0..51 only gets a name that no sprite has. The back is "1b".
	/// </summary>
	public void setCode(int value, bool faceUp){
		code = value;
		nameCard = faceUp ? (value / 4 + 1) + "_" + (value % 4) : "1b";
		gameObject.name = "" + value;
		GetComponent<UISprite> ().spriteName = nameCard;
	}

	/// <summary>A tap raises or lowers the card, unless touch is off.</summary>
	void OnClick(){
		if (isDisTouch)
			return;
		isPush = !isPush;
		TweenPosition.Begin (gameObject, 0.1f, new Vector3 (transform.localPosition.x, isPush ? 30f : 0f, 0f));
	}
}
