// Replacement of the Electroserver5 wire format: each message is a 4-byte big-endian length and UTF-8 JSON
// {"type": name, fields...}; EsObject values keep their types as [code, value] (i s b o I O). The plain
// mapping (string, integer, true/false, object, [ints], [objects]) serves the server stand-in's console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using Electrotank.Electroserver5.Api;

namespace Electrotank.Electroserver5.Core
{
	public static class EsCodec
	{
		public static void Write(Stream stream, EsMessage message)
		{
			byte[] body = Encoding.UTF8.GetBytes(ToJson(message, true).ToJsonString());
			byte[] frame = new byte[4 + body.Length];
			frame[0] = (byte)(body.Length >> 24);
			frame[1] = (byte)(body.Length >> 16);
			frame[2] = (byte)(body.Length >> 8);
			frame[3] = (byte)body.Length;
			body.CopyTo(frame, 4);
			lock (stream)
				stream.Write(frame, 0, frame.Length);
		}

		/// <summary>Returns null at the end of the stream.</summary>
		public static EsMessage Read(Stream stream)
		{
			byte[] head = ReadExactly(stream, 4);
			if (head == null)
				return null;
			byte[] body = ReadExactly(stream, (head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3]);
			if (body == null)
				return null;
			return FromJson(JsonNode.Parse(Encoding.UTF8.GetString(body)).AsObject(), true);
		}

		static byte[] ReadExactly(Stream stream, int count)
		{
			byte[] buffer = new byte[count];
			int done = 0;
			while (done < count) {
				int n = stream.Read(buffer, done, count - done);
				if (n <= 0)
					return null;
				done += n;
			}
			return buffer;
		}

		public static JsonObject ToJson(EsMessage message, bool typed)
		{
			JsonObject json = new JsonObject();
			json["type"] = message.GetType().Name;
			foreach (var property in message.GetType().GetProperties()) {
				object value = property.GetValue(message);
				if (property.Name != "MessageType" && value != null)
					json[property.Name] = Value(value, typed);
			}
			return json;
		}

		static JsonNode Value(object value, bool typed)
		{
			if (value is EsObject)
				return typed ? Typed((EsObject)value) : Plain((EsObject)value);
			if (value is Dictionary<string, EsObject>) {
				JsonObject map = new JsonObject();
				foreach (var kv in (Dictionary<string, EsObject>)value)
					map[kv.Key] = Value(kv.Value, typed);
				return map;
			}
			if (value is Enum)
				return value.ToString();
			if (value is IList && !(value is string[])) {
				JsonArray list = new JsonArray();
				foreach (object item in (IList)value)
					list.Add(JsonSerializer.SerializeToNode(item, item.GetType()));
				return list;
			}
			return JsonSerializer.SerializeToNode(value, value.GetType());
		}

		public static EsMessage FromJson(JsonObject json, bool typed)
		{
			Type type = typeof(EsMessage).Assembly.GetType("Electrotank.Electroserver5.Api." + (string)json["type"]);
			if (type == null || !typeof(EsMessage).IsAssignableFrom(type))
				throw new ArgumentException("no message type " + json["type"]);
			EsMessage message = (EsMessage)Activator.CreateInstance(type);
			foreach (var kv in json) {
				var property = type.GetProperty(kv.Key);
				if (kv.Key == "type" || property == null || kv.Value == null)
					continue;
				Type t = property.PropertyType;
				object value;
				if (t == typeof(EsObject))
					value = typed ? FromTyped(kv.Value.AsObject()) : FromPlain(kv.Value.AsObject());
				else if (t == typeof(Dictionary<string, EsObject>))
					value = kv.Value.AsObject().ToDictionary(p => p.Key, p => typed ? FromTyped(p.Value.AsObject()) : FromPlain(p.Value.AsObject()));
				else if (t.IsEnum)
					value = Enum.Parse(t, (string)kv.Value);
				else
					value = kv.Value.Deserialize(t);
				property.SetValue(message, value);
			}
			return message;
		}

		static JsonObject Typed(EsObject es)
		{
			JsonObject json = new JsonObject();
			foreach (var kv in es.values) {
				object v = kv.Value;
				string code = v is int ? "i" : v is string ? "s" : v is bool ? "b" : v is EsObject ? "o" : v is int[] ? "I" : "O";
				JsonNode node = v is EsObject ? Typed((EsObject)v)
					: v is EsObject[] ? new JsonArray(((EsObject[])v).Select(o => (JsonNode)Typed(o)).ToArray())
					: JsonSerializer.SerializeToNode(v, v.GetType());
				json[kv.Key] = new JsonArray(code, node);
			}
			return json;
		}

		static EsObject FromTyped(JsonObject json)
		{
			EsObject es = new EsObject();
			foreach (var kv in json) {
				JsonNode v = kv.Value[1];
				switch ((string)kv.Value[0]) {
				case "i": es.setInteger(kv.Key, (int)v); break;
				case "s": es.setString(kv.Key, (string)v); break;
				case "b": es.setBoolean(kv.Key, (bool)v); break;
				case "o": es.setEsObject(kv.Key, FromTyped(v.AsObject())); break;
				case "I": es.setIntegerArray(kv.Key, v.AsArray().Select(n => (int)n).ToArray()); break;
				default: es.setEsObjectArray(kv.Key, v.AsArray().Select(n => FromTyped(n.AsObject())).ToArray()); break;
				}
			}
			return es;
		}

		public static EsObject FromPlain(JsonObject json)
		{
			EsObject es = new EsObject();
			foreach (var kv in json) {
				JsonNode v = kv.Value;
				if (v is JsonObject)
					es.setEsObject(kv.Key, FromPlain(v.AsObject()));
				else if (v is JsonArray && v.AsArray().Count > 0 && v.AsArray()[0] is JsonObject)
					es.setEsObjectArray(kv.Key, v.AsArray().Select(n => FromPlain(n.AsObject())).ToArray());
				else if (v is JsonArray)
					es.setIntegerArray(kv.Key, v.AsArray().Select(n => (int)n).ToArray());
				else if (v.GetValueKind() == JsonValueKind.String)
					es.setString(kv.Key, (string)v);
				else if (v.GetValueKind() == JsonValueKind.Number)
					es.setInteger(kv.Key, (int)v);
				else
					es.setBoolean(kv.Key, (bool)v);
			}
			return es;
		}

		public static JsonObject Plain(EsObject es)
		{
			JsonObject json = new JsonObject();
			foreach (var kv in es.values) {
				object v = kv.Value;
				json[kv.Key] = v is EsObject ? Plain((EsObject)v)
					: v is EsObject[] ? new JsonArray(((EsObject[])v).Select(o => (JsonNode)Plain(o)).ToArray())
					: JsonSerializer.SerializeToNode(v, v.GetType());
			}
			return json;
		}
	}
}
