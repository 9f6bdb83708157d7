// Stands in for JSONObject (Defective Studios, global namespace), the JSON tree bundled with "socket.io for Unity".
// Real JSON over Newtonsoft.Json. As in the original: a string prints quoted, a missing field is null, and the
// bool conversion means "not null".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Newtonsoft.Json;

public class JSONObject
{
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	public Type type = Type.NULL;
	public List<JSONObject> list;
	public List<string> keys;
	public string str;
	public double n;
	public bool useInt;
	public long i;
	public bool b;

	public JSONObject() { }

	public JSONObject(Type t)
	{
		type = t;
		if (t == Type.ARRAY || t == Type.OBJECT) list = new List<JSONObject>();
		if (t == Type.OBJECT) keys = new List<string>();
	}

	public JSONObject(bool b) { type = Type.BOOL; this.b = b; }
	public JSONObject(double f) { type = Type.NUMBER; n = f; }
	public JSONObject(long i) { type = Type.NUMBER; this.i = i; n = i; useInt = true; }

	public JSONObject(Dictionary<string, string> dic) : this(Type.OBJECT)
	{
		foreach (KeyValuePair<string, string> kv in dic) AddField(kv.Key, CreateStringObject(kv.Value));
	}

	// Parses JSON text; text that is empty or not JSON gives a NULL object, as the original did.
	public JSONObject(string str, int maxDepth = -2, bool storeExcessLevels = false, bool strict = false)
	{
		if (string.IsNullOrEmpty(str) || str.Trim().Length == 0) return;
		try
		{
			using (JsonTextReader reader = new JsonTextReader(new StringReader(str)) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Double })
			{
				if (!reader.Read()) return;
				JSONObject parsed = Read(reader);
				if (reader.Read() && reader.TokenType != JsonToken.Comment) throw new JsonReaderException("Additional text after the JSON value");
				CopyFrom(parsed);
			}
		}
		catch (JsonException e)
		{
			type = Type.NULL; list = null; keys = null;
			UnityEngine.Debug.LogWarning("improper JSON formatting: " + e.Message);
		}
	}

	public static JSONObject Create() { return new JSONObject(); }
	public static JSONObject Create(Type t) { return new JSONObject(t); }
	public static JSONObject Create(string json) { return new JSONObject(json); }
	public static JSONObject CreateStringObject(string val) { return new JSONObject { type = Type.STRING, str = val }; }

	public bool IsNull { get { return type == Type.NULL; } }
	public bool IsString { get { return type == Type.STRING; } }
	public bool IsArray { get { return type == Type.ARRAY; } }
	public float f { get { return (float)n; } }
	public int Count { get { return list == null ? -1 : list.Count; } }

	public void Add(JSONObject obj)
	{
		// Unlike Defective Studios' JSONObject, whose Add turns any non-array, objects included,
		// into an array, an OBJECT here stays an object and stores the new item under its index as
		// key; a null item is stored as a NULL object, where the library's Add skips it.
		if (type != Type.ARRAY && type != Type.OBJECT) { type = Type.ARRAY; list = new List<JSONObject>(); }
		if (type == Type.OBJECT) { keys.Add(list.Count.ToString(CultureInfo.InvariantCulture)); }
		list.Add(obj ?? new JSONObject());
	}

	public void AddField(string name, JSONObject obj)
	{
		if (type != Type.OBJECT)
		{
			// As the original: a NULL or an array turns into an object, keeping the array's items under their index.
			keys = new List<string>();
			if (type == Type.ARRAY) { for (int k = 0; k < list.Count; k++) keys.Add(k.ToString(CultureInfo.InvariantCulture)); }
			else list = new List<JSONObject>();
			type = Type.OBJECT;
		}
		keys.Add(name);
		// A null obj is stored as a NULL field here, where the library's AddField adds nothing for
		// null.
		list.Add(obj ?? new JSONObject());
	}

	public void AddField(string name, string val) { AddField(name, CreateStringObject(val)); }
	public void AddField(string name, bool val) { AddField(name, new JSONObject(val)); }
	public void AddField(string name, double val) { AddField(name, new JSONObject(val)); }
	public void AddField(string name, long val) { AddField(name, new JSONObject(val)); }

	public void SetField(string name, JSONObject obj)
	{
		int k = keys == null ? -1 : keys.IndexOf(name);
		if (k >= 0) list[k] = obj ?? new JSONObject();
		else AddField(name, obj);
	}

	public JSONObject GetField(string name)
	{
		if (type != Type.OBJECT || keys == null) return null;
		int k = keys.IndexOf(name);
		return k >= 0 ? list[k] : null;
	}

	public JSONObject this[int index]
	{
		get { return list != null && index < list.Count ? list[index] : null; }
		set { if (list != null && index < list.Count) list[index] = value; }
	}

	public JSONObject this[string index]
	{
		get { return GetField(index); }
		set { SetField(index, value); }
	}

	// Compact JSON (strings quoted), as the original's ToString().
	public override string ToString() { return Print(false); }

	public string ToString(bool pretty) { return Print(pretty); }

	public string Print(bool pretty = false)
	{
		StringWriter sw = new StringWriter(CultureInfo.InvariantCulture);
		using (JsonTextWriter writer = new JsonTextWriter(sw) { Formatting = pretty ? Formatting.Indented : Formatting.None })
		{
			Write(writer);
		}
		return sw.ToString();
	}

	public static implicit operator bool(JSONObject o) { return (object)o != null; }

	void Write(JsonTextWriter w)
	{
		switch (type)
		{
			case Type.STRING: w.WriteValue(str); break;
			case Type.NUMBER:
				if (useInt) w.WriteValue(i);
				else if (double.IsNaN(n) || double.IsInfinity(n)) w.WriteNull();
				else w.WriteValue(n);
				break;
			case Type.BOOL: w.WriteValue(b); break;
			case Type.ARRAY:
				w.WriteStartArray();
				foreach (JSONObject o in list) o.Write(w);
				w.WriteEndArray();
				break;
			case Type.OBJECT:
				w.WriteStartObject();
				for (int k = 0; k < list.Count; k++) { w.WritePropertyName(keys[k]); list[k].Write(w); }
				w.WriteEndObject();
				break;
			default: w.WriteNull(); break;
		}
	}

	void CopyFrom(JSONObject o)
	{
		type = o.type; list = o.list; keys = o.keys; str = o.str; n = o.n; useInt = o.useInt; i = o.i; b = o.b;
	}

	static JSONObject Read(JsonTextReader r)
	{
		while (r.TokenType == JsonToken.Comment) r.Read();
		switch (r.TokenType)
		{
			case JsonToken.StartObject:
			{
				JSONObject o = new JSONObject(Type.OBJECT);
				while (r.Read() && r.TokenType != JsonToken.EndObject)
				{
					if (r.TokenType == JsonToken.Comment) continue;
					string key = (string)r.Value;
					r.Read();
					o.keys.Add(key);
					o.list.Add(Read(r));
				}
				return o;
			}
			case JsonToken.StartArray:
			{
				JSONObject o = new JSONObject(Type.ARRAY);
				while (r.Read() && r.TokenType != JsonToken.EndArray)
				{
					if (r.TokenType == JsonToken.Comment) continue;
					o.list.Add(Read(r));
				}
				return o;
			}
			case JsonToken.String: return CreateStringObject((string)r.Value);
			case JsonToken.Integer:
				if (r.Value is long l) return new JSONObject(l);
				return new JSONObject(Convert.ToDouble(r.Value, CultureInfo.InvariantCulture));
			case JsonToken.Float: return new JSONObject(Convert.ToDouble(r.Value, CultureInfo.InvariantCulture));
			case JsonToken.Boolean: return new JSONObject((bool)r.Value);
			case JsonToken.Null:
			case JsonToken.Undefined: return new JSONObject();
			default: throw new JsonReaderException("Unexpected token " + r.TokenType);
		}
	}
}
