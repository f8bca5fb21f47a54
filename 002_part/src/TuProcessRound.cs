using UnityEngine;

/// <summary>
/// The turn ring over a seat's avatar (the "TapProgress" prefab): setting timeRun runs the sprite's
/// fillAmount from full down to 0 over that many seconds; 0 stops and clears it.
/// </summary>
public class TuProcessRound : MonoBehaviour {
	private float _timeRun;
	private float timeLeft;

	public float timeRun {
		get { return _timeRun; }
		set {
			_timeRun = value;
			timeLeft = value;
			GetComponent<UISprite> ().fillAmount = value > 0 ? 1f : 0f;
		}
	}

	void Update () {
		if (timeLeft <= 0)
			return;
		timeLeft -= Time.deltaTime;
		GetComponent<UISprite> ().fillAmount = Mathf.Clamp01 (timeLeft / _timeRun);
	}
}
