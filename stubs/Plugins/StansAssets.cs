// Stand-in of Stan's Assets (the Android/iOS native plug-ins): singletons, the event dispatcher,
// Google Cloud Messaging registration, and the device's notification controller.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CEvent
{
	public string name;
	public object data;
	public CEvent(string name, object data) { this.name = name; this.data = data; }
}

public class SA_Singleton<T> where T : new()
{
	static T instance_;
	public static T instance { get { if (instance_ == null) instance_ = new T(); return instance_; } }
}

public class EventDispatcher
{
	readonly Dictionary<string, List<Delegate>> listeners = new Dictionary<string, List<Delegate>>();

	public void addEventListener(string eventName, EventHandlerFunction handler) { Listeners(eventName).Add(handler); }
	public void addEventListener(string eventName, DataEventHandlerFunction handler) { Listeners(eventName).Add(handler); }
	public void removeEventListener(string eventName, EventHandlerFunction handler) { Listeners(eventName).Remove(handler); }
	public void removeEventListener(string eventName, DataEventHandlerFunction handler) { Listeners(eventName).Remove(handler); }

	List<Delegate> Listeners(string eventName)
	{
		if (!listeners.ContainsKey(eventName))
			listeners[eventName] = new List<Delegate>();
		return listeners[eventName];
	}

	public void dispatch(string eventName, object data = null)
	{
		foreach (Delegate d in Listeners(eventName).ToArray()) {
			if (d is EventHandlerFunction)
				((EventHandlerFunction)d)();
			else
				((DataEventHandlerFunction)d)(new CEvent(eventName, data));
		}
	}
}

public class GoogleCloudMessageService : EventDispatcher
{
	public static GoogleCloudMessageService instance { get { return SA_Singleton<GoogleCloudMessageService>.instance; } }
	public string registrationId { get; private set; }
	public string lastMessage { get; private set; }

	public void InitPushNotifications() { }

	/// <summary>Registers with a generated id, which arrives a second later as from Google's servers.</summary>
	public void RgisterDevice()
	{
		GameObject go = new GameObject("GoogleCloudMessageService");
		UnityEngine.Object.DontDestroyOnLoad(go);
		go.AddComponent<GcmRegistration>();
	}

	class GcmRegistration : MonoBehaviour
	{
		IEnumerator Start()
		{
			yield return new WaitForSeconds(1);
			instance.registrationId = "gcm-" + Guid.NewGuid().ToString("N");
			instance.dispatch("cloud_message_service_registration_recived");
			Destroy(gameObject);
		}
	}
}

public class IOSNotificationDeviceToken
{
	public string tokenString;
}

public class IOSNotificationController : EventDispatcher
{
	public static IOSNotificationController instance { get { return SA_Singleton<IOSNotificationController>.instance; } }

	public void RequestNotificationPermissions() { Debug.Log("iOS notification permissions requested"); }
}

namespace SA.Common.Models
{
	// The namespace of Stan's Assets' models; LoginVC names it.
	class Namespace { }
}

namespace SA.Common.Pattern
{
	// The namespace of Stan's Assets' patterns; LoginVC names it.
	class Namespace { }
}

/// <summary>The device's Google accounts: one a line in accounts.txt in the device folder (Runtime.DataFolder);
/// a device without the file has one account, written there so it can be changed.</summary>
public class GooglePlayManager : EventDispatcher
{
	public List<string> deviceGoogleAccountList = new List<string>();

	public void RetrieveDeviceGoogleAccounts()
	{
		string file = System.IO.Path.Combine(Runtime.DataFolder, "accounts.txt");
		if (!System.IO.File.Exists(file)) {
			System.IO.Directory.CreateDirectory(Runtime.DataFolder);
			System.IO.File.WriteAllText(file, "player." + SystemInfo.deviceUniqueIdentifier.Substring(0, 8) + "@gmail.example\n");
		}
		deviceGoogleAccountList = new List<string>(System.Array.FindAll(System.IO.File.ReadAllLines(file), l => l.Trim() != ""));
		dispatch("availablee_device_accounts_loaded");
	}
}

/// <summary>A native Android dialog: printed.</summary>
public class AndroidMessage
{
	public static AndroidMessage Create(string title, string message)
	{
		Console.WriteLine("[Android dialog] " + title + ": " + message);
		return new AndroidMessage();
	}
}
