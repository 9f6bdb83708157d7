// Stand-in game server: the asset bundles (in the engine stand-in's bundle format, a UTF-8 JSON document
// {"name":"<bundle>","assets":[{"name":"ArenaBg_1"},{"name":"AssetBundleInfoAndroid","text":"..."}]}: an asset with
// "text" loads as a TextAsset, any other as blank art) and the catalog of the game's data they are drawn from.
// The URL list is the bundle AssetBundle/aburl_list_and with the TextAsset AssetBundleInfoAndroid (DashboardInfo.AssetData
// JSON: each value "relative/path/bundle_Ver:N"); every bundle it names is served under the asset prefix path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServerStub
{
	/// <summary>What the server knows of the game's data (its ItemsData, read from the game's Resources folder next to
	/// the program): university ids and bundle ids, leagues and the league / M2G period lengths, ball and achievement counts,
	/// casual gear ids, arena count.</summary>
	public class Catalog
	{
		public readonly List<string> UniversityIds = new List<string>();
		public readonly Dictionary<string, int> UniversityBundle = new Dictionary<string, int>();
		public readonly Dictionary<string, List<string>> UniversityGear = new Dictionary<string, List<string>>();
		public readonly List<string> Leagues = new List<string>();
		public readonly List<string> CasualGear = new List<string>();
		/// <summary>The promotions the game's data names (ItemsData promotions[].promotionID).</summary>
		public readonly List<string> PromotionIds = new List<string>();
		/// <summary>How many ranks of each league (by its server name) win a division prize (its prize count).</summary>
		public readonly Dictionary<string, int> LeaguePrizes = new Dictionary<string, int>();
		/// <summary>The league zones (ItemsData leagueZones): ranks up to PromotionRank move up, ranks past DemotionRank move down.</summary>
		public int PromotionRank = 3, DemotionRank = int.MaxValue;
		public int BallCount = 10, AchievementCount = 0, ArenaCount = 5, FirstBallIndex = 0;
		/// <summary>Length in days of a league (tournament) period and of an M2G period.</summary>
		public double LeagueDays = 7, M2GDays = 7;
		public string ItemsDataName = "ItemsDataProd2", ItemsDataText, PromotionsDataText, BundleListText;
		/// <summary>The client's API key (APIData.payLoadKey), which every request carries in the "payload" header.</summary>
		public string PayLoadKey;

		public string FirstLeague { get { return Leagues.Count > 0 ? Leagues[0] : " "; } }

		public string NextLeague(string league)
		{
			int i = Leagues.IndexOf(league);
			return i >= 0 && i + 1 < Leagues.Count ? Leagues[i + 1] : league;
		}

		public string PreviousLeague(string league)
		{
			int i = Leagues.IndexOf(league);
			return i > 0 ? Leagues[i - 1] : league;
		}

		public static Catalog Load(string resources)
		{
			Catalog c = new Catalog();
			if (!Directory.Exists(resources)) return c;
			string items = FindText(resources, "ItemsDataProd2") ?? FindText(resources, "ItemsData");
			c.PromotionsDataText = FindText(resources, "PromotionsData");
			c.BundleListText = FindText(resources, "AssetBundleInfoAndroid");
			string api = FindText(resources, "APIData");
			if (api != null) c.PayLoadKey = (string)JObject.Parse(api)["payLoadKey"];
			if (items == null) return c;
			c.ItemsDataText = items;
			JObject d = JObject.Parse(items);
			foreach (JObject u in (d.SelectToken("university.universityArray") as JArray ?? new JArray()).OfType<JObject>())
			{
				string id = (string)(u["_Id"] ?? u["id"]);
				if (string.IsNullOrEmpty(id)) continue;
				c.UniversityIds.Add(id);
				c.UniversityBundle[id] = (int?)u["assetBundleArrayId"] ?? 0;
				c.UniversityGear[id] = (u["gearId"] as JArray ?? new JArray()).Select(x => (string)x).ToList();
			}
			foreach (JToken l in d.SelectToken("tournamentData.leagueInfo") as JArray ?? new JArray())
				if (!string.IsNullOrEmpty((string)l["nameFromServer"]))
				{
					c.Leagues.Add((string)l["nameFromServer"]);
					c.LeaguePrizes[(string)l["nameFromServer"]] = (l["prize"] as JArray)?.Count ?? 0;
				}
			c.PromotionRank = (int?)d.SelectToken("tournamentData.leagueZones.minPromotionRank") ?? c.PromotionRank;
			c.DemotionRank = (int?)d.SelectToken("tournamentData.leagueZones.minDemotionRank") ?? c.DemotionRank;
			foreach (JToken p in d.SelectToken("promotions") as JArray ?? new JArray())
				if (!string.IsNullOrEmpty((string)p["promotionID"])) c.PromotionIds.Add((string)p["promotionID"]);
			foreach (JToken g in d.SelectToken("casulGearsData") as JArray ?? new JArray())
				if (!string.IsNullOrEmpty((string)g["id"])) c.CasualGear.Add((string)g["id"]);
			JArray balls = d.SelectToken("ballData.ballType") as JArray;
			if (balls != null && balls.Count > 0) c.BallCount = balls.Count;
			c.AchievementCount = (d.SelectToken("achievementData.achievements") as JArray)?.Count ?? 0;
			double days = (double?)d.SelectToken("tournamentData.leagueEndsInDays") ?? 0;
			if (days > 0) c.LeagueDays = days;
			days = (double?)d.SelectToken("tournamentData.m2gEndsInDays") ?? 0;
			if (days > 0) c.M2GDays = days;
			JArray arenas = d.SelectToken("gameArena.arenaSelection") as JArray;
			if (arenas != null && arenas.Count > 0) c.ArenaCount = arenas.Count;
			return c;
		}

		static string FindText(string dir, string name)
		{
			foreach (string ext in new[] { ".json", ".txt", "" })
			{
				string f = Path.Combine(dir, name + ext);
				if (File.Exists(f)) return File.ReadAllText(f);
			}
			return null;
		}
	}

	class Bundles
	{
		public const string ListPath = "AssetBundle/aburl_list_and";
		const string VersionKey = "/bundle_Ver:";
		readonly Dictionary<string, JObject> bundles = new Dictionary<string, JObject>(StringComparer.OrdinalIgnoreCase);

		/// <summary>Builds every bundle the URL list names. The list is the game's own Resources/AssetBundleInfoAndroid text
		/// (so the client's local copy and the server's list agree).
		/// Art names are the ones the client asks for, drawn from the catalog: textures and their "s" sprites.</summary>
		public Bundles(Catalog c)
		{
			JObject list = JObject.Parse(c.BundleListText);
			Func<string, string> path = key => Strip((string)list.SelectToken(key));
			Add(path("PromotionsUrl"), c.PromotionsDataText != null ? Text("PromotionsData", c.PromotionsDataText) : new JArray());
			Add(path("scriptableObjectsURL.ItemsDataURL"), c.ItemsDataText != null ? Text(c.ItemsDataName, c.ItemsDataText) : new JArray());
			Add(path("PlayerAvatarURL"), Art(Enumerable.Range(0, 4).Select(i => "PM_" + i), "Texture2D"));
			Add(path("PlayerFemaleAvatarURL"), Art(Enumerable.Range(0, 4).Select(i => "PF_" + i), "Texture2D"));
			Add(path("UniversityLogos"), Art(c.UniversityIds, "Sprite"));
			Add(path("ArenaBgURL"), Art(Enumerable.Range(0, c.ArenaCount + 2).SelectMany(i => new[] { "ArenaBg_" + i, "ArenaPrev_" + i }), "Sprite"));
			Add(path("BgURL"), Art(new[] { "ShopBackdrop", "StashBackdrop" }, "Sprite"));
			IEnumerable<string> balls = Enumerable.Range(1, c.BallCount).SelectMany(i => new[] { "T" + i, "T" + i + "_golden" });
			Add(path("BallsUrl"), Gear(balls, true));
			List<string> casual = c.CasualGear.Count > 0 ? c.CasualGear : new List<string> { "0C", "1000C" };
			Add(path("gearsURL.CasualGearsURL"), Gear(casual.SelectMany(g => new[] { "J" + g, "P" + g, "S" + g }), false));
			JArray univ = list["UniversityURLs"] as JArray ?? new JArray();
			for (int b = 0; b < univ.Count; b++)
			{
				List<string> names = new List<string>();
				foreach (string u in c.UniversityIds.Where(u => c.UniversityBundle[u] == b))
				{
					names.AddRange(new[] { u + "_COMMON", u + "_COMMON2", u + "_common" });
					names.AddRange(c.UniversityGear[u].SelectMany(g => new[] { u + "_J" + g, u + "_P" + g, u + "_S" + g }));
				}
				if (b == 0) names.Add("champ_common");
				Add(Strip((string)univ[b]), Gear(names.Distinct(), false));
			}
			Add(ListPath, Text("AssetBundleInfoAndroid", c.BundleListText));
		}

		static string Strip(string url)
		{
			url = url ?? string.Empty;
			int v = url.IndexOf(VersionKey, StringComparison.Ordinal);
			return v >= 0 ? url.Substring(0, v) : url;
		}

		static JArray Art(IEnumerable<string> names, string type)
		{
			return new JArray(names.Select(n => new JObject { ["name"] = n, ["type"] = type }));
		}

		/// <summary>Textures, each with its sprite "<name>s" (a ball's golden look is "T<n>s_golden").</summary>
		static JArray Gear(IEnumerable<string> textures, bool balls)
		{
			JArray a = new JArray();
			foreach (string t in textures)
			{
				a.Add(new JObject { ["name"] = t, ["type"] = "Texture2D" });
				if (t.EndsWith("_common", StringComparison.OrdinalIgnoreCase) || t.EndsWith("_COMMON2")) continue;
				string sprite = balls && t.EndsWith("_golden") ? t.Replace("_golden", "s_golden") : t + "s";
				a.Add(new JObject { ["name"] = sprite, ["type"] = "Sprite" });
			}
			return a;
		}

		static JArray Text(string name, string text)
		{
			return new JArray(new JObject { ["name"] = name, ["text"] = text });
		}

		void Add(string path, JArray assets)
		{
			bundles[path] = new JObject { ["name"] = path, ["assets"] = assets };
		}

		/// <summary>Serves a bundle when the path (after the asset prefix folder, version stripped) names one.</summary>
		public async Task<bool> TryServe(HttpContext ctx, string path)
		{
			int v = path.IndexOf(VersionKey, StringComparison.OrdinalIgnoreCase);
			if (v >= 0) path = path.Substring(0, v);
			foreach (KeyValuePair<string, JObject> b in bundles)
			{
				if (path.Equals(b.Key, StringComparison.OrdinalIgnoreCase) || path.EndsWith("/" + b.Key, StringComparison.OrdinalIgnoreCase))
				{
					ctx.Response.ContentType = "application/json; charset=utf-8";
					await ctx.Response.WriteAsync(b.Value.ToString(Formatting.None));
					return true;
				}
			}
			return false;
		}
	}
}
