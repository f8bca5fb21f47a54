/*
 * Initializes the Facebook SDK on start, then logs an app activation and saves a flag in
 * PlayerPrefs once initialization completes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;

public class FacebookTracking : MonoBehaviour {

	// Use this for initialization
	void Start () {
        FB.Init(onInitComplete, onHideUnity);
    }

    IEnumerator FacebookActiveApp()
    {
        yield return null;
        FB.Init(onInitComplete, onHideUnity);
    }

    void onInitComplete()
    {
        Facebook.Unity.FB.ActivateApp();
        // Stored as 1 so that other code can read the flag with PlayerPrefs.GetInt.
        PlayerPrefs.SetInt("activedAppToFacebook", 1);
    }

    void onHideUnity(bool isUnityHiden)
    {

    }
}
