/*
 * Shows a chat bubble and hides it three seconds later. setText shows non-empty text and restarts
 * the timer, empty text hides the bubble at once, and Update counts the timer down.
 */
using UnityEngine;

public class TapChat : MonoBehaviour {

	public UILabel lblChat;

	public UISprite goBG;
	private float fHeight;
	private float fWidth;

	private bool isShow = false;

	private float timeHidden = 3f;
	// Use this for initialization
	void Start () {
		gameObject.SetActive(false);
		fHeight = lblChat.GetComponent<UIWidget>().height;
		fWidth = lblChat.GetComponent<UIWidget>().width;

	}

	public void setText (string text) {
		if(!text.Equals(string.Empty) )
		{
			gameObject.SetActive(true);

			lblChat.text = text;
			isShow = true;
			timeHidden = 3f;

			// Background is padded from the label size stored in Start, not the new text's size.
			goBG.GetComponent<UIWidget>().height =(int) (fHeight + 5f);
			goBG.GetComponent<UIWidget>().width = (int) (fWidth + 10f);
		}
		else
		{
			gameObject.SetActive(false);
		}

	}

	// Update is called once per frame
	void Update () {
		if(isShow)
		{
			timeHidden -= Time.deltaTime;
			if(timeHidden <= 0)
			{
				isShow = false;
				gameObject.SetActive(false);
			}
		}
	}
}
