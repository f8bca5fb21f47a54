// Stand-in of the Unity player: loads Scenes.txt and the CardClub scripts, starts Loadding (or the scene
// named on the command line), runs about 30 frames a second and, between frames, the commands read from
// stdin: scene, show [path], click <path>, call <Type> <method> [args], type <path> <text>, wait <s>, quit.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;

namespace UnityPlayer
{
	class Program
	{
		static int Main(string[] args)
		{
			Console.OutputEncoding = System.Text.Encoding.UTF8;
			Runtime.Init(Path.Combine(AppContext.BaseDirectory, "Scenes.txt"), typeof(Loadding).Assembly, typeof(UIWidget).Assembly);
			Runtime.LoadScene(args.Length > 0 ? args[0] : Runtime.Scenes[0]);

			BlockingCollection<string> lines = new BlockingCollection<string>();
			new Thread(() => {
				string line;
				while ((line = Console.ReadLine()) != null)
					lines.Add(line);
				lines.CompleteAdding();
			}) { IsBackground = true }.Start();

			DateTime last = DateTime.UtcNow;
			DateTime waitUntil = DateTime.MinValue;
			while (!Runtime.QuitRequested) {
				DateTime now = DateTime.UtcNow;
				Runtime.Frame((float)(now - last).TotalSeconds);
				last = now;
				Thread.Sleep(33);
				if (DateTime.UtcNow < waitUntil)
					continue;
				string command;
				while (lines.TryTake(out command)) {
					float seconds = Commands.Run(command);
					if (seconds < 0)
						return 0;
					if (seconds > 0) {
						waitUntil = DateTime.UtcNow.AddSeconds(seconds);
						break;
					}
				}
				if (lines.IsCompleted && DateTime.UtcNow >= waitUntil)
					return 0;
			}
			return 0;
		}
	}
}
