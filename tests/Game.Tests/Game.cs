using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using com.quavovel.bball.api;
using com.quavovel.bball.util;
using GameServerStub;
using Newtonsoft.Json.Linq;
using Player;
using UnityEngine;

namespace Game.Tests
{
	// Boots the game as the player does, against the stand-in server started in-process on a free loopback port.
	public sealed class Game : IDisposable
	{
		public GameServer Server;
		public string PlayerData;
		/// <summary>
		/// Each Game gets its own folder under a new GUID, so phones, server data and parallel runs
		/// never share files; Dispose deletes the whole tree.
		/// </summary>
		readonly string root = Path.Combine(Path.GetTempPath(), "bball-tests", Guid.NewGuid().ToString("N"));

		public static Game Start(bool withServer = true)
		{
			var game = new Game();
			// Port 0 lets the server pick a free port; its Url then carries the real one.
			if (withServer) game.Server = GameServer.Start(0, Path.Combine(game.root, "server"));
			// no server: an address on this machine where nothing listens
			Environment.SetEnvironmentVariable("GAME_SERVER", withServer ? game.Server.Url : "http://127.0.0.1:9");
			game.Launch();
			return game;
		}

		// (Re)starts the program: a fresh engine over that phone's data and device id (DEVICE_ID), as a launch on the phone.
		// Another phone is another player of the same server.
		public void Launch(string phone = "player")
		{
			EngineHost.Reset();
			PlayerData = Path.Combine(root, phone);
			Environment.SetEnvironmentVariable("DEVICE_ID", phone + "-device");
			// the game keeps the first device id it read for the whole process
			GameConstants.DEVICE_ID = string.Empty;
			// The request encryption keeps its own copy of the device id in a private static
			// field; clearing it by reflection makes the next launch read DEVICE_ID again, as the
			// new phone's.
			typeof(APIConst.Encrypt).GetField("_DEVICE_ID", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			Directory.CreateDirectory(PlayerData);
			// This is set before Boot so the fresh engine starts over this phone's folder.
			EngineHost.PersistentDataPath = PlayerData;
			Scenes.Boot();
		}

		public bool RunUntil(Func<bool> done, float seconds = 60f)
		{
			// Fixed 30 fps steps in simulated time: the default 60 s is 1800 frames. The condition
			// is checked after each step, so at least one frame always runs. The short sleep
			// leaves the in-process server's threads time to answer.
			for (float t = 0; t < seconds; t += 1f / 30f)
			{
				EngineHost.Step(1f / 30f);
				if (done()) return true;
				Thread.Sleep(2);
			}
			return false;
		}

		// the home screen, past the terms-and-conditions popup of a first launch (it pauses the game until accepted)
		public bool ReachHome()
		{
			// On a later launch no popup comes, and this spends the full 60 simulated seconds
			// before going on.
			if (RunUntil(() => Commands.Panels().Any(p => p.EndsWith("termsAndCondition(Clone)"))))
				Commands.Call("TermsandConditonManager", "OnAcceptClicked");
			// The name alone is not enough: the terms popup pauses the game, so home also needs
			// timeScale back at 1.
			return RunUntil(() => !string.IsNullOrEmpty(Text("Game/playerName")) && Time.timeScale == 1f);
		}

		// A later launch of a player past the tutorial: the server's stored profile (the test's own input) gets ftue "0" and
		// whatever the test changes in its UserStats, then the app starts anew on the same device with its data wiped.
		public static Game StartReturning(Action<JObject> userStats = null)
		{
			var game = Start();
			game.ReachHome();
			// Relaunch expects exactly one stored user, so this works only before a second phone
			// has played.
			game.Relaunch(stats => { stats["ftue"] = "0"; userStats?.Invoke(stats); });
			game.RunUntil(() => !string.IsNullOrEmpty(Text("Game/playerName")) && Time.timeScale == 1f);
			return game;
		}

		// What a phone printed so far (its output is written meanwhile, under its lock).
		public static string Read(StringBuilder output) { lock (output) return output.ToString(); }

		// Another phone running the player program on the same server (its own data, device id and Facebook account),
		// fed a script (more lines may follow on its StandardInput); what it prints is collected.
		public Process Phone(string name, string fbUser, string fbFriends, string script, StringBuilder output)
		{
			var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Player.dll"))
			{ RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false };
			start.Environment["GAME_SERVER"] = Server.Url;
			// A sibling of this phone's folder under the same root, so Dispose removes the other
			// phone's data too.
			start.Environment["PLAYER_DATA"] = Path.Combine(Path.GetDirectoryName(PlayerData), name);
			start.Environment["DEVICE_ID"] = name + "-device";
			if (fbUser != null) start.Environment["FB_USER"] = fbUser;
			if (fbFriends != null) start.Environment["FB_FRIENDS"] = fbFriends;
			var p = Process.Start(start);
			// At end of stream e.Data is null and AppendLine adds just a newline.
			p.OutputDataReceived += (_, e) => { lock (output) output.AppendLine(e.Data); };
			// Stderr is drained and dropped so the child never blocks on a full pipe.
			p.ErrorDataReceived += (_, e) => { };
			p.BeginOutputReadLine();
			p.BeginErrorReadLine();
			p.StandardInput.Write(script);
			p.StandardInput.Flush();
			return p;
		}

		// Frames at the pace of the other phone: each advances the time that really passed (its timers run in real time too).
		public static bool InRealTime(Func<bool> done, double seconds)
		{
			double last = 0;
			for (var clock = Stopwatch.StartNew(); clock.Elapsed.TotalSeconds < seconds; Thread.Sleep(15))
			{
				double now = clock.Elapsed.TotalSeconds;
				// Each step is at least 1/60 s and at most the engine's maximum frame delta. For
				// example, a 15 ms sleep gives 0.015 s, which is raised to about 0.0167.
				EngineHost.Step(Mathf.Clamp((float)(now - last), 1f / 60f, Time.maximumDeltaTime));
				last = now;
				if (done()) return true;
			}
			return false;
		}

		// A new launch of this phone after its stored profile's UserStats were changed as the test sets them, its data wiped.
		public JObject Relaunch(Action<JObject> userStats)
		{
			// Single throws if the store holds more than one user.
			JObject user = Server.Store.Users.Single();
			userStats((JObject)user["profile"]["UserStats"]);
			Server.Store.Save(user);
			// With the local data gone, the launch is like a reinstall: the profile comes from the
			// server.
			Directory.Delete(PlayerData, true);
			Launch();
			return user;
		}

		public void Run(float seconds) => RunUntil(() => false, seconds);

		public static string Text(string pathEnd) =>
			Commands.Texts().Where(t => t.Key.EndsWith(pathEnd)).Select(t => t.Value).FirstOrDefault();

		public void Dispose()
		{
			EngineHost.Reset();
			Server?.Stop();
			Environment.SetEnvironmentVariable("GAME_SERVER", null);
			Environment.SetEnvironmentVariable("DEVICE_ID", null);
			// A file still held open leaves the folder behind instead of failing the test.
			try { Directory.Delete(root, true); } catch (IOException) { }
		}
	}
}
