// Stands in for Unity's Debug (log lines go to stderr unless the host silences them with EngineHost.LogToConsole = false;
// errors and exceptions are also kept in EngineHost.Errors; Application.logMessageReceived is raised for every line) and
// Application (paths and identity set by the host through EngineHost, OpenURL recorded in EngineHost.LastOpenedUrl and
// never opened, Quit sends OnApplicationQuit and sets EngineHost.QuitRequested).
using System;
using System.IO;

namespace UnityEngine
{
	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5, WindowsEditor = 7,
		IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17, WSAPlayerX86 = 18, WSAPlayerX64 = 19, WSAPlayerARM = 20,
		TizenPlayer = 23, PSP2 = 24, PS4 = 25, XboxOne = 27, tvOS = 31, Switch = 32
	}
	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
	public enum SystemLanguage { English = 10, Unknown = 42 }

	public class UnityException : Exception
	{
		public UnityException() : base("A Unity Runtime error occurred!") { }
		public UnityException(string message) : base(message) { }
		public UnityException(string message, Exception inner) : base(message, inner) { }
	}
	public class MissingReferenceException : Exception { public MissingReferenceException(string message) : base(message) { } }
	public class MissingComponentException : Exception { public MissingComponentException(string message) : base(message) { } }

	public class Debug
	{
		protected Debug() { }
		public static bool isDebugBuild => EngineHost.IsDebugBuild;
		public static bool developerConsoleVisible { get; set; }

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
		public static void LogFormat(string format, params object[] args) => Write(LogType.Log, string.Format(format, args));
		public static void LogFormat(Object context, string format, params object[] args) => Write(LogType.Log, string.Format(format, args));
		public static void LogWarning(object message) => Write(LogType.Warning, Str(message));
		public static void LogWarning(object message, Object context) => Write(LogType.Warning, Str(message));
		public static void LogWarningFormat(string format, params object[] args) => Write(LogType.Warning, string.Format(format, args));
		public static void LogWarningFormat(Object context, string format, params object[] args) => Write(LogType.Warning, string.Format(format, args));
		public static void LogError(object message) => Write(LogType.Error, Str(message));
		public static void LogError(object message, Object context) => Write(LogType.Error, Str(message));
		public static void LogErrorFormat(string format, params object[] args) => Write(LogType.Error, string.Format(format, args));
		public static void LogErrorFormat(Object context, string format, params object[] args) => Write(LogType.Error, string.Format(format, args));
		public static void LogException(Exception exception) => Write(LogType.Exception, exception == null ? "Null" : exception.GetType().Name + ": " + exception.Message, exception?.StackTrace);
		public static void LogException(Exception exception, Object context) => LogException(exception);
		public static void LogAssertion(object message) => Write(LogType.Assert, Str(message));
		public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed"); }
		public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, Str(message)); }
		public static void Assert(bool condition, string message) { if (!condition) Write(LogType.Assert, message); }
		public static void Assert(bool condition, object message, Object context) { if (!condition) Write(LogType.Assert, Str(message)); }
		public static void AssertFormat(bool condition, string format, params object[] args) { if (!condition) Write(LogType.Assert, string.Format(format, args)); }
		public static void Break() { }
		public static void ClearDeveloperConsole() { }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest) { }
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
		public static string streamingAssetsPath => Path.Combine(EngineHost.DataPath, "StreamingAssets");
		public static string temporaryCachePath => Path.Combine(Path.GetTempPath(), "unity-cache");
		public static string bundleIdentifier => EngineHost.BundleIdentifier;
		public static string identifier => EngineHost.BundleIdentifier;
		public static string version => EngineHost.Version;
		public static string productName => EngineHost.ProductName;
		public static string companyName => EngineHost.CompanyName;
		public static string unityVersion => "5.6.0f3";
		public static RuntimePlatform platform => EngineHost.Platform;
		public static bool isEditor => platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.LinuxEditor;
		public static bool isMobilePlatform => platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer;
		public static bool isPlaying => true;
		public static bool isFocused { get; internal set; } = true;
		public static NetworkReachability internetReachability => EngineHost.InternetReachability;
		public static SystemLanguage systemLanguage => SystemLanguage.English;
		public static bool runInBackground { get; set; }
		public static int targetFrameRate { get; set; } = -1;
		public static void OpenURL(string url) { EngineHost.LastOpenedUrl = url; EngineHost.OpenedUrls.Add(url); }
		public static void Quit()
		{
			if (EngineHost.QuitRequested) return;
			EngineHost.QuitRequested = true;
			Engine.Broadcast("OnApplicationQuit", null);
		}
		public static void CancelQuit() { }
		internal static void EngineReset() { logMessageReceived = null; logMessageReceivedThreaded = null; runInBackground = false; targetFrameRate = -1; isFocused = true; }
	}
}

// Imported by the game, nothing used from them (an internal type makes the namespace visible to other assemblies).
namespace UnityEngine.Assertions { internal static class NamespaceAnchor { } }
namespace UnityEngine.Sprites { internal static class NamespaceAnchor { } }
