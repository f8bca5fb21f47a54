using UnityEngine;

/// <summary>
/// A countdown shown on its object's label: setTimer(seconds) starts it, 0 stops and clears it.
/// </summary>
public class TimerProgress : MonoBehaviour {
	private float timeLeft;

	public void setTimer(int seconds){
		timeLeft = seconds;
		show ();
	}

	void Update () {
		if (timeLeft <= 0)
			return;
		timeLeft = Mathf.Max (0, timeLeft - Time.deltaTime);
		show ();
	}

	void show(){
		GetComponent<UILabel> ().text = timeLeft > 0 ? ((int)System.Math.Ceiling (timeLeft)).ToString () : string.Empty;
	}
}
