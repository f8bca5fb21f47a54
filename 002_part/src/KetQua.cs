using UnityEngine;

/// <summary>
/// A row of the result panel: setting ketquaValue shows the player's name, status, score, money
/// and cards.
/// </summary>
public class KetQua : MonoBehaviour {
	public UILabel lbName;
	public UILabel lbStatus;
	public UILabel lbScore;
	public UILabel lbMoney;
	public TUPhom cardView;
	private KetQuaValue _ketquaValue;

	public KetQuaValue ketquaValue {
		get { return _ketquaValue; }
		set {
			_ketquaValue = value;
			lbName.text = value.userName;
			lbStatus.text = value.status;
			lbScore.text = value.score;
			lbMoney.text = value.money;
			cardView.clearTuPhom ();
			cardView.insertNumber (value.arrCard, true);
		}
	}
}
