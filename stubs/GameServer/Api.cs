// Stand-in game server: the HTTP API the client calls through DashboardManager.sendRequest. A request is a form POST
// with one field, EncryptIt("AppRequest") = EncryptIt(<request JSON>), and the headers mask = EncryptIt(device id)
// and payload; the answer is EncryptIt(<answer JSON>), always a JSON object. The server dispatches on the path and
// the request's "Action". Every answer is computed from the request and from the stored user.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServerStub
{
	class Api
	{
		readonly GameServer server;
		Store store { get { return server.Store; } }
		readonly Dictionary<string, Func<JObject, string, JObject>> routes;

		public Api(GameServer server)
		{
			this.server = server;
			routes = new Dictionary<string, Func<JObject, string, JObject>>
			{
				["u/servertime/get"] = ServerTime,
				["u/login"] = Login,
				["u/reg"] = Register,
				["convert_stash"] = ConvertStash,
				["adm/dash/u/sync"] = Sync,
				["tour/leaderboard"] = Tournament,
				["tour/3pcleaderboard"] = ThreePC,
				["marchtoglory/getlist"] = M2GList,
				["marchtoglory/syncleaderboard"] = M2GSync,
				["marchtoglory/getleaderboard"] = (r, d) => M2GBoard(r, d, 0),
				["marchtoglory/getprevleaderboard"] = (r, d) => M2GBoard(r, d, -1),
				["marchtoglory/getuserinfo"] = UserInfo,
				["u/getgift"] = GetGift,
				["u/savgift"] = SaveGift,
				["u/removegift"] = RemoveGift,
				["adm/u/saveinapporder"] = SaveInAppOrder,
				["u/matchdetails/save"] = (r, d) => Record(r, d, "matches"),
				["u/purchase/save"] = (r, d) => Record(r, d, "purchases"),
				["u/ftuescreens/save"] = (r, d) => Record(r, d, "ftueScreens"),
				["u/track"] = (r, d) => Record(r, d, "currencyTrack"),
				["adm/pushnotification"] = (r, d) => Record(r, d, "push"),
				["order/markcomplete"] = (r, d) => Record(r, d, "completedOrders"),
				["adm/u/orders"] = (r, d) => Record(r, d, "orders"),
				["userstats/shootmode/record"] = (r, d) => Record(r, d, "shootModes"),
			};
		}

		public static string NormalizePath(string path)
		{
			path = path ?? string.Empty;
			while (path.Contains("//")) path = path.Replace("//", "/");
			return path.Trim('/');
		}

		public async Task Handle(HttpContext ctx, string path)
		{
			string body = await new StreamReader(ctx.Request.Body, Encoding.UTF8).ReadToEndAsync();
			string key = path.ToLowerInvariant();
			ctx.Response.ContentType = "text/plain; charset=utf-8";
			Func<JObject, string, JObject> route = null;
			foreach (KeyValuePair<string, Func<JObject, string, JObject>> r in routes)
				if (key == r.Key || key.EndsWith("/" + r.Key)) route = r.Value;
			if (route == null) { ctx.Response.StatusCode = 404; return; }

			Dictionary<string, string> form = ParseForm(body);
			JObject request = null;
			string field;
			if (form.TryGetValue(Cipher.Encrypt("AppRequest"), out field) || form.Count == 1) request = DecryptJson(field ?? form.Values.First());
			string mask = Decrypt(ctx.Request.Headers["mask"].ToString());
			string payload = Decrypt(ctx.Request.Headers["payload"].ToString());
			if (request == null || mask == null || payload == null || (server.catalog.PayLoadKey != null && payload != server.catalog.PayLoadKey))
			{
				await ctx.Response.WriteAsync("Unauthorised request");
				return;
			}
			string device = S(request, "deviceID").Length > 0 ? S(request, "deviceID") : mask;
			JObject answer;
			lock (store.Lock) answer = route(request, device);
			// a refused log-in (no such email, wrong password) is answered as the client checks for it
			await ctx.Response.WriteAsync(answer == null ? "Unauthorised request" : Cipher.Encrypt(answer.ToString(Formatting.None)));
		}

		#region transport helpers

		static Dictionary<string, string> ParseForm(string body)
		{
			Dictionary<string, string> form = new Dictionary<string, string>();
			foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				int eq = pair.IndexOf('=');
				string k = eq < 0 ? pair : pair.Substring(0, eq);
				string v = eq < 0 ? string.Empty : pair.Substring(eq + 1);
				form[Unescape(k)] = Unescape(v);
			}
			return form;
		}

		static string Unescape(string s)
		{
			return Uri.UnescapeDataString(s.Replace('+', ' '));
		}

		/// <summary>The plain text of an EncryptIt string (a space in it was a '+' the form encoding turned).</summary>
		static string Decrypt(string text)
		{
			if (text == null) return null;
			try { return Cipher.Decrypt(text.Replace(' ', '+')); }
			catch (Exception) { return null; }
		}

		static JObject DecryptJson(string text)
		{
			string json = Decrypt(text);
			if (json == null) return null;
			try { return JObject.Parse(json); }
			catch (JsonException) { return null; }
		}

		static string S(JObject o, string name)
		{
			JToken t = o == null ? null : o[name];
			return t == null || t.Type == JTokenType.Null ? string.Empty : t.ToString().Trim();
		}

		static int I(JToken t)
		{
			int v;
			return t != null && int.TryParse(t.ToString(), out v) ? v : 0;
		}

		static JObject Ok(string msg = "")
		{
			return new JObject { ["status"] = "1", ["statusMsg"] = msg };
		}

		static JObject Fail(string msg)
		{
			return new JObject { ["status"] = "0", ["statusMsg"] = msg };
		}

		#endregion

		#region time

		static readonly CultureInfo US = CultureInfo.GetCultureInfo("en-US");

		internal static string DateText(DateTime t) { return t.ToString("MM/dd/yyyy HH:mm:ss", US); }
		internal static string SpanText(TimeSpan t) { return t.ToString(@"d\.hh\:mm\:ss", CultureInfo.InvariantCulture); }
		static readonly DateTime Epoch = new DateTime(2017, 1, 2);   // a Monday
		/// <summary>Calendar weeks run Monday 00:00 to Monday 00:00 UTC, numbered from 2 January 2017.</summary>
		internal static int WeekNo(DateTime t) { return PeriodNo(t, 7); }
		/// <summary>Periods of the given length (league: ItemsData leagueEndsInDays; M2G: m2gEndsInDays) counted from the same Monday.</summary>
		internal static int PeriodNo(DateTime t, double days) { return (int)Math.Floor((t - Epoch).TotalDays / days); }
		internal static DateTime PeriodStart(DateTime t, double days) { return Epoch.AddDays(PeriodNo(t, days) * days); }
		int LeagueWeek(DateTime t) { return PeriodNo(t, server.catalog.LeagueDays); }
		int M2GWeek(DateTime t) { return PeriodNo(t, server.catalog.M2GDays); }
		TimeSpan LeagueElapsed(DateTime t) { return t - PeriodStart(t, server.catalog.LeagueDays); }
		TimeSpan M2GElapsed(DateTime t) { return t - PeriodStart(t, server.catalog.M2GDays); }

		internal static DateTime LosAngeles(DateTime utc)
		{
			try { return TimeZoneInfo.ConvertTimeFromUtc(utc, TimeZoneInfo.FindSystemTimeZoneById("America/Los_Angeles")); }
			catch (Exception) { return utc.AddHours(-8); }
		}

		#endregion

		#region users

		/// <summary>The user a request comes from: its userID, AC, emailID (email, Facebook id or userID) or device.</summary>
		JObject Caller(JObject r, string device)
		{
			return store.Find("user", S(r, "userID")) ?? store.Find("ac", S(r, "AC"))
				?? store.Find("email", S(r, "emailID")) ?? store.Find("fb", S(r, "emailID")) ?? store.Find("user", S(r, "emailID"))
				?? store.Find("device", device);
		}

		JObject NewUser(string device)
		{
			string id = RandomNumberGenerator.GetHexString(24, true);
			JObject u = store.Create(id);
			u["created"] = DateText(server.UtcNow);
			u["lastUpdated"] = server.UtcNow.ToString("MM-dd-yyyy HH:mm:ss", CultureInfo.InvariantCulture);
			u["seenWeek"] = LeagueWeek(server.UtcNow);
			u["profile"] = Defaults.Profile(id, device, server.catalog, DateText(server.UtcNow));
			u["courts"] = new JArray(Enumerable.Range(0, server.catalog.ArenaCount).Select(a => new JObject
			{
				["arenaID"] = a.ToString(), ["bestScore"] = "0", ["totalLosses"] = "0", ["totalWins"] = "0", ["cumulativeWins"] = "0",
			}));
			store.SetIdentity(u, "ac", RandomNumberGenerator.GetHexString(32, true));
			store.SetIdentity(u, "device", device);
			return u;
		}

		static JObject Stats(JObject u) { return (JObject)u["profile"]["UserStats"]; }

		#endregion

		#region login, registration, server time

		JObject ServerTime(JObject r, string device)
		{
			DateTime now = server.UtcNow;
			JObject u = Caller(r, device);
			JObject d = new JObject
			{
				["ServerTime"] = DateText(now),
				["WeekElapsedTime"] = SpanText(M2GElapsed(now)),
				["PeriodElapsedTime"] = SpanText(LeagueElapsed(now)),
				["updateInfo"] = UpdateInfo(),
				["threePC"] = ThreePCBlock(u, now),
			};
			if (u != null && u["lastUpdated"] != null) d["LastUpdated"] = u["lastUpdated"];
			return d;
		}

		/// <summary>The version the server announces (its setting) and whether it is forced ("1"/"0", as the client compares).</summary>
		JObject UpdateInfo()
		{
			string version = server.AnnouncedVersion ?? string.Empty;
			bool announced = version.Trim().Length > 0;
			return new JObject
			{
				["ForceUpdate"] = announced && server.ForceUpdate ? "1" : "0",
				["Description"] = announced ? "Version " + version.Trim() + " is available." + (server.ForceUpdate ? " Update to keep playing." : string.Empty) : string.Empty,
				["Version"] = version.Trim(),
			};
		}

		JObject Login(JObject r, string device)
		{
			string email = S(r, "emailID"), password = S(r, "password");
			bool facebook = S(r, "Registrar") == "Facebook" || S(r, "loginType") == "FB";
			JObject u;
			bool firstFacebook = false;
			if (facebook)
			{
				if (email.Length == 0) return Fail("Facebook id missing");
				u = store.Find("fb", email);
				if (u == null)
				{
					firstFacebook = true;
					// a guest signing in with Facebook keeps the progress of the guest profile
					u = store.Find("user", S(r, "userID")) ?? store.Find("device", device);
					if (u == null || u["identities"]["fb"] != null) u = NewUser(device);
					store.SetIdentity(u, "fb", email);
					JObject st = Stats(u);
					st["loginType"] = "FB";
					if (S(r, "firstName").Length > 0) st["nickName"] = S(r, "firstName");
				}
			}
			else if (email.Length > 0 && password.Length > 0)
			{
				u = store.Find("email", email);
				if (u == null || (string)u["passwordHash"] != Hash(password)) return null;
			}
			else
			{
				u = store.Find("user", S(r, "userID")) ?? store.Find("device", device) ?? store.Find("ac", S(r, "AC")) ?? NewUser(device);
			}
			// a player with a match played (the synced wins and losses: the client's TOTAL_MATCHES) is past the tutorial
			if (u["profile"]["UserGameData"] is JObject games && I(games["wins"]) + I(games["losses"]) > 0) Stats(u)["ftue"] = "0";
			int week = LeagueWeek(server.UtcNow);
			bool weekReset = I(u["seenWeek"]) < week;
			u["seenWeek"] = week;
			RollWeek(u, week);
			AddPromotions(u);
			u["lastLogin"] = DateText(server.UtcNow);
			store.Save(u);
			JObject d = Dashboard(u, weekReset);
			if (firstFacebook) d["isOldFBuser"] = false; // the account's first Facebook log-in
			return d;
		}

		/// <summary>Gives the user each promotion the game's data names that the user does not hold yet, unseen and unclaimed.</summary>
		void AddPromotions(JObject u)
		{
			JObject profile = (JObject)u["profile"];
			JArray promos = profile["PromotionsInfo"] as JArray;
			if (promos == null) profile["PromotionsInfo"] = promos = new JArray();
			foreach (string id in server.catalog.PromotionIds)
				if (!promos.OfType<JObject>().Any(p => S(p, "promotionID") == id))
					promos.Add(new JObject { ["promotionID"] = id, ["hasSeen"] = "0", ["hasClaimed"] = "0" });
		}

		JObject Dashboard(JObject u, bool weekReset)
		{
			JObject d = ServerTime(new JObject { ["userID"] = u["userID"] }, null);
			JObject tour = (JObject)u["tour"];
			d["status"] = "1";
			d["statusMsg"] = string.Empty;
			d["AC"] = u["identities"]["ac"];
			d["weekReset"] = weekReset ? "true" : "false";
			d["Division"] = tour["leagueName"];
			d["OldDivision"] = u["tourPrev"] is JObject prev ? prev["leagueName"] : tour["leagueName"];
			d["previousLeagueID"] = Math.Max(0, server.catalog.Leagues.IndexOf((string)d["OldDivision"]));
			d["isOldFBuser"] = u["identities"]["fb"] != null;
			d["UserCourtData"] = new JObject { ["courtData"] = u["courts"].DeepClone() };
			d["UserProfileData"] = u["profile"].DeepClone();
			return d;
		}

		JObject Register(JObject r, string device)
		{
			string email = S(r, "emailID"), password = S(r, "password");
			if (email.Length == 0 || password.Length == 0) return Fail("Email and password are needed");
			if (store.Find("email", email) != null) return Fail("This email is already registered");
			JObject u = store.Find("device", device);
			if (u == null || u["identities"]["email"] != null) u = NewUser(device);
			store.SetIdentity(u, "email", email);
			u["passwordHash"] = Hash(password);
			JObject st = Stats(u);
			st["emailID"] = email;
			st["loginType"] = "Quavovel";
			string nick = S(r, "nickName");
			if (nick.Length > 0) st["nickName"] = nick;
			if (S(r, "RefferalCode").Length > 0) u["referralCode"] = S(r, "RefferalCode");
			store.Save(u);
			return Ok("Registered");
		}

		static string Hash(string password)
		{
			return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(password)));
		}

		/// <summary>Turns a stash of the old kind (numbered branded gear) into the current one: numbered gear
		/// becomes the common gear "<n>C", and the answer is the caller's profile with that stash.</summary>
		JObject ConvertStash(JObject r, string device)
		{
			JObject u = Caller(r, device);
			JObject stash = (r["myStash"] ?? r["MyStash"] ?? u?["profile"]["MyStash"] ?? new JObject()).DeepClone() as JObject;
			foreach (string part in new[] { "Jersey", "Shorts", "Shoes" })
			{
				JArray common = stash["common" + part + "Array"] as JArray ?? new JArray();
				foreach (JToken n in (stash["branded" + part + "Array"] as JArray ?? new JArray()))
					if (!common.Any(c => (string)c == n + "C")) common.Add(n + "C");
				if (common.Count == 0) common.Add("1000C");
				stash["common" + part + "Array"] = common;
				stash["branded" + part + "Array"] = new JArray();
			}
			JObject profile = u != null ? (JObject)u["profile"] : Defaults.Profile(string.Empty, device, server.catalog, DateText(server.UtcNow));
			profile["MyStash"] = stash;
			if (u != null) store.Save(u);
			return (JObject)profile.DeepClone();
		}

		#endregion

		#region sync

		static readonly Dictionary<string, string> SyncSections = new Dictionary<string, string>
		{
			["UserStats"] = "UserStats", ["UserGameData"] = "UserGameData", ["Achievement"] = "AchievementStatusData", ["UserStash"] = "MyStash",
		};

		JObject Sync(JObject r, string device)
		{
			JObject u = Caller(r, device);
			if (u == null) return Fail("Unknown user");
			string type = S(r, "SyncType");
			JObject profile = (JObject)u["profile"];
			string section;
			if (SyncSections.TryGetValue(type, out section))
			{
				JObject data = ParseData(r);
				if (data == null) return Fail("Bad data");
				if (section == "UserStats")
				{
					// the server owns the identity of the profile
					data["userID"] = u["userID"];
				}
				profile[section] = data;
			}
			else if (type == "LastUpdate")
				u["lastUpdated"] = S(r, "lastUpdated");
			else if (type == "UserArena")
			{
				JArray courts = (JArray)u["courts"];
				JObject court = courts.OfType<JObject>().FirstOrDefault(c => S(c, "arenaID") == S(r, "arenaID"));
				if (court == null) courts.Add(court = new JObject { ["arenaID"] = S(r, "arenaID") });
				foreach (string f in new[] { "bestScore", "totalLosses", "totalWins", "cumulativeWins" }) court[f] = S(r, f);
			}
			else if (type == "Promotions")
			{
				JObject data = ParseData(r);
				if (data == null) return Fail("Bad data");
				JArray promos = profile["PromotionsInfo"] as JArray;
				if (promos == null) profile["PromotionsInfo"] = promos = new JArray();
				JToken old = promos.OfType<JObject>().FirstOrDefault(p => S(p, "promotionID") == S(data, "promotionID"));
				if (old != null) old.Replace(data); else promos.Add(data);
			}
			else return Fail("Unknown SyncType");
			store.Save(u);
			return Ok("Synced " + type);
		}

		static JObject ParseData(JObject r)
		{
			JToken d = r["data"];
			if (d is JObject o) return o;
			try { return JObject.Parse(S(r, "data")); }
			catch (JsonException) { return null; }
		}

		#endregion

		#region weekly tournament

		/// <summary>Moves the user's weekly entries on to this week: last week's become "prev", a new week starts at 0,
		/// and the league moves as the game's league zones say: up one for a finish in the promotion zone of its league last
		/// week (with a score), down one for a finish past the demotion zone.</summary>
		void RollWeek(JObject u, int week)
		{
			JObject st = Stats(u);
			JObject tour = u["tour"] as JObject;
			if (tour != null && I(tour["weekNo"]) == week) return;
			string league = tour != null ? (string)tour["leagueName"] : null;
			if (tour != null && I(tour["weekNo"]) == week - 1)
			{
				u["tourPrev"] = tour;
				int rank = RankIn(week - 1, u, e => (string)e["leagueName"] == league);
				if (rank >= 1 && rank <= server.catalog.PromotionRank && I(tour["score"]) > 0) league = server.catalog.NextLeague(league);
				else if (rank > server.catalog.DemotionRank) league = server.catalog.PreviousLeague(league);
			}
			else u.Remove("tourPrev");
			if (string.IsNullOrWhiteSpace(league)) league = S(st, "leagueName");
			if (string.IsNullOrWhiteSpace(league)) league = server.catalog.FirstLeague;
			st["leagueName"] = league;
			u["tour"] = new JObject
			{
				["weekNo"] = week, ["score"] = 0, ["leagueName"] = league, ["userID"] = u["userID"], ["nickName"] = st["nickName"],
				["schoolID"] = st["selectedUniversityId"] ?? string.Empty, ["xp"] = I(st["xp"]), ["pic_URL"] = string.Empty, ["title"] = string.Empty,
			};
		}

		static JObject EntryFor(JObject u, string key, int week)
		{
			JObject e = u[key] as JObject;
			if (e != null && I(e["weekNo"]) == week) return e;
			e = u[key + "Prev"] as JObject;
			return e != null && I(e["weekNo"]) == week ? e : null;
		}

		/// <summary>The entries of one week (tour, m2g or tpc) that pass the filter, best first.</summary>
		List<JObject> Ranked(string key, int week, Func<JObject, bool> filter, Func<JObject, long> score)
		{
			List<JObject> list = new List<JObject>();
			foreach (JObject u in store.Users)
			{
				JObject e = EntryFor(u, key, week);
				if (e != null && filter(e)) list.Add(e);
			}
			list = list.OrderByDescending(score).ThenByDescending(e => I(e["xp"])).ThenBy(e => (string)e["userID"], StringComparer.Ordinal).ToList();
			return list;
		}

		int RankIn(int week, JObject u, Func<JObject, bool> filter)
		{
			List<JObject> list = Ranked("tour", week, filter, e => I(e["score"]));
			return list.FindIndex(e => (string)e["userID"] == (string)u["userID"]) + 1;
		}

		static JObject Row(JObject e, int rank)
		{
			JObject row = new JObject
			{
				["status"] = "1", ["statusMsg"] = string.Empty,
				["title"] = S(e, "title"), ["userID"] = S(e, "userID"), ["pic_URL"] = S(e, "pic_URL"), ["nickName"] = S(e, "nickName"),
				["schoolID"] = S(e, "schoolID"), ["division"] = S(e, "leagueName"), ["timeTaken"] = S(e, "timeTaken"),
				["leagueName"] = S(e, "leagueName"), ["schoolID_weekNo"] = S(e, "schoolID") + "_" + I(e["weekNo"]), ["pic_URL_Cache"] = string.Empty,
				["xp"] = I(e["xp"]), ["rank"] = rank, ["score"] = I(e["score"]), ["weekNo"] = I(e["weekNo"]), ["nodeLevel"] = I(e["nodeLevel"]),
				["leagueScore"] = I(e["score"]), ["tournamentCurrency"] = I(e["score"]),
			};
			return row;
		}

		/// <summary>The caller's row on a board the caller is not part of: no player (no userID) and no rank, which the client
		/// reads as "not part of this leaderboard".</summary>
		static JObject NotInBoard()
		{
			return new JObject { ["rank"] = 0 };
		}

		/// <summary>One leaderboard (allTournaments): the caller's row, the top rows (ten, or the whole board for a league,
		/// whose promotion and demotion zones the client draws on it), and up to five rows on each side of the caller.</summary>
		static JObject Segment(List<JObject> ranked, string userID, int topCount = 10)
		{
			int mine = ranked.FindIndex(e => (string)e["userID"] == userID);
			JArray top = new JArray(), above = new JArray(), below = new JArray();
			for (int i = 0; i < ranked.Count && i < topCount; i++) top.Add(Row(ranked[i], i + 1));
			if (mine >= topCount)
			{
				for (int i = Math.Max(topCount, mine - 5); i < mine; i++) above.Add(Row(ranked[i], i + 1));
				for (int i = mine + 1; i < ranked.Count && i <= mine + 5; i++) below.Add(Row(ranked[i], i + 1));
			}
			return new JObject
			{
				["userSpecificData"] = mine >= 0 ? Row(ranked[mine], mine + 1) : NotInBoard(),
				["segmentSpecificData"] = new JObject { ["topTen"] = top, ["aboveList"] = above, ["belowList"] = below, ["TotalLength"] = ranked.Count },
			};
		}

		JObject Tournament(JObject r, string device)
		{
			string action = S(r, "Action");
			JObject u = Caller(r, device);
			if (action == "USERINFO") return UserInfo(r, device);
			if (u == null) return Fail("Unknown user");
			int week = LeagueWeek(server.UtcNow);
			RollWeek(u, week);
			JObject tour = (JObject)u["tour"];
			JObject st = Stats(u);
			if (action == "SYNC_DATA")
			{
				tour["score"] = I(tour["score"]) + Math.Max(0, I(r["tournamentCurrency"]));
				foreach (string f in new[] { "schoolID", "pic_URL", "title", "nickName" }) if (S(r, f).Length > 0) tour[f] = S(r, f);
				tour["xp"] = I(r["xp"]);
				store.Save(u);
				return new JObject { ["status"] = "1", ["statusMsg"] = string.Empty, ["leagueName"] = tour["leagueName"] };
			}
			if (action == "GET")
			{
				HashSet<string> friends = FriendIds(S(r, "fbdata"));
				string me = (string)u["userID"];
				Func<JObject, bool> played = e => I(e["score"]) > 0 || (string)e["userID"] == me;
				string school = S(tour, "schoolID"), league = S(tour, "leagueName");
				store.Save(u);
				return new JObject
				{
					["status"] = "1", ["statusMsg"] = string.Empty, ["leagueName"] = league,
					["elapsedTime"] = SpanText(LeagueElapsed(server.UtcNow)),
					["school"] = Segment(Ranked("tour", week, e => played(e) && S(e, "schoolID") == school, e => I(e["score"])), me),
					["conference"] = Segment(Ranked("tour", week, played, e => I(e["score"])), me),
					["qualifier"] = Segment(Ranked("tour", week, e => played(e) && S(e, "leagueName") == league, e => I(e["score"])), me, int.MaxValue),
					["friends"] = Segment(Ranked("tour", week, e => (string)e["userID"] == me || friends.Contains(S(e, "pic_URL")), e => I(e["score"])), me),
				};
			}
			if (action == "GET_REWARD")
			{
				JArray rewards = Rewards(u, week);
				store.Save(u);
				return new JObject { ["status"] = "1", ["statusMsg"] = string.Empty, ["Rewards"] = rewards.Count > 0 ? rewards : null };
			}
			if (action == "REMOVE_REWARD")
			{
				JArray pending = u["rewards"]?["pending"] as JArray;
				JToken claimed = pending?.FirstOrDefault(p => S((JObject)p, "rewardType") == S(r, "rewardType"));
				if (claimed != null) claimed.Remove();
				store.Save(u);
				return Ok(claimed != null ? "Removed" : "Nothing to remove");
			}
			if (action == "SCHOOL_RANK" || action == "WORLD_RANK" || action == "QUALIFIER_CHAMPION_RANK")
			{
				JObject other = store.Find("user", S(r, "userID")) ?? u;
				JObject e = EntryFor(other, "tour", week);
				int rank = e == null ? 0 : RankIn(week, other, x => action == "WORLD_RANK" || (action == "SCHOOL_RANK" ? S(x, "schoolID") == S(e, "schoolID") : S(x, "leagueName") == S(e, "leagueName")));
				return new JObject { ["status"] = "1", ["statusMsg"] = string.Empty, ["rank"] = rank };
			}
			return Fail("Unknown Action");
		}

		static HashSet<string> FriendIds(string fbdata)
		{
			HashSet<string> ids = new HashSet<string>();
			if (fbdata.Length == 0) return ids;
			try
			{
				foreach (JToken id in JToken.Parse(fbdata).SelectTokens("$..id")) ids.Add(id.ToString());
			}
			catch (JsonException) { }
			return ids;
		}

		/// <summary>Last week's standings of the user that are not yet claimed: school and world (with the quartile the
		/// rank falls in), the league ("division", the ranks its league has prizes for) and M2G (a finished map). Worked out once a week.</summary>
		JArray Rewards(JObject u, int week)
		{
			JObject rec = u["rewards"] as JObject;
			if (rec == null || I(rec["weekNo"]) != week)
			{
				JArray pending = new JArray();
				string me = (string)u["userID"];
				JObject e = EntryFor(u, "tour", week - 1);
				if (e != null && I(e["score"]) > 0)
				{
					Func<JObject, bool> played = x => I(x["score"]) > 0;
					AddStanding(pending, "school", Ranked("tour", week - 1, x => played(x) && S(x, "schoolID") == S(e, "schoolID"), x => I(x["score"])), me);
					AddStanding(pending, "conference", Ranked("tour", week - 1, played, x => I(x["score"])), me);
					List<JObject> league = Ranked("tour", week - 1, x => played(x) && S(x, "leagueName") == S(e, "leagueName"), x => I(x["score"]));
					int rank = league.FindIndex(x => (string)x["userID"] == me) + 1;
					int prizes;
					if (!server.catalog.LeaguePrizes.TryGetValue(S(e, "leagueName"), out prizes)) prizes = 0;
					if (rank >= 1 && rank <= prizes) pending.Add(new JObject { ["rewardType"] = "division", ["userRank"] = rank.ToString(), ["winGroup"] = S(e, "leagueName") });
				}
				int m2gWeek = M2GWeek(server.UtcNow) - 1;
				JObject m = EntryFor(u, "m2g", m2gWeek);
				if (m != null && I(m["nodeLevel"]) > 0)
				{
					AddStanding(pending, "m2g", Ranked("m2g", m2gWeek, x => I(x["nodeLevel"]) > 0, M2GScore), me);
				}
				rec = new JObject { ["weekNo"] = week, ["pending"] = pending };
				u["rewards"] = rec;
			}
			return (JArray)rec["pending"].DeepClone();
		}

		static void AddStanding(JArray pending, string type, List<JObject> ranked, string me)
		{
			int rank = ranked.FindIndex(x => (string)x["userID"] == me) + 1;
			if (rank == 0) return;
			string[] quartiles = { "first", "second", "third", "fourth" };
			int q = Math.Min(3, (rank - 1) * 4 / ranked.Count);
			pending.Add(new JObject { ["rewardType"] = type, ["userRank"] = rank.ToString(), ["winGroup"] = quartiles[q] });
		}

		JObject UserInfo(JObject r, string device)
		{
			JObject other = store.Find("user", S(r, "userID"));
			if (other == null) return Fail("No such player");
			JObject profile = (JObject)other["profile"];
			return new JObject
			{
				["status"] = "1", ["statusMsg"] = string.Empty,
				["UserGameData"] = profile["UserGameData"].DeepClone(), ["UserStats"] = profile["UserStats"].DeepClone(),
			};
		}

		#endregion

		#region march to glory

		/// <summary>This week's fifteen M2G universities: the catalog's universities but the player's own, in an order drawn
		/// from the M2G week number.</summary>
		JObject M2GList(JObject r, string device)
		{
			JObject u = Caller(r, device);
			string own = u == null ? string.Empty : S(Stats(u), "selectedUniversityId");
			List<string> ids = server.catalog.UniversityIds.Where(id => !id.Equals(own, StringComparison.OrdinalIgnoreCase)).ToList();
			Random rnd = new Random(M2GWeek(server.UtcNow));
			ids = ids.OrderBy(x => rnd.Next()).Take(15).ToList();
			return new JObject { ["status"] = "1", ["statusMsg"] = string.Empty, ["m2gUnivList"] = new JArray(ids) };
		}

		static long M2GScore(JObject e)
		{
			// more nodes first, then the shorter time
			return I(e["nodeLevel"]) * 100000000L - (long)TimeSpan.Parse(S(e, "timeTaken").Length > 0 ? S(e, "timeTaken") : "0").TotalSeconds;
		}

		JObject M2GSync(JObject r, string device)
		{
			JObject u = Caller(r, device);
			if (u == null) return Fail("Unknown user");
			DateTime now = server.UtcNow;
			int week = M2GWeek(now);
			JObject m = u["m2g"] as JObject;
			if (m == null || I(m["weekNo"]) != week)
			{
				if (m != null && I(m["weekNo"]) == week - 1) u["m2gPrev"] = m; else u.Remove("m2gPrev");
				m = new JObject { ["weekNo"] = week, ["userID"] = u["userID"], ["started"] = DateText(now), ["nodeLevel"] = 0, ["timeTaken"] = "0.00:00:00" };
				u["m2g"] = m;
			}
			if (S(r, "startAgain") == "true") { m["started"] = DateText(now); m["nodeLevel"] = 0; }
			m["nodeLevel"] = I(r["nodeLevel"]);
			m["timeTaken"] = SpanText(now - DateTime.ParseExact(S(m, "started"), "MM/dd/yyyy HH:mm:ss", US));
			foreach (string f in new[] { "schoolID", "pic_URL", "title", "nickName" }) m[f] = S(r, f);
			m["xp"] = I(r["xp"]);
			store.Save(u);
			return Ok("Synced");
		}

		JObject M2GBoard(JObject r, string device, int weekOffset)
		{
			JObject u = Caller(r, device);
			DateTime now = server.UtcNow;
			int week = M2GWeek(now) + weekOffset;
			List<JObject> board = Ranked("m2g", week, e => I(e["nodeLevel"]) > 0 || (u != null && (string)e["userID"] == (string)u["userID"]), M2GScore);
			string me = u == null ? string.Empty : (string)u["userID"];
			int mine = board.FindIndex(e => (string)e["userID"] == me);
			JArray rows = new JArray();
			for (int i = 0; i < board.Count && i < 100; i++) rows.Add(Row(board[i], i + 1));
			return new JObject
			{
				["status"] = "1", ["statusMsg"] = string.Empty, ["leagueName"] = u == null ? string.Empty : S((JObject)u["tour"], "leagueName"),
				["elapsedTime"] = SpanText(weekOffset == 0 ? M2GElapsed(now) : TimeSpan.FromDays(server.catalog.M2GDays)),
				["leaderBoard"] = new JObject
				{
					["status"] = "1", ["statusMsg"] = string.Empty, ["segmentSpecificData"] = rows,
					["userSpecificData"] = mine >= 0 ? Row(board[mine], mine + 1) : NotInBoard(),
				},
			};
		}

		#endregion

		#region three point contest

		/// <summary>The 3PC schedule (Los Angeles time, days Mon=1..Sun=7): one event a week whose rounds are the days, each from
		/// 00:00:00 to 22:59:59, so an hour lies between a round and the next (between rounds the key stays the day's round).
		/// The player's round data (best score, matches, accuracy) and the round's prize pool (entry fees paid) come from the store.</summary>
		JObject ThreePCBlock(JObject u, DateTime now)
		{
			DateTime la = LosAngeles(now);
			int round = ((int)la.DayOfWeek + 6) % 7 + 1;
			string roundKey = RoundKey(now);
			JArray rounds = new JArray();
			for (int d = 1; d <= 7; d++)
				rounds.Add(new JObject { ["startDay"] = d.ToString(), ["endDay"] = d.ToString(), ["startTime"] = "00:00:00", ["endTime"] = "22:59:59", ["playStart"] = string.Empty });
			JObject mine = u?["tpc"] as JObject;
			if (mine != null && S(mine, "round") != roundKey) mine = null;
			// the player's own play window in today's round: when it joined (LA time)
			if (mine != null) rounds[round - 1]["playStart"] = S(mine, "playStart");
			int pool = store.Users.Select(x => x["tpc"] as JObject).Where(t => t != null && S(t, "round") == roundKey).Sum(t => I(t["fees"]));
			return new JObject
			{
				["LAServerTime"] = DateText(la),
				["threePCliveEventTime"] = new JObject
				{
					["liveEventTime"] = new JArray(new JObject { ["roundTimeData"] = rounds }),
					["moreInfo"] = new JObject
					{
						["prizePool"] = pool, ["score"] = mine == null ? 0 : I(mine["score"]), ["matchCount"] = mine == null ? "0" : S(mine, "matchCount"),
						["roundNumber"] = round.ToString(), ["accuracy"] = mine == null ? "0" : S(mine, "accuracy"), ["weekNo_eventID_roundNo"] = roundKey,
					},
				},
			};
		}

		string RoundKey(DateTime now)
		{
			DateTime la = LosAngeles(now);
			return WeekNo(la) + "_0_" + (((int)la.DayOfWeek + 6) % 7 + 1);
		}

		JObject ThreePC(JObject r, string device)
		{
			JObject u = Caller(r, device);
			if (u == null) return Fail("Unknown user");
			string action = S(r, "Action"), roundKey = RoundKey(server.UtcNow);
			JObject t = u["tpc"] as JObject;
			if (action == "SYNC_3PCDATA")
			{
				if (t == null || S(t, "round") != roundKey)
				{
					if (t != null) u["tpcPrev"] = t;
					t = new JObject { ["round"] = roundKey, ["userID"] = u["userID"], ["score"] = 0, ["matchCount"] = "0", ["accuracy"] = "0", ["fees"] = 0 };
					u["tpc"] = t;
				}
				t["score"] = Math.Max(I(t["score"]), I(r["score"]));
				t["accuracy"] = Math.Max(I(t["accuracy"]), I(r["accuracy"])).ToString();
				t["matchCount"] = Math.Max(I(t["matchCount"]), I(r["matchCount"])).ToString();
				t["fees"] = I(t["fees"]) + Math.Max(0, I(r["prize"]));
				// score 0 and match count 0: the player joined, its play window starts now
				if (S(r, "score") == "0" && S(r, "matchCount") == "0") t["playStart"] = LosAngeles(server.UtcNow).ToString("HH:mm:ss", CultureInfo.InvariantCulture);
				t["prizeCurrency"] = S(r, "prizeCurrency");
				foreach (string f in new[] { "nickName", "pic_URL" }) t[f] = S(r, f);
				t["xp"] = I(r["xp"]);
				store.Save(u);
				return Ok("Synced");
			}
			if (action == "CHECK_NEXTROUND")
			{
				// in the round once joined, or qualified by having played the round before
				string[] k = roundKey.Split('_');
				string before = k[0] + "_0_" + (int.Parse(k[2]) - 1);
				JObject prev = new[] { t, u["tpcPrev"] as JObject }.FirstOrDefault(x => x != null && S(x, "round") == before);
				bool eligible = (t != null && S(t, "round") == roundKey) || (prev != null && I(prev["matchCount"]) > 0);
				return new JObject { ["status"] = "1", ["eligibleForCurrRound"] = eligible };
			}
			if (action == "GET3PC")
			{
				List<JObject> list = store.Users.Select(x => x["tpc"] as JObject).Where(x => x != null && S(x, "round") == roundKey)
					.OrderByDescending(x => I(x["score"])).ThenByDescending(x => I(x["accuracy"])).ThenBy(x => (string)x["userID"], StringComparer.Ordinal).ToList();
				return new JObject { ["status"] = "1", ["statusMsg"] = string.Empty, ["ThreePC"] = Segment(list, (string)u["userID"]) };
			}
			return Fail("Unknown Action");
		}

		#endregion

		#region gifts, in-app orders, records

		JObject SaveGift(JObject r, string device)
		{
			JObject u = Caller(r, device);
			JArray receivers = r["receiverID"] as JArray ?? new JArray();
			foreach (JToken to in receivers)
			{
				JObject gift = new JObject
				{
					["quantity"] = S(r, "quantity"), ["senderNickName"] = S(r, "senderNickName"), ["receiverID"] = to.ToString(),
					["type"] = S(r, "type"), ["senderID"] = S(r, "senderID"),
				};
				store.Gifts.Add(gift);
			}
			store.SaveGifts();
			return Ok("Sent " + receivers.Count);
		}

		JObject GetGift(JObject r, string device)
		{
			string me = S(r, "receiverID");
			JArray mine = new JArray(store.Gifts.Where(g => S((JObject)g, "receiverID") == me).Select(g => g.DeepClone()));
			return new JObject { ["status"] = "1", ["statusMsg"] = string.Empty, ["gifts"] = mine };
		}

		JObject RemoveGift(JObject r, string device)
		{
			string me = S(r, "receiverID");
			HashSet<string> senders = new HashSet<string>((r["senderID"] as JArray ?? new JArray()).Select(s => s.ToString()));
			List<JToken> gone = store.Gifts.Where(g => S((JObject)g, "receiverID") == me && senders.Contains(S((JObject)g, "senderID"))).ToList();
			foreach (JToken g in gone) g.Remove();
			store.SaveGifts();
			return Ok("Removed " + gone.Count);
		}

		/// <summary>Checks a purchase receipt: it must name a product and a transaction, and the transaction must not have
		/// been redeemed before (by anyone). The stand-in store gives no real receipts, so an ordinary purchase fails.</summary>
		// The store's receipt check: the stand-in holds no store key and cannot verify a receipt, so every order is kept
		// and answered invalid, as a purchase check that cannot be passed.
		JObject SaveInAppOrder(JObject r, string device)
		{
			Record(r, device, "inAppOrders");
			return new JObject { ["status"] = "1", ["inAppValid"] = "0" };
		}

		/// <summary>Requests whose answer the client ignores (analytics, match details, pushes, orders): kept in the user's
		/// record under the given list, newest last, at most 200.</summary>
		JObject Record(JObject r, string device, string list)
		{
			JObject u = Caller(r, device);
			if (u == null) return Fail("Unknown user");
			JArray items = u[list] as JArray;
			if (items == null) u[list] = items = new JArray();
			JObject item = (JObject)r.DeepClone();
			item["at"] = DateText(server.UtcNow);
			items.Add(item);
			while (items.Count > 200) items.RemoveAt(0);
			store.Save(u);
			return Ok("Saved");
		}

		#endregion
	}
}
