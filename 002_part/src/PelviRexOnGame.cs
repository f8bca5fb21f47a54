/*
 * Listens for plugin messages relayed by the shared socket object and lets the screen ask the
 * server to start a game. Start finds the GameObject named "PelviRexSocket" and subscribes.
 * OnDestroy removes that same handler, because the socket survives scene loads.
 */
using UnityEngine;
using System;
using Electrotank.Electroserver5.Api;

public class PelviRexOnGame : MonoBehaviour {
	private GameObject goSocket ;

	public PelviRexOnGame(){ }
	// Use this for initialization
	void Start () {
		goSocket = GameObject.Find("PelviRexSocket");
		goSocket.GetComponent<PelviRexSocket>().MyEventPluginMessage += onPluginMessageEvent;
	}
	// Update is called once per frame
	void Update () {
	}

	private void onPluginMessageEvent(PluginMessageEvent ev){
		Util.Log("PELVIREX onPluginMessageEvent " + ev.Parameters.ToString());
		Util.Log ("PELVIREX PluginName " + ev.PluginName);
		string pluginNam = ev.PluginName ;
		if (pluginNam.Equals ("NodePlugin")) {

		}
	}
	public void batDau(){
		// The request carries the current GameInfo room and zone under plugin name "PhomPlugin".
		// The socket drops it silently when not connected.
		goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.startGameWithZoomID(GameInfo.roomID, GameInfo.zoneID , "PhomPlugin"));
	}
	void OnDestroy(){
		Util.Log ("HUY BEN CUA CHU " + Application.loadedLevelName);
		goSocket.GetComponent<PelviRexSocket>().MyEventPluginMessage -=  onPluginMessageEvent ;
	}
}
