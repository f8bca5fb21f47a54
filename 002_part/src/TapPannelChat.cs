using UnityEngine;

public class TapPannelChat : MonoBehaviour {

	public GameObject goText;

	// Use this for initialization
	void Start () {
	}

	public void sendChat()
	{
		GameObject socket = GameObject.Find("PelviRexSocket");
		string text = goText.GetComponent<UIInput>().value;
		socket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.chatInRoomWithRoomId(GameInfo.roomID,GameInfo.zoneID,text));
		// The panel hides as soon as the message is sent, without waiting for a reply.
		gameObject.SetActive(false);
	}

	// Update is called once per frame
	void Update () {
	}


}
