// Stand-in game server: the hub, play and monitor sockets. Socket.IO over Engine.IO v4 text frames on websockets at
// /socket.io/?EIO=4&transport=websocket: the server opens with 0{"sid",...}, answers the namespace connect 40 with
// 40{"sid"}, ping 2 with pong 3, and events are 42["name",data]. One endpoint serves all three sockets, since their events do not overlap:
// hub (Find -> HUBCircleFound, HUBCircleClosed: two finders are paired, a lone finder gets a bot after a wait),
// play (Join/ReadyToPlay/Shoot/Other/Chat/Rematch/Leave relayed between the two players of a circle), and
// monitor (I_AM_ONLINE, online friends, friend challenges).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.WebSockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServerStub
{
	class Sockets
	{
		class Client
		{
			public string Sid;
			public WebSocket Ws;
			public readonly Channel<string> Out = Channel.CreateUnbounded<string>();
			public JObject Find;          // hub: the pending Find request
			public DateTime FindAt;
			public bool Answered;         // hub: a connection searches once
			public Circle Circle;         // play: the circle joined
			public string Uid;            // play: the player's id in the circle
			public string FbId;           // monitor
			public bool Busy;             // monitor
		}

		class Circle
		{
			public string CID;
			public JArray Human;
			public readonly List<Client> Members = new List<Client>();
			public readonly Dictionary<Client, string> Rematch = new Dictionary<Client, string>();
		}

		class Challenge
		{
			public string Id, P1, P2, Arena, CID;
			public JObject P1Request;
			public bool Accepted;
		}

		/// <summary>
		/// pingTimeout and maxPayload are only announced to the client, never enforced. A client
		/// that stops answering pings stays connected until its socket closes, and a longer message
		/// is still read in full. An Engine.IO server instead drops a connection whose pong does
		/// not come within pingInterval plus pingTimeout, and closes one that sends more than the
		/// limit.
		/// </summary>
		const int PingInterval = 25000, PingTimeout = 60000;
		readonly GameServer server;
		readonly object sync = new object();
		readonly List<Client> clients = new List<Client>();
		readonly Dictionary<string, Circle> circles = new Dictionary<string, Circle>();
		readonly List<Challenge> challenges = new List<Challenge>();
		readonly Timer hubTimer;

		public Sockets(GameServer server)
		{
			this.server = server;
			hubTimer = new Timer(_ => MatchBots(), null, 250, 250);
		}

		public async Task Accept(HttpContext ctx)
		{
			Client c = new Client { Sid = RandomNumberGenerator.GetHexString(20, true), Ws = await ctx.WebSockets.AcceptWebSocketAsync() };
			lock (sync) clients.Add(c);
			Task writer = Write(c);
			try
			{
				JObject open = new JObject { ["sid"] = c.Sid, ["upgrades"] = new JArray(), ["pingInterval"] = PingInterval, ["pingTimeout"] = PingTimeout, ["maxPayload"] = 1000000 };
				Send(c, "0" + open.ToString(Formatting.None));
				using (Timer ping = new Timer(_ => Send(c, "2"), null, PingInterval, PingInterval))
				{
					byte[] buffer = new byte[64 * 1024];
					MemoryStream message = new MemoryStream();
					while (c.Ws.State == WebSocketState.Open)
					{
						WebSocketReceiveResult res = await c.Ws.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
						if (res.MessageType == WebSocketMessageType.Close) break;
						message.Write(buffer, 0, res.Count);
						if (!res.EndOfMessage) continue;
						string packet = Encoding.UTF8.GetString(message.GetBuffer(), 0, (int)message.Length);
						message.SetLength(0);
						if (!OnPacket(c, packet)) break;
					}
				}
			}
			catch (WebSocketException) { }
			catch (OperationCanceledException) { }
			finally
			{
				Gone(c);
				c.Out.Writer.TryComplete();
				await writer;
				if (c.Ws.State == WebSocketState.Open || c.Ws.State == WebSocketState.CloseReceived)
				{
					try { await c.Ws.CloseAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None); }
					catch (Exception) { }
				}
			}
		}

		public void CloseAll()
		{
			hubTimer.Dispose();
			List<Client> all;
			lock (sync) all = clients.ToList();
			foreach (Client c in all)
				try { c.Ws.Abort(); }
				catch (NullReferenceException) { } // its request already ended (Kestrel has let its context go)
		}

		/// <summary>Handles one Engine.IO packet; false ends the connection.</summary>
		bool OnPacket(Client c, string p)
		{
			if (p.Length == 0) return true;
			switch (p[0])
			{
				case '1': return false;                       // close
				case '2': Send(c, "3" + p.Substring(1)); return true;   // ping -> pong
				case '3': return true;                        // pong
				case '4': break;                              // message
				default: return true;
			}
			if (p.Length < 2) return true;
			if (p[1] == '0')                                  // namespace connect
			{
				// The reply never names a namespace, and events sent as 42/name, reach the same
				// handlers as those without one. A Socket.IO server instead echoes the namespace
				// as 40/name, before the payload and routes each namespace's events separately.
				Send(c, "40" + new JObject { ["sid"] = c.Sid }.ToString(Formatting.None));
				return true;
			}
			if (p[1] == '1') return false;                    // namespace disconnect
			// Only plain events (42) go further. Binary events, acknowledgements and any ack id
			// after 42 get no handling or reply, whereas a Socket.IO server delivers binary
			// attachments and acks to its handlers.
			if (p[1] != '2') return true;
			string body = p.Substring(2);
			if (body.StartsWith("/")) body = body.Substring(body.IndexOf(',') + 1);
			int start = body.IndexOf('[');
			if (start < 0) return true;
			JArray args;
			try { args = JArray.Parse(body.Substring(start)); }
			catch (JsonException) { return true; }
			if (args.Count == 0) return true;
			JToken data = args.Count > 1 ? args[1] : null;
			if (data != null && data.Type == JTokenType.String)
			{
				try { data = JToken.Parse((string)data); } catch (JsonException) { }
			}
			lock (sync) OnEvent(c, (string)args[0], data as JObject);
			return true;
		}

		/// <summary>Queues a packet; one writer per connection sends them in order.</summary>
		static void Send(Client c, string packet)
		{
			c.Out.Writer.TryWrite(packet);
		}

		static async Task Write(Client c)
		{
			await foreach (string packet in c.Out.Reader.ReadAllAsync())
			{
				try
				{
					if (c.Ws.State == WebSocketState.Open)
						await c.Ws.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(packet)), WebSocketMessageType.Text, true, CancellationToken.None);
				}
				catch (Exception) { }
			}
		}

		static void Emit(Client c, string name, JToken data)
		{
			Send(c, "42" + new JArray(name, data ?? new JObject()).ToString(Formatting.None));
		}

		static string NewId() { return RandomNumberGenerator.GetHexString(24, true); }

		void OnEvent(Client c, string name, JObject data)
		{
			switch (name)
			{
				case "Find": Find(c, data); break;
				case "Join": Join(c, data); break;
				case "ReadyToPlay": Relay(c, "ListenReadyToPlay", data); break;
				case "Shoot": Relay(c, "ListenShoot", data); break;
				case "Other": Relay(c, "ListenOther", data); break;
				case "Chat": Relay(c, "ListenChat", data); break;
				case "Block": Relay(c, "ListenBlock", data); break;
				case "Move": Relay(c, "ListenMove", data); break;
				case "Tell": Relay(c, "Listen", data); break;
				case "Rematch": Rematch(c, data); break;
				case "Leave": Leave(c, true); break;
				case "I_AM_ONLINE": Online(c, data); break;
				case "Friend_Get_Online_Friends": OnlineFriends(c); break;
				case "Friend_Get_Pending_Challenge": ChallengesOf(c, "PWF_Response_Pending_Challenge", false); break;
				case "Friend_Get_Accepted_Challenge": ChallengesOf(c, "PWF_Response_Accepted_Challenge", true); break;
				case "Friend_Challenge": FriendChallenge(c, data); break;
				case "Friend_Challenge_Accepted": ChallengeAnswer(c, data, true); break;
				case "Friend_Challenge_Rejected": ChallengeAnswer(c, data, false); break;
				case "Friend_Challenge_Cancel_ALL": CancelChallenges(c); break;
				case "I_AM_BUSY": c.Busy = true; break;
				case "I_AM_NOT_BUSY": c.Busy = false; break;
			}
		}

		void Gone(Client c)
		{
			lock (sync)
			{
				clients.Remove(c);
				c.Find = null;
				Leave(c, false);
				if (c.FbId != null)
				{
					CancelChallenges(c);
					challenges.RemoveAll(ch => ch.Accepted && (ch.P1 == c.FbId || ch.P2 == c.FbId));
					c.FbId = null;
					foreach (Client o in clients.Where(o => o.FbId != null)) OnlineFriends(o);
				}
			}
		}

		#region hub

		void Find(Client c, JObject request)
		{
			if (request == null || c.Find != null || c.Answered) return;   // the client may send Find twice on one connection
			c.Find = request;
			c.FindAt = DateTime.UtcNow;
			JObject f = request["features"] as JObject ?? new JObject();
			bool quick = (int?)request["preferences"]?["quickMatch"] == 1;
			Client rival = quick ? null : clients.FirstOrDefault(o => o != c && o.Find != null
				&& S(o.Find["features"], "isM2GMatch") == S(f, "isM2GMatch") && S(o.Find["features"], "UID") != S(f, "UID"));
			if (rival != null) PairHumans(rival, c);
			else if (quick) AnswerWithBot(c);
		}

		static string S(JToken o, string name)
		{
			JToken t = o?[name];
			return t == null || t.Type == JTokenType.Null ? string.Empty : t.ToString();
		}

		JObject Player(JObject find, int pid, string cid)
		{
			JObject f = (JObject)(find["features"] ?? new JObject()).DeepClone();
			f["PID"] = pid;
			f["CID"] = cid;
			return f;
		}

		void PairHumans(Client first, Client second)
		{
			string cid = NewId();
			JArray human = new JArray(Player(first.Find, 1, cid), Player(second.Find, 2, cid));
			circles[cid] = new Circle { CID = cid, Human = human };
			JObject answer = new JObject { ["M_ID"] = NewId(), ["CID"] = cid, ["DN"] = server.SocketUrl, ["Human"] = human, ["Bots"] = new JArray() };
			foreach (Client c in new[] { first, second })
			{
				Emit(c, "HUBCircleFound", new JObject { ["CID"] = cid });
				Emit(c, "HUBCircleClosed", answer);
				c.Find = null;
				c.Answered = true;
			}
		}

		/// <summary>The bot a lone finder plays: built from the finder's own features (level, rating, arena, match fee,
		/// gear and ball), named from the bot table by the bot id the client asked for.</summary>
		void AnswerWithBot(Client c)
		{
			string cid = NewId();
			JObject me = Player(c.Find, 1, cid);
			JObject bot = (JObject)me.DeepClone();
			int botId = (int?)c.Find["preferences"]?["bot"]?["botID"] ?? 0;
			string[] names = Defaults.BotNames;
			bot["PID"] = 2;
			bot["UID"] = "BOT";
			bot["NN"] = names[Math.Abs(botId) % names.Length];
			bot["proPic_URL"] = string.Empty;
			bot["SKIN"] = "PM_" + Math.Abs(botId) % 4;
			bot["AVATAR"] = 0;
			bot["DN"] = string.Empty;
			string preferred = S(c.Find["preferences"], "UN");
			if (preferred.Length > 0) bot["UN"] = preferred;
			JObject answer = new JObject { ["M_ID"] = NewId(), ["CID"] = cid, ["DN"] = server.SocketUrl, ["Human"] = new JArray(me), ["Bots"] = new JArray(bot) };
			Emit(c, "HUBCircleFound", new JObject { ["CID"] = cid });
			Emit(c, "HUBCircleClosed", answer);
			c.Find = null;
			c.Answered = true;
		}

		void MatchBots()
		{
			lock (sync)
			{
				foreach (Client c in clients.Where(o => o.Find != null && (DateTime.UtcNow - o.FindAt).TotalSeconds >= server.BotWaitSeconds).ToList())
					AnswerWithBot(c);
			}
		}

		#endregion

		#region play

		void Join(Client c, JObject request)
		{
			string cid = S(request, "CID");
			if (cid.Length == 0) return;
			if (c.Circle != null && c.Circle.CID != cid) Leave(c, false);
			Circle circle;
			if (!circles.TryGetValue(cid, out circle))
				circles[cid] = circle = new Circle { CID = cid, Human = new JArray() };
			c.Uid = S(request, "emailID");
			if (!circle.Human.Any(h => S(h, "UID") == c.Uid || S(h, "UID") == S(request, "userID")) && circle.Human.Count < 2)
				circle.Human.Add(new JObject { ["UID"] = c.Uid, ["NN"] = S(request, "nickName"), ["CID"] = cid, ["PID"] = circle.Human.Count + 1 });
			if (!circle.Members.Contains(c))
			{
				circle.Members.RemoveAll(m => m.Ws.State != WebSocketState.Open);
				if (circle.Members.Count >= 2) return;
				circle.Members.Add(c);
			}
			c.Circle = circle;
			Emit(c, "CircleFound", new JObject { ["CID"] = cid });
			if (circle.Members.Count == 2)
				foreach (Client m in circle.Members) Emit(m, "CircleClosed", new JObject { ["CID"] = cid, ["Human"] = circle.Human });
		}

		Client Rival(Client c)
		{
			return c.Circle?.Members.FirstOrDefault(m => m != c);
		}

		void Relay(Client c, string name, JObject data)
		{
			Client rival = Rival(c);
			if (rival != null) Emit(rival, name, data);
		}

		void Rematch(Client c, JObject data)
		{
			Circle circle = c.Circle;
			if (circle == null) return;
			string task = S(data, "Task");
			circle.Rematch[c] = task;
			Client rival = Rival(c);
			if (rival != null) Emit(rival, "ListenRematch", data);
			if (task != "accept")
			{
				circle.Rematch.Clear();
				if (rival != null) Emit(rival, "RematchResponse", new JObject { ["CID"] = string.Empty, ["Task"] = task });
				return;
			}
			if (rival != null && circle.Rematch.TryGetValue(rival, out string other) && other == "accept")
			{
				string cid = NewId();
				JArray human = (JArray)circle.Human.DeepClone();
				foreach (JToken h in human) h["CID"] = cid;
				circles[cid] = new Circle { CID = cid, Human = human };
				circle.Rematch.Clear();
				foreach (Client m in new[] { c, rival }) Emit(m, "RematchResponse", new JObject { ["CID"] = cid, ["Task"] = "accept" });
			}
		}

		void Leave(Client c, bool answer)
		{
			Circle circle = c.Circle;
			if (circle == null) return;
			Client rival = Rival(c);
			circle.Members.Remove(c);
			circle.Rematch.Remove(c);
			c.Circle = null;
			if (rival != null) Emit(rival, "PlayerLeft", new JObject { ["UID"] = c.Uid ?? string.Empty });
			if (answer) Emit(c, "YouLeft", new JObject { ["CID"] = circle.CID });
		}

		#endregion

		#region monitor

		void Online(Client c, JObject data)
		{
			string fb = S(data, "fbID");
			if (fb.Length == 0) return;
			c.FbId = fb;
			foreach (Client o in clients.Where(o => o.FbId != null)) OnlineFriends(o);
		}

		/// <summary>Current_Online_Friend: the Facebook ids of every other player on the monitor (the client keeps its friends among them).</summary>
		void OnlineFriends(Client c)
		{
			if (c.FbId == null) return;
			JArray active = new JArray(clients.Where(o => o != c && o.FbId != null && o.FbId != c.FbId).Select(o => o.FbId).Distinct());
			Emit(c, "Current_Online_Friend", new JObject { ["Facebook"] = new JObject { ["active"] = active } });
		}

		IEnumerable<Client> OnMonitor(string fbId)
		{
			return clients.Where(o => o.FbId != null && o.FbId == fbId);
		}

		JObject ChallengeData(Challenge ch)
		{
			return new JObject { ["P1"] = ch.P1, ["P2"] = ch.P2, ["Arena"] = ch.Arena, ["_id"] = ch.Id, ["CID"] = ch.CID, ["DN"] = server.SocketUrl };
		}

		void ChallengesOf(Client c, string answer, bool accepted)
		{
			JArray list = new JArray(challenges.Where(ch => ch.Accepted == accepted && (ch.P2 == c.FbId || ch.P1 == c.FbId)).Select(ChallengeData));
			Emit(c, answer, new JObject { ["challenges"] = list });
		}

		void FriendChallenge(Client c, JObject request)
		{
			if (c.FbId == null || request == null) return;
			JObject pref = request["preference"] as JObject ?? new JObject();
			string friend = S(pref, "P2");
			List<Client> targets = OnMonitor(friend).ToList();
			if (targets.Count == 0)
			{
				Emit(c, "PWF_Challenge_Reject", new JObject { ["P1"] = c.FbId, ["P2"] = friend });
				return;
			}
			if (targets.Any(t => t.Busy) || challenges.Any(ch => !ch.Accepted && ch.P2 == friend))
			{
				Emit(c, "PWF_Challenge_Friend_Busy", new JObject { ["P1"] = c.FbId, ["P2"] = friend });
				return;
			}
			Challenge challenge = new Challenge { Id = NewId(), P1 = c.FbId, P2 = friend, Arena = S(pref, "Arena"), CID = NewId(), P1Request = request };
			challenges.Add(challenge);
			foreach (Client t in targets) Emit(t, "PWF_Challenge", ChallengeData(challenge));
		}

		void ChallengeAnswer(Client c, JObject request, bool accept)
		{
			string id = S(request, "challengeID");
			Challenge ch = challenges.FirstOrDefault(x => x.Id == id && x.P2 == c.FbId && !x.Accepted);
			if (ch == null) return;
			if (!accept)
			{
				challenges.Remove(ch);
				foreach (Client t in OnMonitor(ch.P1)) Emit(t, "PWF_Challenge_Reject", ChallengeData(ch));
				return;
			}
			ch.Accepted = true;
			JArray human = new JArray(Player(ch.P1Request, 1, ch.CID), Player(request, 2, ch.CID));
			circles[ch.CID] = new Circle { CID = ch.CID, Human = human };
			JObject answer = ChallengeData(ch);
			answer["Human"] = human;
			foreach (Client t in OnMonitor(ch.P1).Concat(OnMonitor(ch.P2))) Emit(t, "PWF_Challenge_Accept", answer);
		}

		void CancelChallenges(Client c)
		{
			foreach (Challenge ch in challenges.Where(x => !x.Accepted && x.P1 == c.FbId).ToList())
			{
				challenges.Remove(ch);
				foreach (Client t in OnMonitor(ch.P2)) Emit(t, "PWF_Challenge_Cancelled", ChallengeData(ch));
			}
		}

		#endregion
	}
}
