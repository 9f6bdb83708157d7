// The player: Unity's part around the game's scripts. Builds the scenes, runs frames in real time on the main thread and
// runs the commands read from standard input between frames:
//   show | call [<object path>:]<Component>.<method> [args] | click <object path> | type <object path> <text>
//   | swipe x1 y1 x2 y2 [ms] | wait <s> | pause | resume | quit   (pause/resume: the user switches to another app and
//   back; quit and EOF: the user leaves the app, see Commands.Leave)
// Settings: PLAYER_DATA (Application.persistentDataPath, default ./playerdata), GAME_SERVER (where all traffic goes),
// DEVICE_ID (SystemInfo.deviceUniqueIdentifier, default one per machine).
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;

namespace Player
{
	public static class Program
	{
		const float FrameSeconds = 1f / 60f;

		public static int Main(string[] args)
		{
			EngineHost.PersistentDataPath = Path.GetFullPath(Environment.GetEnvironmentVariable("PLAYER_DATA") ?? "playerdata");
			Directory.CreateDirectory(EngineHost.PersistentDataPath);

			var lines = new BlockingCollection<string>();
			var reader = new Thread(() =>
			{
				string line;
				while ((line = Console.In.ReadLine()) != null) lines.Add(line);
				lines.Add("quit");
			}) { IsBackground = true };

			Scenes.Boot();
			reader.Start();

			var clock = Stopwatch.StartNew();
			double last = 0, waitUntil = 0;
			Commands.Swipe swipe = null;
			// one frame in real time
			void Frame()
			{
				double now = clock.Elapsed.TotalSeconds;
				float dt = (float)Math.Min(now - last, Time.maximumDeltaTime);
				last = now;
				if (swipe != null && !swipe.Frame(dt)) swipe = null;
				EngineHost.Step(dt);
				double spare = FrameSeconds - (clock.Elapsed.TotalSeconds - now);
				if (spare > 0) Thread.Sleep(TimeSpan.FromSeconds(spare));
			}
			void Run(float seconds) { double end = clock.Elapsed.TotalSeconds + seconds; while (clock.Elapsed.TotalSeconds < end) Frame(); }
			while (true)
			{
				double now = clock.Elapsed.TotalSeconds;
				if (swipe == null && now >= waitUntil && lines.TryTake(out var line))
				{
					var w = Commands.Words(line);
					if (w.Count == 0) continue;
					try
					{
						switch (w[0])
						{
							case "quit":
								Commands.Leave(Run);
								return 0;
							case "pause": Commands.Pause(Run); break;
							case "resume": Commands.Resume(); break;
							case "show": Console.Write(Commands.Show()); break;
							case "wait": waitUntil = now + double.Parse(w[1], CultureInfo.InvariantCulture); break;
							case "click": if (!Commands.Click(string.Join(" ", w.GetRange(1, w.Count - 1)))) Console.WriteLine("no active button at " + w[1]); break;
							case "type": if (!Commands.Type(w[1], string.Join(" ", w.GetRange(2, w.Count - 2)))) Console.WriteLine("no active input field at " + w[1]); break;
							case "swipe":
								swipe = new Commands.Swipe(F(w[1]), F(w[2]), F(w[3]), F(w[4]), w.Count > 5 ? F(w[5]) : 200f);
								break;
							case "call":
								int dot = w[1].LastIndexOf('.');
								var result = Commands.Call(w[1].Substring(0, dot), w[1].Substring(dot + 1), w.GetRange(2, w.Count - 2).ToArray());
								if (result != null) Console.WriteLine(result);
								break;
							default: Console.WriteLine("commands: show | call [<path>:]<Component>.<method> [args] | click <path> | type <path> <text> | swipe x1 y1 x2 y2 [ms] | wait <s> | pause | resume | quit"); break;
						}
					}
					catch (Exception e)
					{
						Console.WriteLine(w[0] + ": " + e.GetType().Name + ": " + e.Message);
						string where = Commands.Where(e);
						if (where.Length > 0) Console.WriteLine(where);
						if (w[0] == "quit") return 1;
					}
					Console.Out.Flush();
					continue;
				}
				Frame();
				if (EngineHost.QuitRequested) return 0;
			}
		}

		static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);
	}
}
