// Stand-in of the Unity player's input: the commands that play a user's part, between frames.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace UnityPlayer
{
	public static class Commands
	{
		/// <summary>Runs one command line; returns the seconds to wait, or -1 to quit.</summary>
		public static float Run(string line)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 2);
			string rest = words.Length > 1 ? words[1].Trim() : "";
			try {
				switch (words[0]) {
				case "":
					return 0;
				case "scene":
					Console.WriteLine(Application.loadedLevelName);
					return 0;
				case "show":
					Show(rest);
					return 0;
				case "click":
					Click(Required(rest));
					return 0;
				case "call":
					Call(rest.Split(' '));
					return 0;
				case "type":
					string[] parts = rest.Split(new[] { ' ' }, 2);
					Required(parts[0]).GetComponent<UIInput>().value = parts.Length > 1 ? parts[1] : "";
					return 0;
				case "wait":
					return float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture);
				case "quit":
					return -1;
				default:
					Console.WriteLine("commands: scene | show [path] | click <path> | call <Type> <method> [args] | type <path> <text> | wait <seconds> | quit");
					return 0;
				}
			} catch (Exception e) {
				Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
				return 0;
			}
		}

		static GameObject Required(string path)
		{
			GameObject go = GameObject.Find(path);
			if (go == null)
				throw new ArgumentException("no active object " + path);
			return go;
		}

		static void Show(string path)
		{
			foreach (var kv in Runtime.ActiveObjects(path == "" ? null : Required(path)))
				Console.WriteLine(kv.Key + Describe(kv.Value));
		}

		/// <summary>The text of a UILabel, the value of a UIInput, a UISprite's and a UIButton's sprite, a UISlider's value.</summary>
		static string Describe(GameObject go)
		{
			string text = "";
			foreach (Component c in go.GetComponents<Component>()) {
				if (c is UILabel)
					text += " \"" + ((UILabel)c).text + "\"";
				else if (c is UIInput)
					text += " [" + ((UIInput)c).value + "]";
				else if (c is UISprite)
					text += " <" + ((UISprite)c).spriteName + ">";
				else if (c is UIButton)
					text += " (" + ((UIButton)c).normalSprite + ")";
				else if (c is UISlider)
					text += " =" + ((UISlider)c).value;
			}
			return text;
		}

		/// <summary>An NGUI click: UIButton.current is set, its onClick delegates run, OnClick goes to the object's scripts.</summary>
		public static void Click(GameObject go)
		{
			UIButton button = go.GetComponents<UIButton>().FirstOrDefault();
			UIButton.current = button;
			if (button != null)
				EventDelegate.Execute(button.onClick);
			// The click goes straight to the object found by path, with no collider or touch
			// position involved, whereas NGUI's UICamera picks the clicked object by a raycast.
			go.SendMessage("OnClick");
			UIButton.current = null;
		}

		static void Call(string[] args)
		{
			Type type = Runtime.FindType(args[0]);
			MonoBehaviour target = Runtime.ActiveObjects(null).SelectMany(kv => kv.Value.GetComponents<MonoBehaviour>())
				.FirstOrDefault(b => type.IsInstanceOfType(b) && b.enabled);
			if (target == null)
				throw new ArgumentException("no active " + args[0]);
			string[] values = args.Skip(2).ToArray();
			MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public)
				.FirstOrDefault(m => m.Name == args[1] && m.GetParameters().Length == values.Length);
			if (method == null)
				throw new ArgumentException(args[0] + " has no public " + args[1] + " with " + values.Length + " arguments");
			object[] parameters = method.GetParameters().Select((p, i) => Convert(values[i], p.ParameterType)).ToArray();
			object result = method.Invoke(target, parameters);
			if (result is System.Collections.IEnumerator)
				target.StartCoroutine((System.Collections.IEnumerator)result);
		}

		static object Convert(string value, Type type)
		{
			if (type == typeof(GameObject))
				return Required(value);
			if (type == typeof(string))
				return value;
			return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
