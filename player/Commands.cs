// What the player's typed commands do, usable from tests too: read the screen (active texts and panels, opened URLs,
// scheduled notifications), tap a button, call a handler a scene button would call, type into a field, drive a swipe,
// switch away from the app and back, leave it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using NativePlugin;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
	public static class Commands
	{
		static readonly string[] PanelEndings = { "panel", "screen", "popup", "canvas", "popupzone", "popuppanel" };

		// "Root/child/..." of an object.
		public static string PathOf(GameObject go)
		{
			var parts = new List<string>();
			for (var t = go.transform; t != null; t = t.parent) parts.Add(t.name);
			parts.Reverse();
			return string.Join("/", parts);
		}

		// Every active, enabled Text and active TextMesh (the 3D texts of a match's HUD) with its object path and text.
		public static List<KeyValuePair<string, string>> Texts()
		{
			var list = new List<KeyValuePair<string, string>>();
			foreach (var go in EngineHost.GameObjects)
			{
				if (!go.activeInHierarchy) continue;
				foreach (var t in go.GetComponents<Text>())
					if (t.enabled && !string.IsNullOrEmpty(t.text)) list.Add(new KeyValuePair<string, string>(PathOf(go), t.text));
				foreach (var t in go.GetComponents<TextMesh>())
					if (!string.IsNullOrEmpty(t.text)) list.Add(new KeyValuePair<string, string>(PathOf(go), t.text));
			}
			return list;
		}

		// Active objects whose names end in Panel/Screen/PopUp/Popup/Canvas (with or without "(Clone)"), and the copies
		// (popups) the code placed on a canvas.
		public static List<string> Panels()
		{
			var list = new List<string>();
			foreach (var go in EngineHost.GameObjects)
			{
				if (!go.activeInHierarchy) continue;
				string n = go.name.Replace("(Clone)", "").Trim().ToLowerInvariant();
				var parent = go.transform.parent;
				if (PanelEndings.Any(e => n.EndsWith(e)) || (go.name.EndsWith("(Clone)") && parent != null && parent.GetComponent<Canvas>() != null))
					list.Add(PathOf(go));
			}
			return list;
		}

		public static string Show()
		{
			var sb = new StringBuilder();
			sb.AppendLine("-- texts");
			foreach (var kv in Texts()) sb.AppendLine(kv.Key + ": " + kv.Value.Replace("\n", "\\n"));
			sb.AppendLine("-- panels");
			foreach (var p in Panels()) sb.AppendLine(p);
			if (EngineHost.OpenedUrls.Count > 0) sb.AppendLine("-- opened urls");
			foreach (var u in EngineHost.OpenedUrls) sb.AppendLine(u);
			var notes = NativePhone.PendingNotifications;
			if (notes.Length > 0) sb.AppendLine("-- notifications");
			foreach (var n in notes) sb.AppendLine("in " + (n.FireTimeUtc - DateTime.UtcNow).ToString(@"d\d\ hh\:mm\:ss") + ": " + n.Message.Replace("\n", "\\n"));
			return sb.ToString();
		}

		// "path#n": the n-th (from 1) of the active objects at that path (a list's rows), counted as `show` lists them.
		static GameObject Nth(string path)
		{
			int hash = path.LastIndexOf('#');
			if (hash < 0 || !int.TryParse(path.Substring(hash + 1), out int n) || n < 1) return null;
			return EngineHost.GameObjects.Where(g => g.activeInHierarchy && PathOf(g) == path.Substring(0, hash)).Skip(n - 1).FirstOrDefault();
		}

		// Types text into the active InputField at that object path ("path#n": the n-th there).
		public static bool Type(string path, string text)
		{
			var go = Nth(path) ?? EngineHost.GameObjects.FirstOrDefault(g => g.activeInHierarchy && PathOf(g) == path);
			var field = go != null ? go.GetComponent<InputField>() : null;
			if (field == null) return false;
			field.text = text;
			return true;
		}

		// What the phone does when the user leaves the app: focus lost, paused (Pause: the user switches to another app), then
		// quit (OnApplicationQuit); run(seconds) runs frames after each, so that the requests the game sends then are answered.
		public static void Leave(Action<float> run)
		{
			Pause(run);
			Application.Quit();
			run(1f);
		}

		public static void Pause(Action<float> run)
		{
			Application.SendFocus(false);
			run(1f);
			Application.SendPause(true);
			run(0.5f);
		}

		// The user comes back to the app: focus, then unpaused (as an iPhone sends them; the frames ran meanwhile).
		public static void Resume()
		{
			Application.SendFocus(true);
			Application.SendPause(false);
		}

		// Taps the Button or Toggle at that object path (as a touch does: only an active, interactable one answers); "path#n": the
		// n-th there.
		public static bool Click(string path)
		{
			var go = Nth(path) ?? GameObject.Find(path);
			var button = go != null ? (IPointerClickHandler)go.GetComponent<Button>() ?? go.GetComponent<Toggle>() : null;
			if (button == null) return false;
			button.OnPointerClick(new PointerEventData(EventSystem.current) { pointerPress = go });
			return true;
		}

		// Calls Component.method with the arguments converted to its parameter types (what a button wired to that handler
		// does) on the live component: the first active one, else the Singleton<T> instance (made on first use), else an
		// inactive one in the scene (not a template under "Prefabs"). "path:Component" takes the one on the object at that
		// path (e.g. a popup copy "Canvas/Game/x(Clone):GenericPopUpZone"; "path#n:Component": the n-th there). An IEnumerator
		// result is started as a coroutine on the component. Returns the method's result; an exception keeps the stack trace of
		// where it was thrown.
		public static object Call(string componentType, string method, params string[] args)
		{
			string path = null;
			int colon = componentType.LastIndexOf(':');
			if (colon >= 0) { path = componentType.Substring(0, colon); componentType = componentType.Substring(colon + 1); }
			Type t = Scenes.Type(componentType);
			if (t == null) throw new ArgumentException("no class " + componentType);
			var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
				.Where(x => x.Name == method && args.Length <= x.GetParameters().Length
					&& x.GetParameters().Skip(args.Length).All(p => p.IsOptional))
				.OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			if (m == null) throw new ArgumentException("no " + componentType + "." + method + " taking " + args.Length + " argument(s)");
			var target = m.IsStatic ? null : Live(t, path);
			if (target == null && !m.IsStatic) throw new ArgumentException("no " + componentType + (path != null ? " at " + path : " in the scenes"));
			var ps = m.GetParameters();
			var values = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++) values[i] = i < args.Length ? Convert(args[i], ps[i].ParameterType) : ps[i].DefaultValue;
			object result;
			try { result = m.Invoke(target, values); }
			catch (TargetInvocationException e) when (e.InnerException != null) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
			if (result is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
			return result;
		}

		static Component Live(Type t, string path)
		{
			if (path != null && Nth(path) is GameObject nth) return nth.GetComponent(t);
			var found = EngineHost.GameObjects.Where(g => path == null ? !IsTemplate(g) : PathOf(g) == path)
				.OrderByDescending(g => g.activeInHierarchy).SelectMany(g => g.GetComponents(t)).ToList();
			if (path != null) return found.LastOrDefault(c => c.gameObject.activeInHierarchy) ?? found.FirstOrDefault();
			var active = found.FirstOrDefault(c => c.gameObject.activeInHierarchy);
			if (active != null) return active;
			for (var b = t; b != null; b = b.BaseType)
				if (b.IsGenericType && b.GetGenericTypeDefinition().Name == "Singleton`1")
					return b.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static).GetValue(null) as Component;
			return found.FirstOrDefault();
		}

		static bool IsTemplate(GameObject go)
		{
			for (var p = go.transform; p != null; p = p.parent) if (p.name == "Prefabs") return true;
			return false;
		}

		// Where an exception was thrown: the first frames of its stack trace outside the .NET libraries and the player.
		public static string Where(Exception e) => string.Join("\n", (e.StackTrace ?? "").Split('\n').Select(l => l.TrimEnd())
			.TakeWhile(l => !l.StartsWith("---")).Where(l => !l.TrimStart().StartsWith("at System.") && !l.TrimStart().StartsWith("at Player.")).Take(4));

		static object Convert(string s, Type t)
		{
			if (t == typeof(string)) return s;
			if (t.IsEnum) return Enum.Parse(t, s, true);
			if (t == typeof(bool)) return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
			return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
		}

		// A one-finger swipe from (x1,y1) to (x2,y2) in screen pixels over ms milliseconds: call Frame before each
		// EngineHost.Step until it returns false.
		public class Swipe
		{
			readonly Vector2 from, to;
			readonly float seconds;
			float elapsed;
			bool started, ended;

			public Swipe(float x1, float y1, float x2, float y2, float ms = 200f)
			{
				from = new Vector2(x1, y1);
				to = new Vector2(x2, y2);
				seconds = Mathf.Max(ms, 1f) / 1000f;
			}

			public bool Frame(float dt)
			{
				if (ended) return false;
				if (!started) { started = true; Input.SetFinger(0, from, true); return true; }
				elapsed += dt;
				float k = Mathf.Clamp01(elapsed / seconds);
				Input.SetFinger(0, Vector2.Lerp(from, to, k), k < 1f);
				if (k >= 1f) ended = true;
				return true;
			}
		}

		// Splits a command line into words ("quoted words" kept whole).
		public static List<string> Words(string line)
		{
			var words = new List<string>();
			var sb = new StringBuilder();
			bool quoted = false, any = false;
			foreach (char ch in line)
			{
				if (ch == '"') { quoted = !quoted; any = true; continue; }
				if (char.IsWhiteSpace(ch) && !quoted) { if (any) words.Add(sb.ToString()); sb.Clear(); any = false; continue; }
				sb.Append(ch);
				any = true;
			}
			if (any) words.Add(sb.ToString());
			return words;
		}
	}
}
