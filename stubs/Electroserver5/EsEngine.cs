// Replacement of the Electroserver5 client engine: a TCP connection to the first available connection,
// sending and receiving EsCodec frames; with QueueDispatchType.External the events wait for Dispatch().
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using Electrotank.Electroserver5.Api;

namespace Electrotank.Electroserver5.Core
{
	public class ElectroServer
	{
		public EsEngine Engine { get; private set; }

		public ElectroServer()
		{
			Engine = new EsEngine();
		}
	}

	public class Server
	{
		internal readonly List<AvailableConnection> connections = new List<AvailableConnection>();

		public Server(string id)
		{
		}

		public void AddAvailableConnection(AvailableConnection connection)
		{
			connections.Add(connection);
		}
	}

	public class AvailableConnection
	{
		public enum TransportType { BinaryTCP }

		public string Host { get; private set; }
		public int Port { get; private set; }

		public AvailableConnection(string host, int port, TransportType transport)
		{
			Host = host;
			Port = port;
		}
	}

	public class EsEngine
	{
		public enum QueueDispatchType { Internal, External }

		public delegate void EsDelegate<T>(T message);

		public event EsDelegate<ServerKickUserEvent> ServerKickUserEvent;
		public event EsDelegate<UserEvictedFromRoomEvent> UserEvictedFromRoomEvent;
		public event EsDelegate<PluginMessageEvent> PluginMessageEvent;
		public event EsDelegate<JoinRoomEvent> JoinRoomEvent;
		public event EsDelegate<ConnectionClosedEvent> ConnectionClosedEvent;
		public event EsDelegate<PrivateMessageEvent> PrivateMessageEvent;
		public event EsDelegate<PublicMessageEvent> PublicMessageEvent;
		public event EsDelegate<PingResponse> PingResponse;
		public event EsDelegate<LeaveRoomEvent> LeaveRoomEvent;
		public event EsDelegate<GenericErrorResponse> GenericErrorResponse;
		public event EsDelegate<ConnectionResponse> ConnectionResponse;

		public QueueDispatchType Queueing { get; set; }

		readonly List<Server> servers = new List<Server>();
		readonly ConcurrentQueue<EsMessage> queue = new ConcurrentQueue<EsMessage>();
		TcpClient client;
		NetworkStream stream;
		int closed;

		public bool Connected { get { return stream != null && closed == 0; } }

		public void AddServer(Server server)
		{
			servers.Add(server);
		}

		/// <summary>Blocks until the connection is made or refused; either way a ConnectionResponse follows.</summary>
		public void Connect()
		{
			AvailableConnection target = servers[0].connections[0];
			try {
				client = new TcpClient();
				client.Connect(target.Host, target.Port);
				stream = client.GetStream();
			} catch (Exception) {
				Receive(new ConnectionResponse { Successful = false });
				return;
			}
			Receive(new ConnectionResponse { Successful = true });
			new Thread(ReadLoop) { IsBackground = true }.Start();
		}

		void ReadLoop()
		{
			try {
				EsMessage message;
				while ((message = EsCodec.Read(stream)) != null)
					Receive(message);
			} catch (Exception) {
			}
			Dropped();
		}

		void Dropped()
		{
			if (Interlocked.Exchange(ref closed, 1) == 0)
				Receive(new ConnectionClosedEvent());
		}

		public void Send(EsMessage message)
		{
			try {
				EsCodec.Write(stream, message);
			} catch (Exception) {
				Close();
			}
		}

		public void Close()
		{
			if (client != null)
				client.Close();
			Dropped();
		}

		void Receive(EsMessage message)
		{
			if (Queueing == QueueDispatchType.External)
				queue.Enqueue(message);
			else
				Raise(message);
		}

		/// <summary>Runs the queued events on the caller's thread.</summary>
		public void Dispatch()
		{
			EsMessage message;
			while (queue.TryDequeue(out message))
				Raise(message);
		}

		void Raise(EsMessage message)
		{
			switch (message.MessageType) {
			case MessageType.ServerKickUserEvent: Fire(ServerKickUserEvent, message); break;
			case MessageType.UserEvictedFromRoomEvent: Fire(UserEvictedFromRoomEvent, message); break;
			case MessageType.PluginMessageEvent: Fire(PluginMessageEvent, message); break;
			case MessageType.JoinRoomEvent: Fire(JoinRoomEvent, message); break;
			case MessageType.ConnectionClosedEvent: Fire(ConnectionClosedEvent, message); break;
			case MessageType.PrivateMessageEvent: Fire(PrivateMessageEvent, message); break;
			case MessageType.PublicMessageEvent: Fire(PublicMessageEvent, message); break;
			case MessageType.PingResponse: Fire(PingResponse, message); break;
			case MessageType.LeaveRoomEvent: Fire(LeaveRoomEvent, message); break;
			case MessageType.GenericErrorResponse: Fire(GenericErrorResponse, message); break;
			case MessageType.ConnectionResponse: Fire(ConnectionResponse, message); break;
			}
		}

		static void Fire<T>(EsDelegate<T> handler, EsMessage message) where T : EsMessage
		{
			if (handler != null)
				handler((T)message);
		}
	}
}
