// Stand-in of Unity's Application, PlayerPrefs (kept in a JSON file in the data folder), Resources
// (prefabs from Scenes.txt), Texture2D, WWW (a real HTTP GET) and the Android Java bridge (the device's
// storage, a folder in the data folder).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXWebPlayer, WindowsWebPlayer, WindowsEditor, IPhonePlayer, Android, WP8Player }

	public static class Application
	{
		/// <summary>The game is an Android game.</summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static string loadedLevelName { get { return Runtime.LoadedScene; } }
		public static bool isLoadingLevel { get { return Runtime.IsLoading; } }
		public static void LoadLevel(string name) { Runtime.RequestScene(name, null); }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation operation = new AsyncOperation();
			Runtime.RequestScene(name, operation);
			return operation;
		}
		public static AsyncOperation LoadLevelAsync(int index) { return LoadLevelAsync(Runtime.Scenes[index]); }
		/// <summary>
		/// Only prints the URL to the console, whereas Unity opens it in the device's browser.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
		public static void Quit() { Runtime.QuitRequested = true; }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values;
		static string loadedFrom;

		static string File_ { get { return Path.Combine(Runtime.DataFolder, "PlayerPrefs.json"); } }

		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (values == null || loadedFrom != File_) {
					loadedFrom = File_;
					values = File.Exists(File_) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(File_)) : new Dictionary<string, JsonElement>();
				}
				return values;
			}
		}

		static void Set(string key, object value)
		{
			Values[key] = JsonSerializer.SerializeToElement(value);
			// Every SetString and SetInt rewrites the JSON file at once, whereas Unity writes
			// PlayerPrefs to disk only on Save or when the application quits.
			Save();
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string def)
		{
			return HasKey(key) && Values[key].ValueKind == JsonValueKind.String ? Values[key].GetString() : def;
		}
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int def)
		{
			return HasKey(key) && Values[key].ValueKind == JsonValueKind.Number ? Values[key].GetInt32() : def;
		}
		public static void Save()
		{
			Directory.CreateDirectory(Runtime.DataFolder);
			File.WriteAllText(File_, JsonSerializer.Serialize(Values));
		}
	}

	public static class Resources
	{
		/// <summary>The prefab of that name from Scenes.txt; null when there is none.</summary>
		public static Object Load(string path) { return Runtime.LoadPrefab(path); }
	}

	public enum TextureFormat { RGB24 }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	/// <summary>A blank image: the pixels are not kept.</summary>
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		public void ReadPixels(Rect source, int x, int y) { }
		public void Apply() { }
	}

	/// <summary>A real HTTP GET through HttpClient, which honours the http_proxy setting.</summary>
	public class WWW : YieldInstruction
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
		readonly Task<HttpResponseMessage> request;
		byte[] body;
		string failure;

		public WWW(string url)
		{
			request = client.GetAsync(url);
		}

		public bool isDone { get { return request.IsCompleted; } }

		void Finish()
		{
			if (body != null || failure != null)
				return;
			try {
				HttpResponseMessage response = request.GetAwaiter().GetResult();
				body = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				if (!response.IsSuccessStatusCode)
					failure = (int)response.StatusCode + " " + response.ReasonPhrase;
			} catch (Exception e) {
				body = new byte[0];
				failure = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
		}

		public string error { get { Finish(); return failure; } }
		public string text { get { Finish(); return System.Text.Encoding.UTF8.GetString(body); } }
		/// <summary>
		/// Gives a new 1 by 1 texture whatever was downloaded, whereas Unity decodes the downloaded
		/// image into the texture.
		/// </summary>
		public Texture2D texture { get { Finish(); return new Texture2D(1, 1); } }
	}

	/// <summary>The device's Java side: android.os.Environment answers "mounted" and a storage folder in the data folder.</summary>
	public class AndroidJavaObject
	{
		protected readonly string className;
		/// <summary>
		/// The constructor arguments are dropped and no Java object is made, unlike Unity, which
		/// passes them to the Java constructor.
		/// </summary>
		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		public T Call<T>(string method, params object[] args)
		{
			if (method == "getAbsolutePath" && className == "java.io.File") {
				string folder = Path.Combine(Runtime.DataFolder, "sdcard");
				Directory.CreateDirectory(folder);
				return (T)(object)folder;
			}
			// Any other method throws NotSupportedException here, whereas Unity forwards the call
			// to the Java object.
			throw new NotSupportedException(className + "." + method + " is not in the device stand-in");
		}

		public T CallStatic<T>(string method, params object[] args)
		{
			if (className == "android.os.Environment" && method == "getExternalStorageState")
				return (T)(object)"mounted";
			if (className == "android.os.Environment" && method == "getExternalStorageDirectory")
				return (T)(object)new AndroidJavaObject("java.io.File");
			throw new NotSupportedException(className + "." + method + " is not in the device stand-in");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
