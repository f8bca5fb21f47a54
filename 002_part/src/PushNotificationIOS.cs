/*
 * On iPhone, asks for notification permissions and handles device-token events by registering the
 * token with the push server using platformId 1. The request runs in the requets coroutine, and
 * its reply is logged.
 */
using UnityEngine;
using System.Collections;

public class PushNotificationIOS : MonoBehaviour {

	int lastNotificationId;

	// Use this for initialization
	void Start () {

		// Keeps this object and its handlers alive when scenes change.
		DontDestroyOnLoad (gameObject);

		if(Application.platform == RuntimePlatform.IPhonePlayer) {
			
			IOSNotificationController.instance.RequestNotificationPermissions();
			RegisterDevice();
		}
	}

	private void RegisterDevice() {
	}

	private void OnTokenReceived(CEvent e ) {
		// The as cast yields null if the event data is not a device token.
		IOSNotificationDeviceToken token =  e.data as IOSNotificationDeviceToken;
		Util.Log ("OnTokenReceived");
		if(!string.IsNullOrEmpty (User.ipPushNotification)) {
			string url = User.ipPushNotification + "?command=register&platformId=1&udid=" + SystemInfo.deviceUniqueIdentifier
				+ "&bundleId=" + Constant.BUNDLE_ID + "&token=" + token.tokenString;
			StartCoroutine(requets(url));
			// The listener is removed only after a request has been sent, so without a server
			// address later token events still run this handler.
			IOSNotificationController.instance.removeEventListener("device_token_received", OnTokenReceived);
		}
	}

	IEnumerator requets(string url) {
		WWW www = new WWW (url);
		yield return www;
        Util.Log ("=>> " + www.text);
    }
}
