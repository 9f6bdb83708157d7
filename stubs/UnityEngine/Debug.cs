// Stands in for Unity's Debug (log lines go to stderr unless the host silences them with EngineHost.LogToConsole = false;
// errors and exceptions are also kept in EngineHost.Errors; Application.logMessageReceived is raised for every line) and
// Application (paths and identity set by the host through EngineHost, OpenURL recorded in EngineHost.LastOpenedUrl and
// never opened, Quit sends OnApplicationQuit and sets EngineHost.QuitRequested; host side: SendFocus/SendPause send
// OnApplicationFocus/OnApplicationPause to every active script, as the phone does when the user leaves or comes back).
using System;
using System.IO;

namespace UnityEngine
{
	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }
	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}
	public class MissingReferenceException : Exception { public MissingReferenceException(string message) : base(message) { } }
	public class MissingComponentException : Exception { public MissingComponentException(string message) : base(message) { } }

	public class Debug
	{
		protected Debug() { }

		internal static void Write(LogType type, string message, string stack = "")
		{
			message ??= "Null";
			if (type == LogType.Error || type == LogType.Exception || type == LogType.Assert)
				lock (EngineHost.Errors) EngineHost.Errors.Add(message);
			if (EngineHost.LogToConsole)
			{
				string prefix = type == LogType.Log ? "" : type == LogType.Warning ? "[Warning] " : "[" + type + "] ";
				Console.Error.WriteLine(prefix + message + (string.IsNullOrEmpty(stack) ? "" : "\n" + stack));
			}
			Application.Raise(message, stack ?? "", type);
		}
		static string Str(object o) => o == null ? "Null" : o is Object u && !Object.IsAlive(u) ? "null" : o.ToString();

		public static void Log(object message) => Write(LogType.Log, Str(message));
		public static void Log(object message, Object context) => Write(LogType.Log, Str(message));
		public static void LogWarning(object message) => Write(LogType.Warning, Str(message));
		public static void LogWarning(object message, Object context) => Write(LogType.Warning, Str(message));
		public static void LogError(object message) => Write(LogType.Error, Str(message));
		public static void LogError(object message, Object context) => Write(LogType.Error, Str(message));
		public static void LogException(Exception exception) => Write(LogType.Exception, exception == null ? "Null" : exception.GetType().Name + ": " + exception.Message, exception?.StackTrace);
		public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed"); }
		public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, Str(message)); }
		public static void Assert(bool condition, string message) { if (!condition) Write(LogType.Assert, message); }
		public static void Assert(bool condition, object message, Object context) { if (!condition) Write(LogType.Assert, Str(message)); }
		public static void Break() { }
	}

	public class Application
	{
		protected Application() { }
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;
		public static event LogCallback logMessageReceivedThreaded;
		internal static void Raise(string c, string s, LogType t) { logMessageReceived?.Invoke(c, s, t); logMessageReceivedThreaded?.Invoke(c, s, t); }

		public static string persistentDataPath => EngineHost.PersistentDataPath;
		public static string dataPath => EngineHost.DataPath;
		public static string bundleIdentifier => EngineHost.BundleIdentifier;
		public static string identifier => EngineHost.BundleIdentifier;
		public static string version => EngineHost.Version;
		public static bool isPlaying => true;
		public static bool isFocused { get; internal set; } = true;
		public static NetworkReachability internetReachability => EngineHost.InternetReachability;
		public static bool runInBackground { get; set; }
		public static int targetFrameRate { get; set; } = -1;
		public static void OpenURL(string url) { EngineHost.LastOpenedUrl = url; EngineHost.OpenedUrls.Add(url); }
		public static void Quit()
		{
			if (EngineHost.QuitRequested) return;
			EngineHost.QuitRequested = true;
			Engine.Broadcast("OnApplicationQuit", null);
		}
		// host side
		public static void SendFocus(bool focus) { isFocused = focus; Engine.Broadcast("OnApplicationFocus", focus); }
		public static void SendPause(bool paused) => Engine.Broadcast("OnApplicationPause", paused);
		internal static void EngineReset() { logMessageReceived = null; logMessageReceivedThreaded = null; runInBackground = false; targetFrameRate = -1; isFocused = true; }
	}
}

// Imported by the game, nothing used from them (an internal type makes the namespace visible to other assemblies).
namespace UnityEngine.Assertions { internal static class NamespaceAnchor { } }
namespace UnityEngine.Sprites { internal static class NamespaceAnchor { } }
