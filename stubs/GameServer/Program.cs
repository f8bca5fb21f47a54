// Stand-in of the game server's console: starts GameServer on 127.0.0.1 (HTTP 8089, Electroserver 9899)
// and passes each line of stdin to it (send <PluginName> <json>, event <EventType> <json>, close).
using System;
using System.IO;

namespace GameServerStandIn
{
	class Program
	{
		static void Main(string[] args)
		{
			string replies = Path.Combine(AppContext.BaseDirectory, "replies.json");
			for (int i = 0; i + 1 < args.Length; i++)
				if (args[i] == "--replies")
					replies = args[i + 1];
			GameServer server = new GameServer(8089, 9899, Path.Combine(AppContext.BaseDirectory, "www"), replies);
			server.Start();
			Console.WriteLine("game server: HTTP on 127.0.0.1:8089, Electroserver on 127.0.0.1:9899, replies " + replies);
			string line;
			while ((line = Console.ReadLine()) != null) {
				try {
					server.Command(line);
				} catch (Exception e) {
					Console.WriteLine("error: " + e.Message);
				}
			}
			// stdin may end early when the server runs in the background: keep serving.
			System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
		}
	}
}
