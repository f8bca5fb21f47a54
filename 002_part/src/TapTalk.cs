/*
 * Shows a chat bubble that sizes its background to the label and hides itself 15 seconds after the
 * last non-empty text. The bubble starts hidden, and empty text hides it at once.
 */
using UnityEngine;
using System;

public class TapTalk : MonoBehaviour {
	public UISprite goBG ;
	public UILabel lblChat ;
	bool isShow = false ;
	float timeHidden = 10f;

	// Use this for initialization
	void Start () {
		gameObject.SetActive (false);
	}
	public void setText(string text){
		if (!text.Equals (string.Empty)) {
						gameObject.SetActive (true);
						lblChat.text = text;
						isShow = true;
						timeHidden = 15f;
						// The background gets 50 px of vertical and 30 px of horizontal padding
						// around the label; for example, a 120×40 label gives a 150×90 background.
						goBG.GetComponent<UIWidget> ().height = lblChat.GetComponent<UIWidget> ().height + 50;
						goBG.GetComponent<UIWidget> ().width = lblChat.GetComponent<UIWidget> ().width + 30;
		} else {
			gameObject.SetActive (false);
		}
	}
	// Update is called once per frame
	void Update () {
		if (isShow) {
			timeHidden = timeHidden - Time.deltaTime ;
			if(timeHidden <= 0f){
				isShow = false ;
				gameObject.SetActive (false);
			}
		}
	}
}
