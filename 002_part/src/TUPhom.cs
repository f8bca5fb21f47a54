using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A row of cards (a hand, a seat's played or laid cards): card objects made from the prefab
/// "card", laid out left to right.
/// </summary>
public class TUPhom : MonoBehaviour {
	public int[] arrNumberCards;
	public bool _isBaCay;
	public float distance = 40f;
	protected List<GameObject> arrCardView = new List<GameObject> ();

	public void clearTuPhom(){
		foreach (GameObject card in arrCardView) {
			if (card != null)
				NGUITools.Destroy (card);
		}
		arrCardView.Clear ();
	}

	/// <summary>Face-down cards that fly in from another view's position (a poker seat's two cards).</summary>
	public void insertNumberFromOtherPoker(int[] codes, Vector3 from){
		foreach (int code in codes) {
			GameObject card = makeCard (code, !_isBaCay);
			card.transform.localPosition = from;
		}
		layout ();
	}

	protected GameObject makeCard(int code, bool faceUp){
		GameObject card = (GameObject)Instantiate (Resources.Load ("card"));
		card.transform.parent = transform;
		card.transform.localScale = new Vector3 (1f, 1f, 1f);
		card.GetComponent<TUCard> ().setCode (code, faceUp);
		arrCardView.Add (card);
		return card;
	}

	protected void layout(){
		for (int i = 0; i < arrCardView.Count; i++) {
			TweenPosition.Begin (arrCardView [i], 0.2f, new Vector3 (i * distance, 0f, 0f));
		}
	}
}
