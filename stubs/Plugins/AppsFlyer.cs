// Stand-in of the AppsFlyer tracking plug-in: logs its calls.
using UnityEngine;

public static class AppsFlyer
{
	public static void setAppsFlyerKey(string key) { Debug.Log("AppsFlyer key " + key); }
	public static void setAppID(string appId) { Debug.Log("AppsFlyer app id " + appId); }
	public static void setIsSandbox(bool sandbox) { Debug.Log("AppsFlyer sandbox " + sandbox); }
	public static void setIsDebug(bool debug) { Debug.Log("AppsFlyer debug " + debug); }
	/// <summary>
	/// Never calls callbackObject back, unlike the plug-in, which sends it the conversion data.
	/// </summary>
	public static void loadConversionData(string callbackObject, string callbackMethod, string callbackFailedMethod)
	{
		Debug.Log("AppsFlyer conversion data to " + callbackObject + "." + callbackMethod);
	}
	public static void trackAppLaunch() { Debug.Log("AppsFlyer app launch"); }
}
