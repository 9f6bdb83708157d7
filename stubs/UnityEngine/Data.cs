// Stands in for Unity's PlayerPrefs (kept in the JSON file PlayerPrefs.json under Application.persistentDataPath, written on
// every change; ints and floats are kept apart as Unity does) and JsonUtility (Unity's field rules over Newtonsoft.Json:
// public fields and [SerializeField] non-public fields, no properties, no dictionaries, nested [Serializable] classes,
// arrays and List<T>, enums as ints, UnityEngine.Object fields skipped; FromJsonOverwrite merges into the object, missing
// fields keep their values; when writing, null strings/arrays/lists/classes are written empty as Unity does).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	public sealed class PlayerPrefsException : Exception { public PlayerPrefsException(string error) : base(error) { } }

	public class PlayerPrefs
	{
		protected PlayerPrefs() { }
		static JObject s_Data;
		static string s_File;

		static string FilePath => string.IsNullOrEmpty(Application.persistentDataPath) ? null : Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
		static JObject Data
		{
			get
			{
				string f = FilePath;
				if (s_Data != null && s_File == f) return s_Data;
				s_File = f;
				s_Data = new JObject();
				if (f != null && File.Exists(f))
				{
					try
					{
						using var r = new JsonTextReader(new StringReader(File.ReadAllText(f))) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Double };
						s_Data = JObject.Load(r);
					}
					catch (Exception e) { Debug.LogWarning("PlayerPrefs file unreadable, starting empty: " + e.Message); }
				}
				return s_Data;
			}
		}
		static void Write()
		{
			string f = FilePath;
			if (f == null) return;
			Directory.CreateDirectory(Path.GetDirectoryName(f));
			string tmp = f + ".tmp";
			File.WriteAllText(tmp, s_Data.ToString(Formatting.Indented));
			File.Move(tmp, f, true);
		}

		public static void SetInt(string key, int value) { Data[key] = new JValue((long)value); Write(); }
		public static void SetFloat(string key, float value) { Data[key] = new JValue((double)value); Write(); }
		public static void SetString(string key, string value) { Data[key] = new JValue(value ?? ""); Write(); }
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => Data.TryGetValue(key, out var t) && t.Type == JTokenType.Integer ? (int)(long)t : defaultValue;
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) => Data.TryGetValue(key, out var t) && t.Type == JTokenType.String ? (string)t : defaultValue;
		public static bool HasKey(string key) => Data.ContainsKey(key);
		public static void DeleteKey(string key) { if (Data.Remove(key)) Write(); }
		/// <summary>
		/// Unity keeps changes in memory until Save or quit, but in this stub every Set and
		/// DeleteKey has already written the file. Save therefore only rewrites the loaded data,
		/// and it does nothing when nothing was loaded.
		/// </summary>
		public static void Save() { if (s_Data != null) Write(); }

		internal static void EngineReset() { s_Data = null; s_File = null; }
	}

	public class JsonUtility
	{
		protected JsonUtility() { }
		[ThreadStatic] internal static int t_Writing, t_Depth;

		static JsonSerializer NewSerializer() => JsonSerializer.Create(new JsonSerializerSettings
		{
			ContractResolver = UnityContractResolver.Instance,
			DateParseHandling = DateParseHandling.None,
			FloatParseHandling = FloatParseHandling.Double,
			MissingMemberHandling = MissingMemberHandling.Ignore,
			TypeNameHandling = TypeNameHandling.None,
			ReferenceLoopHandling = ReferenceLoopHandling.Serialize,
			Culture = CultureInfo.InvariantCulture,
			Converters = { LooseInteger.Instance },
			Error = (s, e) => { if (!(e.ErrorContext.Error is JsonReaderException) || e.ErrorContext.Error.Message.StartsWith("Could not convert", StringComparison.Ordinal)) e.ErrorContext.Handled = true; },
		});

		// Unity reads any JSON number into an integer field (1.0 -> 1); strings that hold numbers too.
		sealed class LooseInteger : JsonConverter
		{
			public static readonly LooseInteger Instance = new LooseInteger();
			static readonly Type[] s_Types = { typeof(int), typeof(long), typeof(short), typeof(byte), typeof(sbyte), typeof(uint), typeof(ulong), typeof(ushort) };
			public override bool CanWrite => false;
			public override bool CanConvert(Type t) => Array.IndexOf(s_Types, t) >= 0;
			public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => throw new NotSupportedException();
			public override object ReadJson(JsonReader reader, Type t, object existing, JsonSerializer serializer)
			{
				double d;
				switch (reader.TokenType)
				{
					case JsonToken.Integer: return Convert.ChangeType(reader.Value, t, CultureInfo.InvariantCulture);
					case JsonToken.Float: d = Convert.ToDouble(reader.Value, CultureInfo.InvariantCulture); break;
					case JsonToken.Boolean: d = (bool)reader.Value ? 1 : 0; break;
					case JsonToken.String:
						if (!double.TryParse((string)reader.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return existing;
						break;
					default: reader.Skip(); return existing;
				}
				try { return Convert.ChangeType(Math.Truncate(d), t, CultureInfo.InvariantCulture); }
				catch (OverflowException) { return existing; }
			}
		}

		public static string ToJson(object obj) => ToJson(obj, false);
		public static string ToJson(object obj, bool prettyPrint)
		{
			if (obj == null) return "";
			Type t = obj.GetType();
			if (SerializedFields.IsLeaf(t) || obj is IEnumerable) return "{}";
			if (obj is Object o && !(o is MonoBehaviour || o is ScriptableObject)) return "{}";
			var sw = new StringWriter(CultureInfo.InvariantCulture);
			using (var w = new JsonTextWriter(sw) { Formatting = prettyPrint ? Formatting.Indented : Formatting.None, Indentation = 4 })
			{
				t_Writing++;
				try { NewSerializer().Serialize(w, obj, t); }
				finally { t_Writing--; t_Depth = 0; }
			}
			return sw.ToString();
		}

		public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
		public static object FromJson(string json, Type type)
		{
			if (string.IsNullOrEmpty(json)) return null;
			if (type == null) throw new ArgumentNullException(nameof(type));
			if (type.IsAbstract || typeof(Object).IsAssignableFrom(type)) throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
			object target = Engine.NewInstance(type);
			Populate(json, target);
			return target;
		}
		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			if (string.IsNullOrEmpty(json)) return;
			if (objectToOverwrite == null) throw new ArgumentNullException(nameof(objectToOverwrite));
			if (objectToOverwrite is Object && !(objectToOverwrite is MonoBehaviour || objectToOverwrite is ScriptableObject))
				throw new ArgumentException("Engine types cannot be overwritten from JSON outside of the Editor.");
			Populate(json, objectToOverwrite);
		}

		static void Populate(string json, object target)
		{
			try
			{
				using var r = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Double };
				if (!r.Read() || r.TokenType != JsonToken.StartObject) throw new ArgumentException("JSON must represent an object type.");
				NewSerializer().Populate(r, target);
			}
			catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message, e); }
		}
	}

	internal sealed class UnityContractResolver : DefaultContractResolver
	{
		public static readonly UnityContractResolver Instance = new UnityContractResolver();

		protected override JsonContract CreateContract(Type objectType)
		{
			if (SerializedFields.IsLeaf(objectType) || objectType.IsArray || typeof(IEnumerable).IsAssignableFrom(objectType) || Nullable.GetUnderlyingType(objectType) != null)
				return base.CreateContract(objectType);
			var c = CreateObjectContract(objectType);
			c.DefaultCreator = () => Engine.NewInstance(objectType);
			c.DefaultCreatorNonPublic = false;
			c.OnSerializingCallbacks.Add((o, ctx) => JsonUtility.t_Depth++);
			c.OnSerializedCallbacks.Add((o, ctx) => JsonUtility.t_Depth--);
			return c;
		}

		protected override List<MemberInfo> GetSerializableMembers(Type objectType)
		{
			var list = new List<MemberInfo>();
			foreach (var f in SerializedFields.Of(objectType))
				if (!typeof(Object).IsAssignableFrom(ElementOf(f.FieldType))) list.Add(f);
			return list;
		}

		static Type ElementOf(Type t)
		{
			if (t.IsArray) return t.GetElementType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return t.GetGenericArguments()[0];
			return t;
		}

		protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
		{
			var f = (FieldInfo)member;
			var p = base.CreateProperty(member, memberSerialization);
			p.PropertyName = f.Name;
			p.Readable = true;
			p.Writable = true;
			p.Ignored = false;
			p.ValueProvider = new FieldValues(f);
			bool collection = f.FieldType.IsArray || f.FieldType.IsGenericType;
			p.ObjectCreationHandling = collection ? ObjectCreationHandling.Replace : ObjectCreationHandling.Reuse;
			p.NullValueHandling = NullValueHandling.Include;
			p.DefaultValueHandling = DefaultValueHandling.Include;
			return p;
		}

		sealed class FieldValues : IValueProvider
		{
			readonly FieldInfo m_Field;
			public FieldValues(FieldInfo f) { m_Field = f; }
			public void SetValue(object target, object value)
			{
				if (value == null && m_Field.FieldType.IsValueType) return;
				m_Field.SetValue(target, value);
			}
			public object GetValue(object target)
			{
				object v = m_Field.GetValue(target);
				if (v != null || JsonUtility.t_Writing == 0) return v;
				Type t = m_Field.FieldType;
				if (t == typeof(string)) return "";
				if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
				if (t.IsGenericType) return Activator.CreateInstance(t);
				if (SerializedFields.IsSerializableClass(t) && JsonUtility.t_Depth < 8) return Engine.NewInstance(t);
				return null;
			}
		}
	}
}
