using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A row of cards (a hand, a seat's played or laid cards): card objects made from the prefab
/// "card", laid out left to right.
/// </summary>
public class TUPhom : MonoBehaviour {
	public int[] arrNumberCards;
	public bool _isBaCay;
	/// <summary>The cards of the current melds (Phỏm): the sort puts them first.</summary>
	public int[] _arrPhomKhiAn;
	public bool dealCardEnable = true;
	/// <summary>Ba Cây, Liêng: the real values of the face-down cards, shown by latbaiAll.</summary>
	public int[] arrCardNuberBaCay;
	/// <summary>Another seat's hand view (no touch).</summary>
	public bool isMauBinh;
	/// <summary>Whether a tap raises this row's cards (the own hand), set per row in the scene.</summary>
	public bool isTouch;
	public float distance = 40f;
	protected List<GameObject> arrCardView = new List<GameObject> ();

	/// <summary>Deals arrNumberCards one by one; setting dealCardEnable false stops a running deal.</summary>
	public void dealCard(){
		dealCardEnable = true;
		clearTuPhom ();
		StartCoroutine (dealing (arrNumberCards));
	}

	IEnumerator dealing(int[] codes){
		foreach (int code in codes) {
			if (!dealCardEnable)
				yield break;
			makeCard (code, !_isBaCay);
			layout ();
			yield return new WaitForSeconds (0.05f);
		}
	}

	/// <summary>Cards at once, no deal; null inserts nothing. Under _isBaCay only faceUp shows their faces.</summary>
	public void insertNumber(int[] codes, bool faceUp){
		if (codes == null)
			return;
		foreach (int code in codes)
			makeCard (code, !_isBaCay || faceUp);
		layout ();
	}

	/// <summary>Cards built from the codes that fly in from another view's position.</summary>
	public void addArrCardNumber(int[] codes, Vector3 from, bool faceUp){
		foreach (int code in codes)
			makeCard (code, faceUp).transform.localPosition = from;
		layout ();
	}

	/// <summary>Takes the cards with these codes out of the row without destroying them.</summary>
	public List<GameObject> getListCardRemove(int[] codes){
		List<GameObject> removed = arrCardView.FindAll (card => System.Array.IndexOf (codes, card.GetComponent<TUCard> ().code) >= 0);
		arrCardView.RemoveAll (card => removed.Contains (card));
		layout ();
		return removed;
	}

	/// <summary>Adopts card objects from another row, lowered, and lays them out.</summary>
	public void addArrCardViewNew(List<GameObject> cards, bool faceUp){
		adopt (cards);
	}

	/// <summary>Adopts card objects (null adopts none); eaten ones are tinted.</summary>
	public void insertTuCard(List<GameObject> cards, bool fromDrop, bool eaten){
		if (cards == null)
			return;
		adopt (cards);
		if (eaten)
			toMau (cards);
	}

	/// <summary>Face-up cards built from the codes that fly in from another view's position.</summary>
	public void insertNumberFromOther(int[] codes, bool toHand, Vector3 from, bool asMeld){
		addArrCardNumber (codes, from, true);
	}

	/// <summary>Another player's winning melds (Ù), flying in as insertNumberFromOther's.</summary>
	public void insertNumberU(int[] codes, bool toHand, Vector3 from, bool asMeld){
		addArrCardNumber (codes, from, true);
	}

	/// <summary>The card objects with these codes, still in the row; an empty list when none match.</summary>
	public List<GameObject> convertCardsPush(int[] codes){
		return arrCardView.FindAll (card => System.Array.IndexOf (codes, card.GetComponent<TUCard> ().code) >= 0);
	}

	/// <summary>Takes the cards with these codes out of the row without destroying them.</summary>
	public void removeCardsPush(int[] codes){
		getListCardRemove (codes);
	}

	public void removeCardsPhom(List<GameObject> cards){
		arrCardView.RemoveAll (card => cards.Contains (card));
		layout ();
	}

	/// <summary>Raises the cards with these codes, so the next lay, Ù or send takes them.</summary>
	public void pushPhom(int[] codes){
		foreach (GameObject card in convertCardsPush (codes))
			card.GetComponent<TUCard> ().isPush = true;
		layout ();
	}

	/// <summary>Tints the eaten cards; null tints none.</summary>
	public void toMauCardAnReconnect(int[] eaten){
		if (eaten != null)
			toMau (convertCardsPush (eaten));
	}

	static void toMau(List<GameObject> cards){
		foreach (GameObject card in cards)
			card.GetComponent<UISprite> ().color = Color.yellow;
	}

	/// <summary>The Phỏm sort: the cards of _arrPhomKhiAn first, in its order, then the rest ascending.</summary>
	public void sapXepPhomWhenClickNut(){
		int[] melds = _arrPhomKhiAn ?? new int[0];
		arrCardView.Sort ((a, b) => phomKey (melds, a.GetComponent<TUCard> ().code).CompareTo (phomKey (melds, b.GetComponent<TUCard> ().code)));
		layout ();
	}

	static int phomKey(int[] melds, int code){
		int index = System.Array.IndexOf (melds, code);
		return index >= 0 ? index - 100 : code;
	}

	void adopt(List<GameObject> cards){
		foreach (GameObject card in cards) {
			TUPhom from = card.transform.parent == null ? null : card.transform.parent.GetComponent<TUPhom> ();
			if (from != null && from != this)
				from.arrCardView.Remove (card);
			card.transform.parent = transform;
			TUCard tuCard = card.GetComponent<TUCard> ();
			tuCard.isPush = false;
			tuCard.isDisTouch = !isTouch;
			arrCardView.Add (card);
		}
		layout ();
	}

	/// <summary>Turns every card face up to the values of arrCardNuberBaCay, in order.</summary>
	public void latbaiAll(){
		if (arrCardNuberBaCay == null)
			return;
		for (int i = 0; i < arrCardView.Count && i < arrCardNuberBaCay.Length; i++)
			arrCardView [i].GetComponent<TUCard> ().setCode (arrCardNuberBaCay [i], true);
	}

	public List<GameObject> getListAll(){
		return new List<GameObject> (arrCardView);
	}

	/// <summary>The codes of the raised cards; empty, never null.</summary>
	public int[] getArrCardPush(){
		return arrCardView.FindAll (card => card.GetComponent<TUCard> ().isPush).ConvertAll (card => card.GetComponent<TUCard> ().code).ToArray ();
	}

	public void resetCardPush(){
		foreach (GameObject card in arrCardView)
			card.GetComponent<TUCard> ().isPush = false;
		layout ();
	}

	/// <summary>The Tiến Lên order: 3 lowest ... K, A, 2 highest (codes 0-3 are aces, 4-7 twos), then suit.</summary>
	public void sapXepPhomWhenClickNutDemLA(){
		arrCardView.Sort ((a, b) => rankTienLen (a.GetComponent<TUCard> ().code).CompareTo (rankTienLen (b.GetComponent<TUCard> ().code)));
		layout ();
	}

	static int rankTienLen(int code){
		return ((code / 4 + 11) % 13) * 4 + code % 4;
	}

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
		card.GetComponent<TUCard> ().isDisTouch = !isTouch;
		arrCardView.Add (card);
		return card;
	}

	/// <summary>Left to right in the row's order, raised cards higher; the children follow that order.</summary>
	protected void layout(){
		for (int i = 0; i < arrCardView.Count; i++) {
			arrCardView [i].transform.SetAsLastSibling ();
			TweenPosition.Begin (arrCardView [i], 0.2f, new Vector3 (i * distance, arrCardView [i].GetComponent<TUCard> ().isPush ? 30f : 0f, 0f));
		}
	}
}
