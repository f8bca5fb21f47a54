// Stand-in of the Facebook SDK (a sign-in service): FB.Init succeeds and a login answers as a
// logged-in user with a token.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public interface IResult
	{
		string Error { get; }
		bool Cancelled { get; }
		string RawResult { get; }
	}

	public interface ILoginResult : IResult
	{
		AccessToken AccessToken { get; }
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; private set; }
		public string TokenString { get; private set; }

		internal static AccessToken Make()
		{
			CurrentAccessToken = new AccessToken { TokenString = "fb-" + Guid.NewGuid().ToString("N") };
			return CurrentAccessToken;
		}
	}

	class LoginResult : ILoginResult
	{
		public string Error { get { return null; } }
		public bool Cancelled { get { return false; } }
		public string RawResult { get; set; }
		public AccessToken AccessToken { get; set; }
	}

	public static class FB
	{
		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

		/// <summary>
		/// Completes at once and never calls onHideUnity; the SDK initialises asynchronously.
		/// </summary>
		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
		{
			IsInitialized = true;
			if (onInitComplete != null)
				onInitComplete();
		}

		public static void ActivateApp() { Debug.Log("Facebook app activated"); }

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			// Permissions are ignored and no dialog shows: every login succeeds, never cancelled
			// or failed.
			AccessToken token = AccessToken.Make();
			callback(new LoginResult { AccessToken = token, RawResult = "{\"access_token\":\"" + token.TokenString + "\"}" });
		}
	}
}
