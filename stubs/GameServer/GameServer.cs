// Stand-in of the game server: answers HTTP GETs from files (also as a proxy) and speaks the Electroserver
// protocol (EsCodec) with no game rules: protocol-level answers, a replies file, and pushed events.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using Electrotank.Electroserver5.Api;
using Electrotank.Electroserver5.Core;

namespace GameServerStandIn
{
	public class GameServer
	{
		class Client
		{
			public Stream Stream;
			public TcpClient Tcp;
			public string UserName = "";
			public HashSet<string> Rooms = new HashSet<string>();
			public int[] NamedRoom = { 0, 0 };
		}

		readonly TcpListener http;
		readonly TcpListener es;
		readonly string www;
		readonly JsonArray rules;
		readonly List<Client> clients = new List<Client>();
		readonly Dictionary<string, int[]> namedRooms = new Dictionary<string, int[]>();
		int nextId = 100;

		/// <summary>Every request received, one line each (type and parameters as plain JSON).</summary>
		public readonly List<string> Log = new List<string>();

		public int HttpPort { get { return ((IPEndPoint)http.LocalEndpoint).Port; } }
		public int EsPort { get { return ((IPEndPoint)es.LocalEndpoint).Port; } }

		/// <summary>Port 0 takes a free port.</summary>
		public GameServer(int httpPort, int esPort, string wwwFolder, string repliesFile)
		{
			http = new TcpListener(IPAddress.Loopback, httpPort);
			es = new TcpListener(IPAddress.Loopback, esPort);
			www = wwwFolder;
			rules = repliesFile != null && File.Exists(repliesFile) ? JsonNode.Parse(File.ReadAllText(repliesFile)).AsArray() : new JsonArray();
		}

		public void Start()
		{
			http.Start();
			es.Start();
			new Thread(() => Accept(http, ServeHttp)) { IsBackground = true }.Start();
			new Thread(() => Accept(es, ServeEs)) { IsBackground = true }.Start();
		}

		public void Stop()
		{
			http.Stop();
			es.Stop();
			lock (clients)
				foreach (Client c in clients.ToArray())
					c.Tcp.Close();
		}

		static void Accept(TcpListener listener, Action<TcpClient> serve)
		{
			try {
				while (true) {
					TcpClient tcp = listener.AcceptTcpClient();
					new Thread(() => serve(tcp)) { IsBackground = true }.Start();
				}
			} catch (SocketException) {
			} catch (ObjectDisposedException) {
			}
		}

		void ServeHttp(TcpClient tcp)
		{
			using (tcp) {
				try {
					NetworkStream stream = tcp.GetStream();
					StreamReader reader = new StreamReader(stream, Encoding.ASCII);
					string[] first = (reader.ReadLine() ?? "").Split(' ');
					while (!string.IsNullOrEmpty(reader.ReadLine())) {
					}
					// "GET http://host/path?query HTTP/1.1" through a proxy, "GET /path HTTP/1.1" directly.
					string target = first.Length > 1 ? first[1] : "/";
					string path = target.StartsWith("/") ? target : new Uri(target).AbsolutePath;
					path = Uri.UnescapeDataString(path.Split('?')[0]).TrimStart('/');
					string file = Path.GetFullPath(Path.Combine(www, path));
					bool found = first[0] == "GET" && file.StartsWith(Path.GetFullPath(www)) && File.Exists(file);
					Console.WriteLine("http GET " + target + (found ? " 200" : " 404"));
					byte[] body = found ? File.ReadAllBytes(file) : Encoding.UTF8.GetBytes("not found");
					string head = "HTTP/1.1 " + (found ? "200 OK" : "404 Not Found") + "\r\nContent-Type: "
						+ (file.EndsWith(".json") ? "application/json" : "text/plain") + "; charset=utf-8\r\nContent-Length: "
						+ body.Length + "\r\nConnection: close\r\n\r\n";
					stream.Write(Encoding.ASCII.GetBytes(head));
					stream.Write(body);
				} catch (IOException) {
				}
			}
		}

		void ServeEs(TcpClient tcp)
		{
			Client client = new Client { Tcp = tcp, Stream = tcp.GetStream() };
			lock (clients)
				clients.Add(client);
			try {
				EsMessage request;
				while ((request = EsCodec.Read(client.Stream)) != null)
					lock (clients)
						Handle(client, request);
			} catch (Exception e) {
				if (!(e is IOException))
					Console.WriteLine("error: " + e.Message);
			}
			lock (clients)
				clients.Remove(client);
			tcp.Close();
		}

