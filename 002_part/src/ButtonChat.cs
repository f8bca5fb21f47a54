/*
 * Clicking sends a room chat through the socket object, then hides the chat panel if present.
 */
using UnityEngine;

public class ButtonChat : MonoBehaviour {

	void Start () {
	

	}

	void OnClick () {
		GameObject socket = GameObject.Find("PelviRexSocket");
		// The chat text is this button's own GameObject name.
		string name = gameObject.name;
		socket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.chatInRoomWithRoomId(GameInfo.roomID,GameInfo.zoneID,name));
		GameObject chatPannel = GameObject.Find("pf_panel_chat");
		if(chatPannel != null){
			chatPannel.SetActive(false);
		}
	}

	// Update is called once per frame
	void Update () {
	}


}
