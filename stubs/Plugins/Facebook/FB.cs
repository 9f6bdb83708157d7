// Stands in for the Facebook SDK for Unity 7.x (Facebook.Unity: FB, AccessToken, HttpMethod, OGActionType, the result
// interfaces): a plain sign-in stand-in with no network.
// The Facebook account on the device is given by the setting FB_USER="id:name" (optionally "id:name:email"; friends
// who play in FB_FRIENDS="id:name,id:name", friends who don't in FB_INVITABLE_FRIENDS, alike); a test sets them before
// it starts the game (read again after each EngineHost.Reset). Without an account every login is cancelled and
// FB.IsLoggedIn stays false; with one, the game's login signs it in (the token is kept in PlayerPrefs, so FB.Init
// restores it on the next run, as the SDK does). Graph calls answer from that account.
using System;
using System.Collections.Generic;
using System.Globalization;
using Facebook.MiniJSON;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();

	public delegate void HideUnityDelegate(bool isUnityShown);

	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public enum HttpMethod { GET, POST, DELETE }

	public enum OGActionType { SEND, ASKFOR, TURN }

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }

		public string TokenString { get; private set; }
		public DateTime ExpirationTime { get; private set; }
		public IEnumerable<string> Permissions { get; private set; }
		public string UserId { get; private set; }
		public DateTime? LastRefresh { get; private set; }

		internal AccessToken(string tokenString, string userId, DateTime expirationTime, List<string> permissions, DateTime lastRefresh)
		{
			TokenString = tokenString;
			UserId = userId;
			ExpirationTime = expirationTime;
			Permissions = permissions;
			LastRefresh = lastRefresh;
		}
	}

	public static class FB
	{
		const string TokenPref = "FBStandIn.SignedInUser";

		class Account
		{
			public string id, name, email;
			public List<KeyValuePair<string, string>> friends = new List<KeyValuePair<string, string>>();
			public List<KeyValuePair<string, string>> invitable = new List<KeyValuePair<string, string>>();
			public string firstName { get { int sp = name.IndexOf(' '); return sp < 0 ? name : name.Substring(0, sp); } }
			public string lastName { get { int sp = name.IndexOf(' '); return sp < 0 ? string.Empty : name.Substring(sp + 1); } }
		}

		static Account account;
		static bool accountRead;
		static int callbackId;
		static int requestId;
		static readonly Dictionary<string, long> scores = new Dictionary<string, long>();

		public static bool IsInitialized { get; private set; }

		public static bool IsLoggedIn
		{
			get { return AccessToken.CurrentAccessToken != null && AccessToken.CurrentAccessToken.ExpirationTime > DateTime.UtcNow; }
		}

		// Between tests (EngineHost.Reset): signed out, the account read again from FB_USER.
		internal static void EngineReset()
		{
			AccessToken.CurrentAccessToken = null;
			IsInitialized = false;
			account = null;
			accountRead = false;
			scores.Clear();
		}

		static Account CurrentAccount
		{
			get
			{
				if (!accountRead)
				{
					accountRead = true;
					string user = Environment.GetEnvironmentVariable("FB_USER");
					if (!string.IsNullOrEmpty(user))
					{
						string[] parts = user.Split(new[] { ':' }, 3);
						account = new Account { id = parts[0].Trim(), name = parts.Length > 1 ? parts[1].Trim() : parts[0].Trim() };
						account.email = parts.Length > 2 ? parts[2].Trim() : account.id + "@facebook.example";
						string friends = Environment.GetEnvironmentVariable("FB_FRIENDS");
						if (!string.IsNullOrEmpty(friends)) foreach (string f in friends.Split(',')) AddFriend(account.friends, f);
						string invitable = Environment.GetEnvironmentVariable("FB_INVITABLE_FRIENDS");
						if (!string.IsNullOrEmpty(invitable)) foreach (string f in invitable.Split(',')) AddFriend(account.invitable, f);
					}
				}
				return account;
			}
		}

		static void AddFriend(List<KeyValuePair<string, string>> list, string f)
		{
			string[] p = f.Split(new[] { ':' }, 2);
			if (p[0].Trim().Length > 0) list.Add(new KeyValuePair<string, string>(p[0].Trim(), p.Length > 1 ? p[1].Trim() : p[0].Trim()));
		}

		public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
		{
			IsInitialized = true;
			Account a = CurrentAccount;
			if (a != null && AccessToken.CurrentAccessToken == null && PlayerPrefs.GetString(TokenPref, string.Empty) == a.id)
				SignIn(a, new List<string> { "public_profile" });
			if (onInitComplete != null) onInitComplete();
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			LogIn(permissions, callback);
		}

		public static void LogOut()
		{
			AccessToken.CurrentAccessToken = null;
			PlayerPrefs.DeleteKey(TokenPref);
		}

		// Graph API over the account: me (id, name, first_name, last_name, email, picture), me/picture, me/friends,
		// me/invitable_friends, me/scores (POST stores a score), app/scores.
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
		{
			object answer = Graph(query, method, formData);
			// The callback runs before API returns and no request leaves the device. The SDK
			// answers a Graph call later, once its web request completes.
			if (callback != null) callback(new Result(Json.Serialize(answer)));
		}

		public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
		{
			// Message, filters, exclusions, recipient limit, data and title are ignored, and no
			// dialog opens. The request succeeds at once with exactly the given recipients, or
			// none when to is null, whereas the SDK shows a dialog where the user picks friends or
			// cancels.
			SendRequest(to, callback);
		}

		public static void AppRequest(string message, OGActionType actionType, string objectId, IEnumerable<string> to, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
		{
			SendRequest(to, callback);
		}

		public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
		{
			// No dialog opens and the link and its text are ignored: a signed-in user always gets
			// a post id at once. In the SDK the user sees a share dialog and may cancel it.
			Share(callback);
		}

		public static void FeedShare(string toID = "", Uri link = null, string linkName = "", string linkCaption = "", string linkDescription = "", Uri picture = null, string mediaSource = "", FacebookDelegate<IShareResult> callback = null)
		{
			Share(callback);
		}

		// App events go nowhere here (analytics).
		public static void LogPurchase(float logPurchase, string currency = null, Dictionary<string, object> parameters = null) { }

		static void LogIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			Account a = CurrentAccount;
			string cb = NextCallbackId();
			if (a == null)
			{
				if (callback != null) callback(new Result(Json.Serialize(new Dictionary<string, object> { { "cancelled", true }, { "callback_id", cb } })));
				return;
			}
			List<string> granted = new List<string>();
			// Every permission asked for is granted and none is declined, whereas the SDK's login
			// dialog lets the user decline some or cancel.
			if (permissions != null) foreach (string p in permissions) if (!granted.Contains(p)) granted.Add(p);
			if (IsLoggedIn && AccessToken.CurrentAccessToken.UserId == a.id)
				foreach (string p in AccessToken.CurrentAccessToken.Permissions) if (!granted.Contains(p)) granted.Add(p);
			AccessToken token = SignIn(a, granted);
			PlayerPrefs.SetString(TokenPref, a.id);
			if (callback == null) return;
			callback(new Result(Json.Serialize(new Dictionary<string, object> {
				{ "access_token", token.TokenString },
				{ "user_id", token.UserId },
				{ "granted_permissions", granted },
				{ "declined_permissions", new List<object>() },
				{ "expiration_timestamp", UnixTime(token.ExpirationTime) },
				{ "last_refresh", UnixTime(token.LastRefresh.Value) },
				{ "callback_id", cb }
			})));
		}

		static AccessToken SignIn(Account a, List<string> permissions)
		{
			DateTime now = DateTime.UtcNow;
			AccessToken token = new AccessToken("EAA" + Guid.NewGuid().ToString("N"), a.id, now.AddDays(60), permissions, now);
			AccessToken.CurrentAccessToken = token;
			return token;
		}

		static object Graph(string query, HttpMethod method, IDictionary<string, string> formData)
		{
			string path = query ?? string.Empty;
			Dictionary<string, string> args = new Dictionary<string, string>();
			int q = path.IndexOf('?');
			if (q >= 0)
			{
				foreach (string pair in path.Substring(q + 1).Split('&'))
				{
					int eq = pair.IndexOf('=');
					if (eq > 0) args[Uri.UnescapeDataString(pair.Substring(0, eq))] = Uri.UnescapeDataString(pair.Substring(eq + 1));
				}
				path = path.Substring(0, q);
			}
			path = path.Trim('/');
			if (formData != null) foreach (KeyValuePair<string, string> kv in formData) args[kv.Key] = kv.Value;

			Account a = IsLoggedIn ? CurrentAccount : null;
			if (a == null || AccessToken.CurrentAccessToken.UserId != a.id)
				return Error("An active access token must be used to query information about the current user.", "OAuthException", 2500);
			List<string> fields = Fields(args);

			if (path == "me" && method == HttpMethod.GET)
				return Person(a.id, a.name, a, fields.Count > 0 ? fields : new List<string> { "id", "name" });
			if (path == "me/picture" && method == HttpMethod.GET)
				return new Dictionary<string, object> { { "data", Picture(a.id, args.ContainsKey("type") ? args["type"] : "normal") } };
			if (path == "me/friends" && method == HttpMethod.GET)
			{
				List<object> data = new List<object>();
				List<string> wanted = fields.Count > 0 ? fields : new List<string> { "id", "name" };
				foreach (KeyValuePair<string, string> f in a.friends) data.Add(Person(f.Key, f.Value, null, wanted));
				return new Dictionary<string, object> { { "data", data }, { "summary", new Dictionary<string, object> { { "total_count", (long)data.Count } } } };
			}
			if (path == "me/invitable_friends" && method == HttpMethod.GET)
			{
				// each with its name and picture, whatever fields are asked for (the game asks "?limit=5000,fields=...")
				List<object> data = new List<object>();
				foreach (KeyValuePair<string, string> f in a.invitable) data.Add(Person(f.Key, f.Value, null, new List<string> { "id", "name", "picture" }));
				return new Dictionary<string, object> { { "data", data } };
			}
			if (path == "me/scores" && method == HttpMethod.POST)
			{
				long score;
				if (!args.ContainsKey("score") || !long.TryParse(args["score"], NumberStyles.Integer, CultureInfo.InvariantCulture, out score))
					return Error("(#100) Param score must be an integer", "OAuthException", 100);
				scores[a.id] = score;
				return new Dictionary<string, object> { { "success", true } };
			}
			if (path == "app/scores" && method == HttpMethod.GET)
			{
				List<object> data = new List<object>();
				if (scores.ContainsKey(a.id))
					data.Add(new Dictionary<string, object> { { "score", scores[a.id] }, { "user", new Dictionary<string, object> { { "id", a.id }, { "name", a.name } } } });
				return new Dictionary<string, object> { { "data", data } };
			}
			// Any other path or method gets this error here, although the Graph API serves many
			// more endpoints.
			return Error("Unsupported " + method.ToString().ToLowerInvariant() + " request.", "GraphMethodException", 100);
		}

		static List<string> Fields(Dictionary<string, string> args)
		{
			List<string> fields = new List<string>();
			string value;
			if (!args.TryGetValue("fields", out value)) return fields;
			foreach (string f in value.Split(','))
			{
				string name = f.Trim();
				// Modifiers such as picture.type(large) or picture{url} are cut off. A requested
				// picture therefore always comes back small with all its fields, whereas the Graph
				// API applies them.
				int dot = name.IndexOfAny(new[] { '.', '{' });
				if (dot >= 0) name = name.Substring(0, dot);
				if (name.Length > 0 && !fields.Contains(name)) fields.Add(name);
			}
			return fields;
		}

		// A person's fields; email, first and last name only for the signed-in account itself.
		static Dictionary<string, object> Person(string id, string name, Account self, List<string> fields)
		{
			Dictionary<string, object> p = new Dictionary<string, object>();
			foreach (string f in fields)
			{
				switch (f)
				{
					case "id": p["id"] = id; break;
					case "name": p["name"] = name; break;
					case "first_name": if (self != null) p["first_name"] = self.firstName; break;
					case "last_name": if (self != null) p["last_name"] = self.lastName; break;
					case "email": if (self != null) p["email"] = self.email; break;
					case "picture": p["picture"] = new Dictionary<string, object> { { "data", Picture(id, "small") } }; break;
				}
			}
			p["id"] = id;
			return p;
		}

		static Dictionary<string, object> Picture(string id, string type)
		{
			long size = type == "large" ? 200 : type == "normal" ? 100 : 50;
			return new Dictionary<string, object> {
				{ "height", size }, { "is_silhouette", true },
				{ "url", "http://graph.facebook.com/" + id + "/picture?type=" + type }, { "width", size }
			};
		}

		static Dictionary<string, object> Error(string message, string type, long code)
		{
			return new Dictionary<string, object> { { "error", new Dictionary<string, object> { { "message", message }, { "type", type }, { "code", code } } } };
		}

		static void SendRequest(IEnumerable<string> to, FacebookDelegate<IAppRequestResult> callback)
		{
			string cb = NextCallbackId();
			Dictionary<string, object> answer;
			if (!IsLoggedIn) answer = new Dictionary<string, object> { { "cancelled", true }, { "callback_id", cb } };
			else
			{
				List<object> recipients = new List<object>();
				if (to != null) foreach (string id in to) recipients.Add(id);
				answer = new Dictionary<string, object> { { "request", (++requestId).ToString(CultureInfo.InvariantCulture) }, { "to", recipients }, { "callback_id", cb } };
			}
			if (callback != null) callback(new Result(Json.Serialize(answer)));
		}

		static void Share(FacebookDelegate<IShareResult> callback)
		{
			string cb = NextCallbackId();
			Dictionary<string, object> answer;
			if (!IsLoggedIn) answer = new Dictionary<string, object> { { "cancelled", true }, { "callback_id", cb } };
			else answer = new Dictionary<string, object> { { "postId", AccessToken.CurrentAccessToken.UserId + "_" + (++requestId).ToString(CultureInfo.InvariantCulture) }, { "callback_id", cb } };
			if (callback != null) callback(new Result(Json.Serialize(answer)));
		}

		static string NextCallbackId() { return (++callbackId).ToString(CultureInfo.InvariantCulture); }

		static string UnixTime(DateTime t) { return ((long)(t - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds).ToString(CultureInfo.InvariantCulture); }
	}
}
