// Stands in for Unity's Input, Touch, KeyCode, Gyroscope, Screen, SystemInfo, Handheld and friends.
// Host-side API (the game never calls these):
//   Input.NextFrame()                         call once at the start of every frame, before Update: turns what was set
//                                             since the last frame into this frame's state (GetXDown/GetXUp, touch phases).
//   Input.SetMousePosition(Vector3 pos)       pointer position in screen pixels (origin bottom-left).
//   Input.SetMouseButton(int button, bool down)
//   Input.SetMouse(Vector3 pos, bool down)    both of the above for button 0.
//   Input.SetKey(KeyCode key, bool down)
//   Input.SetFinger(int fingerId, Vector2 pos, bool down)   a finger; phases (Began/Moved/Stationary/Ended) are derived
//                                             per frame; finger 0 also drives the mouse (simulateMouseWithTouches, as Unity).
//   Input.SetTouches(params Touch[] touches)  raw touches for the next frame (replaces SetFinger's derivation for that frame).
//   Input.SetAcceleration(Vector3), Input.SetGyro(Vector3 rotationRateUnbiased, Quaternion attitude)
//   Input.ResetAll()                          forget all input (between tests).
//   Screen.SetResolution(w, h, full) / Screen.SetDpi(dpi) set the screen (default 1080x1920 portrait at 420 dpi).
//   SystemInfo.deviceUniqueIdentifier        the environment variable DEVICE_ID when set (two players on one machine), else
//                                             an id per machine.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum TouchType { Direct, Indirect, Stylus }
	public enum DeviceType { Unknown, Handheld, Console, Desktop }

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		LeftShift = 304, RightShift = 303, LeftControl = 306, RightControl = 305,
		Mouse0 = 323, Mouse1, Mouse2,
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 rawPosition { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
		public TouchType type { get; set; }
		public float pressure { get; set; }
	}

	public class Gyroscope
	{
		public bool enabled { get; set; }
		public Vector3 rotationRateUnbiased { get; internal set; }
		public Vector3 gravity { get; internal set; } = new Vector3(0f, -1f, 0f);
	}

	public class Input
	{
		class Finger { public Vector2 pos, last; public bool down, reported, pendingEnd; public int taps; }
		static readonly object s_Lock = new object();
		static Vector3 s_MousePos, s_PendingMousePos;
		static readonly HashSet<int> s_Held = new HashSet<int>(), s_PendDown = new HashSet<int>(), s_PendUp = new HashSet<int>();
		static readonly HashSet<int> s_Down = new HashSet<int>(), s_Up = new HashSet<int>();
		static readonly HashSet<int> s_HeldNow = new HashSet<int>();
		static readonly SortedDictionary<int, Finger> s_Fingers = new SortedDictionary<int, Finger>();
		static Touch[] s_RawTouches;
		static Touch[] s_Touches = new Touch[0];
		static Gyroscope s_Gyro = new Gyroscope();
		static Vector3 s_Accel = new Vector3(0f, 0f, -1f);
		const int MouseBase = 1000;

		public static bool simulateMouseWithTouches { get; set; } = true;

		// ---- host side ----
		public static void SetMousePosition(Vector3 pos) { lock (s_Lock) s_PendingMousePos = pos; }
		public static void SetMouseButton(int button, bool down) => SetCode(MouseBase + button, down);
		public static void SetMouse(Vector3 pos, bool down) { SetMousePosition(pos); SetMouseButton(0, down); }
		public static void SetFinger(int fingerId, Vector2 pos, bool down)
		{
			lock (s_Lock)
			{
				if (!s_Fingers.TryGetValue(fingerId, out var f)) { if (!down) return; s_Fingers[fingerId] = f = new Finger { last = pos }; }
				f.pos = pos;
				if (down) { f.down = true; f.pendingEnd = false; }
				else if (f.down) { f.down = false; f.pendingEnd = true; }
			}
			if (fingerId == 0 && simulateMouseWithTouches) SetMouse(pos, down);
		}
		internal static void EngineReset() => ResetAll();
		public static void ResetAll()
		{
			lock (s_Lock)
			{
				s_Held.Clear(); s_PendDown.Clear(); s_PendUp.Clear(); s_Down.Clear(); s_Up.Clear(); s_HeldNow.Clear(); s_Fingers.Clear();
				s_RawTouches = null; s_Touches = new Touch[0]; s_MousePos = s_PendingMousePos = Vector3.zero;
				s_Gyro = new Gyroscope(); s_Accel = new Vector3(0f, 0f, -1f);
			}
		}
		static void SetCode(int code, bool down)
		{
			lock (s_Lock)
			{
				if (down) { if (s_Held.Add(code)) s_PendDown.Add(code); }
				else if (s_Held.Remove(code)) s_PendUp.Add(code);
			}
		}
		public static void NextFrame()
		{
			lock (s_Lock)
			{
				s_Down.Clear(); s_Down.UnionWith(s_PendDown); s_PendDown.Clear();
				s_Up.Clear(); s_Up.UnionWith(s_PendUp); s_PendUp.Clear();
				s_HeldNow.Clear(); s_HeldNow.UnionWith(s_Held);
				s_MousePos = s_PendingMousePos;
				if (s_RawTouches != null) { s_Touches = s_RawTouches; s_RawTouches = null; return; }
				var list = new List<Touch>();
				var gone = new List<int>();
				float dt = Time.unscaledDeltaTime;
				foreach (var kv in s_Fingers)
				{
					var f = kv.Value;
					TouchPhase ph;
					if (!f.reported) { ph = TouchPhase.Began; f.reported = true; f.taps++; }
					else if (!f.down && f.pendingEnd) { ph = TouchPhase.Ended; gone.Add(kv.Key); }
					else ph = f.pos != f.last ? TouchPhase.Moved : TouchPhase.Stationary;
					list.Add(new Touch { fingerId = kv.Key, position = f.pos, rawPosition = f.pos, deltaPosition = ph == TouchPhase.Began ? Vector2.zero : f.pos - f.last, deltaTime = dt, tapCount = f.taps, phase = ph, pressure = 1f });
					f.last = f.pos;
				}
				foreach (var id in gone) s_Fingers.Remove(id);
				s_Touches = list.ToArray();
			}
		}

		// ---- game side ----
		public static Vector3 mousePosition { get { lock (s_Lock) return s_MousePos; } }
		public static bool GetMouseButton(int button) { lock (s_Lock) return s_HeldNow.Contains(MouseBase + button) || s_Down.Contains(MouseBase + button); }
		public static bool GetMouseButtonDown(int button) { lock (s_Lock) return s_Down.Contains(MouseBase + button); }
		public static bool GetMouseButtonUp(int button) { lock (s_Lock) return s_Up.Contains(MouseBase + button); }
		public static bool GetKeyDown(KeyCode key) { lock (s_Lock) return s_Down.Contains((int)key); }
		public static int touchCount { get { lock (s_Lock) return s_Touches.Length; } }
		public static Touch[] touches { get { lock (s_Lock) return (Touch[])s_Touches.Clone(); } }
		public static Touch GetTouch(int index) { lock (s_Lock) { if (index < 0 || index >= s_Touches.Length) throw new ArgumentException("Index out of bounds."); return s_Touches[index]; } }
		public static Gyroscope gyro => s_Gyro;
		public static Vector3 acceleration { get { lock (s_Lock) return s_Accel; } }
	}

	public class Screen
	{
		static int s_W = 1080, s_H = 1920;
		static float s_Dpi = 420f;
		public static int width => s_W;
		public static int height => s_H;
		public static float dpi => s_Dpi;
		public static bool fullScreen { get; set; } = true;
		public static void SetResolution(int width, int height, bool fullscreen) { s_W = width; s_H = height; fullScreen = fullscreen; }
		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) => SetResolution(width, height, fullscreen);
		// host side
	}

	public sealed class SystemInfo
	{
		static string s_Id;
		public static string deviceModel => RuntimeInformation.OSDescription + " (" + RuntimeInformation.ProcessArchitecture + ")";
		// The environment variable DEVICE_ID when set, else stable per machine: a hash of the machine id (or host name) and user.
		public static string deviceUniqueIdentifier
		{
			get
			{
				string set = Environment.GetEnvironmentVariable("DEVICE_ID");
				if (!string.IsNullOrEmpty(set)) return set;
				if (s_Id != null) return s_Id;
				string seed = Environment.MachineName + "|" + Environment.UserName;
				try { if (System.IO.File.Exists("/etc/machine-id")) seed = System.IO.File.ReadAllText("/etc/machine-id").Trim() + "|" + Environment.UserName; } catch (Exception) { }
				var h = SHA1.HashData(Encoding.UTF8.GetBytes(seed));
				return s_Id = Convert.ToHexString(h).ToLowerInvariant();
			}
		}
	}

}
