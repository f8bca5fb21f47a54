/*
 * Registers this Android device for push notifications and reports its registration id to the push
 * server. Start keeps the object alive across scene loads, subscribes the three handlers to the
 * messaging service's events, then starts push setup and device registration. When the
 * registration event fires, OnRegstred builds a GET request from the server address in User and
 * sends it through the requets coroutine, which logs the reply.
 */
using UnityEngine;
using System.Collections;

public class PushNotificationAndroid : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// Keeps this object and its event handlers alive when scenes change.
		DontDestroyOnLoad (gameObject);

		if(Application.platform == RuntimePlatform.Android) {
			GoogleCloudMessageService.instance.addEventListener("cloud_message_service_registration_failed", OnRegFailed);
			GoogleCloudMessageService.instance.addEventListener("cloud_message_service_registration_recived", OnRegstred);
			GoogleCloudMessageService.instance.addEventListener("cloud_message_loaded", OnMessageLoaded);
		
			GoogleCloudMessageService.instance.InitPushNotifications();
			GoogleCloudMessageService.instance.RgisterDevice();
		}
	}
	
	private void OnRegFailed() {
		Util.Log("Reg Failed : GCM Registration failed :(");
	}
	
	private void OnRegstred() {
		Util.Log ("Regstred : GCM REG ID: " + GoogleCloudMessageService.instance.registrationId);
		// With no server address set, the id is only logged and nothing is sent.
		if(!string.IsNullOrEmpty (User.ipPushNotification)) {
			// platformId 2 marks Android; the iOS handler sends 1 for the same command.
			string url = User.ipPushNotification + "?command=register&platformId=2&udid=" + SystemInfo.deviceUniqueIdentifier
				+ "&bundleId=" + Constant.BUNDLE_ID + "&token=" + GoogleCloudMessageService.instance.registrationId;
			Util.Log (url);
			StartCoroutine(requets(url));
		}
	}
	
	private void OnMessageLoaded() {
		Util.Log ("Message Loaded : Last GCM Message: " + GoogleCloudMessageService.instance.lastMessage);
	}

	IEnumerator requets(string url) {
		WWW www = new WWW (url);
		yield return www;
        Util.Log ("=>> " + www.text);
    }
}
