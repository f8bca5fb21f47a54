/*
 * Keeps this object alive across scene loads and sets up AppsFlyer: key, app ID, sandbox and debug
 * flags, and conversion-data callbacks, then reports the app launch last, after all the setup
 * calls.
 */
using UnityEngine;

public class StartUp : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		
		DontDestroyOnLoad(this.gameObject);
        AppsFlyer.setAppsFlyerKey(Constant.APPFLYKEY);
        AppsFlyer.setAppID(Constant.BUNDLE_ID);
        AppsFlyer.setIsSandbox(true);
        AppsFlyer.setIsDebug (true);
		AppsFlyer.loadConversionData("AppsFlyerTrackerCallbacks", "didReceiveConversionData", "didReceiveConversionDataWithError");
		AppsFlyer.trackAppLaunch();
	}	
    
	/// <summary>
	/// When called with conversion data, it only logs that data through Util.Log.
	/// </summary>
	public void didReceiveConversionData(string conversionData) 
	{
		Util.Log("AppsFlyerTrackerCallbacks:: got conversion data = " + conversionData );
	}
}
