// Stand-in game server: the per-user store, one JSON file per user (users/<userID>.json), kept in memory and
// written through on every change. Users are found by any of their identities (userID, AC, device id, email,
// Facebook id).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServerStub
{
	public class Store
	{
		readonly string dir;
		readonly Dictionary<string, JObject> users = new Dictionary<string, JObject>();
		readonly Dictionary<string, string> identities = new Dictionary<string, string>();
		public readonly object Lock = new object();

		/// <summary>Facebook gifts sent and not yet collected (gifts.json beside the users folder).</summary>
		public readonly JArray Gifts;

		public Store(string dir)
		{
			this.dir = dir;
			Directory.CreateDirectory(dir);
			string gifts = Path.Combine(dir, "..", "gifts.json");
			Gifts = File.Exists(gifts) ? JArray.Parse(File.ReadAllText(gifts)) : new JArray();
			foreach (string f in Directory.GetFiles(dir, "*.json"))
			{
				JObject u = JObject.Parse(File.ReadAllText(f));
				users[(string)u["userID"]] = u;
				Index(u);
			}
		}

		/// <summary>Every stored user record (a copy is not made: read under Lock).</summary>
		public IEnumerable<JObject> Users { get { lock (Lock) return users.Values.ToList(); } }

		public JObject Get(string userID)
		{
			lock (Lock) { JObject u; return userID != null && users.TryGetValue(userID, out u) ? u : null; }
		}

		/// <summary>The user one of whose identities (kind "device", "email", "fb", "ac" or the userID) is this value.</summary>
		public JObject Find(string kind, string value)
		{
			if (string.IsNullOrWhiteSpace(value)) return null;
			lock (Lock)
			{
				string id;
				if (kind == "user") return Get(value);
				return identities.TryGetValue(kind + ":" + value, out id) ? Get(id) : null;
			}
		}

		public JObject Create(string userID)
		{
			JObject u = new JObject { ["userID"] = userID, ["identities"] = new JObject() };
			lock (Lock) users[userID] = u;
			return u;
		}

		public void SetIdentity(JObject user, string kind, string value)
		{
			if (string.IsNullOrWhiteSpace(value)) return;
			lock (Lock)
			{
				((JObject)user["identities"])[kind] = value;
				identities[kind + ":" + value] = (string)user["userID"];
			}
		}

		public void Save(JObject user)
		{
			lock (Lock)
			{
				string path = Path.Combine(dir, (string)user["userID"] + ".json");
				File.WriteAllText(path + ".tmp", user.ToString(Formatting.Indented));
				File.Move(path + ".tmp", path, true);
			}
		}

		public void SaveGifts()
		{
			lock (Lock) File.WriteAllText(Path.Combine(dir, "..", "gifts.json"), Gifts.ToString(Formatting.Indented));
		}

		void Index(JObject u)
		{
			JObject ids = u["identities"] as JObject;
			if (ids == null) return;
			foreach (JProperty p in ids.Properties())
				identities[p.Name + ":" + (string)p.Value] = (string)u["userID"];
		}
	}
}
