// Replacement of the Electroserver5 requests, responses and events the client uses.
using System.Collections.Generic;

namespace Electrotank.Electroserver5.Api
{
	public enum MessageType
	{
		PluginRequest, LoginRequest, PingRequest, JoinRoomRequest, LeaveRoomRequest, CreateRoomRequest,
		QuickJoinGameRequest, JoinGameRequest, LogOutRequest, PublicMessageRequest, PrivateMessageRequest,
		PluginMessageEvent, PublicMessageEvent, PrivateMessageEvent, JoinRoomEvent, LeaveRoomEvent,
		ConnectionResponse, ConnectionClosedEvent, ServerKickUserEvent, UserEvictedFromRoomEvent,
		PingResponse, GenericErrorResponse
	}

	public enum ErrorType
	{
		ServerError, UserLogOutRequested, UserAlreadyInRoom
	}

	public abstract class EsMessage
	{
		public MessageType MessageType { get { return (MessageType)System.Enum.Parse(typeof(MessageType), GetType().Name); } }
	}

	public class PluginRequest : EsMessage
	{
		public string PluginName { get; set; }
		public int ZoneId { get; set; }
		public int RoomId { get; set; }
		public EsObject Parameters { get; set; }
	}

	public class LoginRequest : EsMessage
	{
		public string UserName { get; set; }
		public string Password { get; set; }
		public Dictionary<string, EsObject> UserVariables { get; set; }
	}

	public class PingRequest : EsMessage { }

	public class LogOutRequest : EsMessage { }

	public class JoinRoomRequest : EsMessage
	{
		public int ZoneId { get; set; }
		public int RoomId { get; set; }
		public string ZoneName { get; set; }
		public string RoomName { get; set; }
	}

	public class LeaveRoomRequest : EsMessage
	{
		public int ZoneId { get; set; }
		public int RoomId { get; set; }
	}

	public class PluginListEntry
	{
		public string ExtensionName { get; set; }
		public string PluginHandle { get; set; }
		public string PluginName { get; set; }
	}

	public class CreateRoomRequest : EsMessage
	{
		public string RoomName { get; set; }
		public string ZoneName { get; set; }
		public List<PluginListEntry> Plugins { get; set; }
	}

	public class QuickJoinGameRequest : EsMessage
	{
		public string GameType { get; set; }
		public string ZoneName { get; set; }
		public string Password { get; set; }
		public EsObject GameDetails { get; set; }
		public bool CreateOnly { get; set; }
	}

	public class JoinGameRequest : EsMessage
	{
		public int GameId { get; set; }
		public string Password { get; set; }
	}

	public class PublicMessageRequest : EsMessage
	{
		public int ZoneId { get; set; }
		public int RoomId { get; set; }
		public string Message { get; set; }
	}

	public class PrivateMessageRequest : EsMessage
	{
		public string[] UserNames { get; set; }
		public string Message { get; set; }
	}

	public class PluginMessageEvent : EsMessage
	{
		public string PluginName { get; set; }
		public EsObject Parameters { get; set; }
	}

	public class PublicMessageEvent : EsMessage
	{
		public string UserName { get; set; }
		public string Message { get; set; }
	}

	public class PrivateMessageEvent : EsMessage
	{
		public string UserName { get; set; }
		public string Message { get; set; }
	}

	public class JoinRoomEvent : EsMessage
	{
		public int ZoneId { get; set; }
		public int RoomId { get; set; }
	}

	public class LeaveRoomEvent : EsMessage { }

	public class ConnectionResponse : EsMessage
	{
		public bool Successful { get; set; }
	}

	public class ConnectionClosedEvent : EsMessage { }

	public class ServerKickUserEvent : EsMessage
	{
		public ErrorType Error { get; set; }
		public EsObject EsObject { get; set; }
	}

	public class UserEvictedFromRoomEvent : EsMessage
	{
		public string UserName { get; set; }
		public string Reason { get; set; }
	}

	public class PingResponse : EsMessage { }

	public class GenericErrorResponse : EsMessage
	{
		public ErrorType ErrorType { get; set; }
	}
}