		void Handle(Client client, EsMessage request)
		{
			JsonObject json = EsCodec.ToJson(request, false);
			string line = json.ToJsonString(new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
			Console.WriteLine("request " + line);
			Log.Add(line);

			if (request is LoginRequest)
				client.UserName = ((LoginRequest)request).UserName;
			else if (request is PingRequest)
				Send(client, new PingResponse());
			else if (request is LogOutRequest)
				Send(client, new ServerKickUserEvent { Error = ErrorType.UserLogOutRequested });
			else if (request is JoinRoomRequest) {
				JoinRoomRequest join = (JoinRoomRequest)request;
				Join(client, join.RoomName == null ? new[] { join.ZoneId, join.RoomId } : client.NamedRoom = Named(join.ZoneName + "/" + join.RoomName));
			} else if (request is QuickJoinGameRequest || request is JoinGameRequest || request is CreateRoomRequest)
				Join(client, new[] { nextId++, nextId++ });
			else if (request is LeaveRoomRequest) {
				LeaveRoomRequest leave = (LeaveRoomRequest)request;
				client.Rooms.Remove(leave.ZoneId + "/" + leave.RoomId);
				Send(client, new LeaveRoomEvent());
			} else if (request is PublicMessageRequest) {
				PublicMessageRequest chat = (PublicMessageRequest)request;
				foreach (Client c in clients.Where(c => c.Rooms.Contains(chat.ZoneId + "/" + chat.RoomId)))
					Send(c, new PublicMessageEvent { UserName = client.UserName, Message = chat.Message });
			} else if (request is PrivateMessageRequest) {
				PrivateMessageRequest chat = (PrivateMessageRequest)request;
				foreach (Client c in clients.Where(c => chat.UserNames.Contains(c.UserName)))
					Send(c, new PrivateMessageEvent { UserName = client.UserName, Message = chat.Message });
			}
			Reply(client, json);
		}

		int[] Named(string name)
		{
			if (!namedRooms.ContainsKey(name))
				namedRooms[name] = new[] { nextId++, nextId++ };
			return namedRooms[name];
		}

		void Join(Client client, int[] ids)
		{
			client.Rooms.Add(ids[0] + "/" + ids[1]);
			Send(client, new JoinRoomEvent { ZoneId = ids[0], RoomId = ids[1] });
		}

		/// <summary>
		/// The first rule of the replies file that matches: {"when": {"type": ..., key: value or "*"}, "send": [event, ...]}.
		/// A key matches a field of the request at any depth (its parameters, a user variable's name);
		/// "${key}" in an event is filled from the request, "${me}" with the login name of the client,
		/// "${namedZone}" and "${namedRoom}" with the ids of the room it last joined by name (a game's room).
		/// </summary>
		void Reply(Client client, JsonObject request)
		{
			Dictionary<string, JsonNode> fields = new Dictionary<string, JsonNode>();
			Flatten(request, fields);
			if (!fields.ContainsKey("me"))
				fields["me"] = client.UserName;
			fields["namedZone"] = client.NamedRoom[0];
			fields["namedRoom"] = client.NamedRoom[1];
			foreach (JsonNode rule in rules) {
				bool match = rule["when"].AsObject().All(kv => fields.ContainsKey(kv.Key)
					&& (Text(kv.Value) == "*" || Text(fields[kv.Key]) == Text(kv.Value)));
				if (!match)
					continue;
				foreach (JsonNode template in rule["send"].AsArray()) {
					string text = template.ToJsonString();
					foreach (var kv in fields) {
						// "${key}" as a whole value keeps the field's type; inside a text it gives the text.
						text = text.Replace("\"${" + kv.Key + "}\"", kv.Value == null ? "null" : kv.Value.ToJsonString());
						text = text.Replace("${" + kv.Key + "}", JsonEncodedText.Encode(Text(kv.Value)).ToString());
					}
					Send(client, EsCodec.FromJson(JsonNode.Parse(text).AsObject(), false));
				}
				return;
			}
		}

		static void Flatten(JsonNode node, Dictionary<string, JsonNode> fields)
		{
			if (node is JsonObject) {
				foreach (var kv in node.AsObject()) {
					if (!fields.ContainsKey(kv.Key))
						fields[kv.Key] = kv.Value is JsonValue ? kv.Value.DeepClone() : "";
					Flatten(kv.Value, fields);
				}
			} else if (node is JsonArray) {
				foreach (JsonNode item in node.AsArray())
					Flatten(item, fields);
			}
		}

		static string Text(JsonNode value)
		{
			return value == null ? "" : value.GetValueKind() == JsonValueKind.String ? (string)value : value.ToJsonString();
		}

		void Send(Client client, EsMessage message)
		{
			try {
				EsCodec.Write(client.Stream, message);
			} catch (IOException) {
			} catch (ObjectDisposedException) {
			}
		}

		/// <summary>A console line: send PluginName {json} | event EventType {json} | close.</summary>
		public void Command(string line)
		{
			string[] parts = line.Trim().Split(new[] { ' ' }, 3);
			EsMessage message;
			if (parts[0] == "close") {
				lock (clients)
					foreach (Client c in clients.ToArray())
						c.Tcp.Close();
				return;
			} else if (parts[0] == "send" && parts.Length == 3) {
				message = new PluginMessageEvent { PluginName = parts[1], Parameters = EsCodec.FromPlain(JsonNode.Parse(parts[2]).AsObject()) };
			} else if (parts[0] == "event" && parts.Length >= 2) {
				JsonObject json = parts.Length == 3 ? JsonNode.Parse(parts[2]).AsObject() : new JsonObject();
				json["type"] = parts[1];
				message = EsCodec.FromJson(json, false);
			} else {
				if (parts[0] != "")
					Console.WriteLine("commands: send <PluginName> <json> | event <EventType> <json> | close");
				return;
			}
			lock (clients)
				foreach (Client c in clients)
					Send(c, message);
		}
	}
}
