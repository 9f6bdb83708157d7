// Stands in for SimpleJSON (Bunny83's tiny JSON library for Unity): JSON.Parse and JSONNode over Newtonsoft.Json's
// JToken, with the members the game uses (string indexer, string conversions, Value, Count, ToString).
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
	public class JSONNode
	{
		JToken token;

		internal JSONNode(JToken token) { this.token = token ?? JValue.CreateNull(); }

		// Reading a missing key gives a null node; setting one adds it (turning a null node into an object).
		public JSONNode this[string key]
		{
			get
			{
				JObject o = token as JObject;
				return new JSONNode(o == null ? null : o[key]);
			}
			set
			{
				JObject o = token as JObject;
				if (o == null) { o = new JObject(); token = o; }
				o[key] = value == null ? JValue.CreateNull() : value.token.DeepClone();
			}
		}

		public JSONNode this[int index]
		{
			get
			{
				JArray a = token as JArray;
				return new JSONNode(a == null || index < 0 || index >= a.Count ? null : a[index]);
			}
		}

		public string Value
		{
			get { return token is JValue v && v.Value != null ? System.Convert.ToString(v.Value, System.Globalization.CultureInfo.InvariantCulture) : string.Empty; }
		}

		public int Count { get { return token is JContainer c ? c.Count : 0; } }

		public override string ToString() { return token.ToString(Formatting.None); }

		public static implicit operator JSONNode(string s) { return new JSONNode(s == null ? null : new JValue(s)); }

		/// <summary>
		/// A missing key gives "" here. In SimpleJSON the node for a missing key compares equal to
		/// null, so this cast gives null there.
		/// </summary>
		public static implicit operator string(JSONNode d) { return d == null ? null : d.Value; }
	}

	public static class JSON
	{
		public static JSONNode Parse(string aJSON)
		{
			using (JsonTextReader reader = new JsonTextReader(new StringReader(aJSON)) { DateParseHandling = DateParseHandling.None })
			{
				return new JSONNode(JToken.ReadFrom(reader));
			}
		}
	}
}
