// What the player's typed commands do, usable from tests too: read the screen (active texts and panels), tap a button,
// call a handler a scene button would call, drive a swipe.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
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

		// Every active, enabled Text with its object path and text.
		public static List<KeyValuePair<string, string>> Texts()
		{
			var list = new List<KeyValuePair<string, string>>();
			foreach (var go in EngineHost.GameObjects)
			{
				if (!go.activeInHierarchy) continue;
				foreach (var t in go.GetComponents<Text>())
					if (t.enabled && !string.IsNullOrEmpty(t.text)) list.Add(new KeyValuePair<string, string>(PathOf(go), t.text));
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
			return sb.ToString();
		}

		// Taps the Button at that object path (as a touch does: only an active, interactable button answers).
		public static bool Click(string path)
		{
			var go = GameObject.Find(path);
			var button = go != null ? go.GetComponent<Button>() : null;
			if (button == null) return false;
			button.OnPointerClick(new PointerEventData(EventSystem.current) { pointerPress = go });
			return true;
		}

		// Calls Component.method with the arguments converted to its parameter types (what a button wired to that handler
		// does). An IEnumerator result is started as a coroutine on the component. Returns the method's result.
		public static object Call(string componentType, string method, params string[] args)
		{
			Type t = Scenes.Type(componentType);
			if (t == null) throw new ArgumentException("no class " + componentType);
			var target = Object.FindObjectOfType(t) ?? EngineHost.GameObjects.Select(g => g.GetComponent(t)).FirstOrDefault(c => c != null);
			if (target == null) throw new ArgumentException("no " + componentType + " in the scenes");
			var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
				.Where(x => x.Name == method && args.Length <= x.GetParameters().Length
					&& x.GetParameters().Skip(args.Length).All(p => p.IsOptional))
				.OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			if (m == null) throw new ArgumentException("no " + componentType + "." + method + " taking " + args.Length + " argument(s)");
			var ps = m.GetParameters();
			var values = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++) values[i] = i < args.Length ? Convert(args[i], ps[i].ParameterType) : ps[i].DefaultValue;
			object result;
			try { result = m.Invoke(m.IsStatic ? null : target, values); }
			catch (TargetInvocationException e) { throw e.InnerException ?? e; }
			if (result is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
			return result;
		}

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
