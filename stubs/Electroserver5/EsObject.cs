// Replacement of the Electroserver5 EsObject: a map of typed values.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Electrotank.Electroserver5.Api
{
	public class EsObject
	{
		internal readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public void setInteger(string key, int value) { values[key] = value; }
		public void setString(string key, string value) { values[key] = value; }
		public void setBoolean(string key, bool value) { values[key] = value; }
		public void setEsObject(string key, EsObject value) { values[key] = value; }
		public void setEsObjectArray(string key, EsObject[] value) { values[key] = value; }
		public void setIntegerArray(string key, int[] value) { values[key] = value; }

		public int getInteger(string key) { return Get<int>(key); }
		public int getInteger(string key, int def) { return Get(key, def); }
		public string getString(string key) { return Get<string>(key); }
		public string getString(string key, string def) { return Get(key, def); }
		public bool getBoolean(string key) { return Get<bool>(key); }
		public bool getBoolean(string key, bool def) { return Get(key, def); }
		public EsObject getEsObject(string key) { return Get<EsObject>(key); }
		public EsObject getEsObject(string key, EsObject def) { return Get(key, def); }
		public EsObject[] getEsObjectArray(string key) { return Get<EsObject[]>(key); }
		public EsObject[] getEsObjectArray(string key, EsObject[] def) { return Get(key, def); }
		public int[] getIntegerArray(string key) { return Get<int[]>(key); }
		public int[] getIntegerArray(string key, int[] def) { return Get(key, def); }

		T Get<T>(string key)
		{
			object value;
			if (!values.TryGetValue(key, out value))
				throw new KeyNotFoundException("EsObject has no key " + key);
			return Convert<T>(key, value);
		}

		T Get<T>(string key, T def)
		{
			object value;
			return values.TryGetValue(key, out value) ? Convert<T>(key, value) : def;
		}

		static T Convert<T>(string key, object value)
		{
			if (value is T)
				return (T)value;
			// An empty array written as JSON has no element type: it reads as either kind.
			if (value is Array && ((Array)value).Length == 0 && typeof(T).IsArray)
				return (T)(object)Array.CreateInstance(typeof(T).GetElementType(), 0);
			throw new InvalidCastException("EsObject key " + key + " holds " + value.GetType().Name + ", not " + typeof(T).Name);
		}

		public override string ToString()
		{
			return "{" + string.Join(", ", values.Select(kv => kv.Key + ":" + Show(kv.Value))) + "}";
		}

		static string Show(object value)
		{
			if (value is string)
				return "\"" + value + "\"";
			if (value is bool)
				return (bool)value ? "true" : "false";
			if (value is int[])
				return "[" + string.Join(",", (int[])value) + "]";
			if (value is EsObject[])
				return "[" + string.Join(",", ((EsObject[])value).Select(o => o.ToString())) + "]";
			return value.ToString();
		}
	}
}
