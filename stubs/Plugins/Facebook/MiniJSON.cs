// Stands in for Facebook.MiniJSON (the MiniJSON copy shipped in the Facebook SDK for Unity): real JSON over
// Newtonsoft.Json with MiniJSON's types: Dictionary<string,object>, List<object>, long, double, bool, string, null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;

namespace Facebook.MiniJSON
{
	public static class Json
	{
		// Parses JSON text; null when the text is not JSON, as MiniJSON.
		public static object Deserialize(string json)
		{
			if (json == null) return null;
			try
			{
				using (JsonTextReader reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Double })
				{
					if (!reader.Read()) return null;
					return Read(reader);
				}
			}
			catch (JsonException) { return null; }
		}

		public static string Serialize(object obj)
		{
			StringWriter sw = new StringWriter(CultureInfo.InvariantCulture);
			using (JsonTextWriter writer = new JsonTextWriter(sw)) Write(writer, obj);
			return sw.ToString();
		}

		static object Read(JsonTextReader r)
		{
			switch (r.TokenType)
			{
				case JsonToken.StartObject:
				{
					Dictionary<string, object> dict = new Dictionary<string, object>();
					while (r.Read() && r.TokenType != JsonToken.EndObject)
					{
						string key = (string)r.Value;
						r.Read();
						dict[key] = Read(r);
					}
					return dict;
				}
				case JsonToken.StartArray:
				{
					List<object> list = new List<object>();
					while (r.Read() && r.TokenType != JsonToken.EndArray) list.Add(Read(r));
					return list;
				}
				case JsonToken.Integer:
					return r.Value is long ? r.Value : (object)Convert.ToDouble(r.Value, CultureInfo.InvariantCulture);
				case JsonToken.Float: return Convert.ToDouble(r.Value, CultureInfo.InvariantCulture);
				case JsonToken.String:
				case JsonToken.Boolean: return r.Value;
				case JsonToken.Null:
				case JsonToken.Undefined: return null;
				default: throw new JsonReaderException("Unexpected token " + r.TokenType);
			}
		}

		static void Write(JsonTextWriter w, object value)
		{
			if (value == null) { w.WriteNull(); return; }
			if (value is string s) { w.WriteValue(s); return; }
			if (value is bool b) { w.WriteValue(b); return; }
			if (value is char c) { w.WriteValue(c.ToString()); return; }
			if (value is IDictionary dict)
			{
				w.WriteStartObject();
				foreach (DictionaryEntry e in dict) { w.WritePropertyName(e.Key.ToString()); Write(w, e.Value); }
				w.WriteEndObject();
				return;
			}
			if (value is IEnumerable list)
			{
				w.WriteStartArray();
				foreach (object o in list) Write(w, o);
				w.WriteEndArray();
				return;
			}
			// Float values are widened to double before they are written, so 0.1f comes out with
			// the extra digits of that widening (0.10000000149011612). MiniJSON writes a float
			// with its own round-trip "R" format instead, giving 0.1.
			if (value is float || value is double || value is decimal) { w.WriteValue(Convert.ToDouble(value, CultureInfo.InvariantCulture)); return; }
			if (value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint || value is long || value is ulong)
			{
				w.WriteValue(Convert.ToInt64(value, CultureInfo.InvariantCulture));
				return;
			}
			w.WriteValue(value.ToString());
		}
	}
}
