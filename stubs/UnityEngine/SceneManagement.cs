// Stands in for Unity's UnityEngine.SceneManagement: scenes are registered by the host (EngineHost.RegisterScene) by name
// and build index with a builder that creates the scene's objects. LoadScene (Single: the other scenes' objects go, except
// DontDestroyOnLoad ones) happens at the start of the next frame as in Unity; LoadSceneAsync loads as on a device: one
// load at a time, taking EngineHost.SceneLoadSeconds of unscaled time (progress rising to 0.9, held there while
// allowSceneActivation is false), then activates; a LoadScene queued behind it makes it finish at once, as Unity does.
// A scene being loaded is in the scene list from the load call on (GetSceneAt, GetSceneByName), not yet loaded, as Unity
// counts it (SceneManager.sceneCount includes the scenes that are loading). UnloadScene destroys the scene's objects at once.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// Exposes only handle, name and path, while Unity's Scene also has buildIndex, isLoaded,
	/// IsValid, rootCount and GetRootGameObjects.
	/// </summary>
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	internal sealed class SceneData
	{
		static int s_NextHandle;
		public readonly int m_Handle = ++s_NextHandle;
		public string m_Name, m_Path;
		public int m_BuildIndex = -1;
		public bool m_Loaded;
		public readonly List<Transform> m_Roots = new List<Transform>();
	}

	public struct Scene : IEquatable<Scene>
	{
		internal readonly SceneData m_Data;
		internal Scene(SceneData d) { m_Data = d; }
		public int handle => m_Data?.m_Handle ?? 0;
		public string name => m_Data?.m_Name;
		public string path => m_Data?.m_Path;
		public bool Equals(Scene other) => ReferenceEquals(m_Data, other.m_Data);
		public override bool Equals(object o) => o is Scene s && Equals(s);
		public override int GetHashCode() => handle;
		public static bool operator ==(Scene a, Scene b) => a.Equals(b);
		public static bool operator !=(Scene a, Scene b) => !a.Equals(b);
	}

	public class SceneManager
	{
		protected SceneManager() { }
		internal sealed class Registered { public string Name; public int BuildIndex; public Action Build; }
		internal static readonly List<Registered> s_Registered = new List<Registered>();
		internal static readonly List<SceneData> s_Loaded = new List<SceneData>();
		internal static SceneData s_Active, s_Ddol, s_Loading;
		sealed class Pending { public AsyncOperation Op; public Action Run; public bool Async, Sync; public float Elapsed; }
		static readonly List<Pending> s_Queue = new List<Pending>();

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
		public static event UnityAction<Scene> sceneUnloaded;
		public static event UnityAction<Scene, Scene> activeSceneChanged;

		internal static SceneData TargetScene
		{
			get
			{
				if (s_Loading != null) return s_Loading;
				if (s_Active == null || !s_Active.m_Loaded)
				{
					s_Active = new SceneData { m_Name = "Untitled", m_Path = "", m_Loaded = true };
					s_Loaded.Add(s_Active);
				}
				return s_Active;
			}
		}

		public static int sceneCountInBuildSettings
		{
			get { int n = 0; foreach (var r in s_Registered) if (r.BuildIndex >= 0) n++; return n; }
		}
		public static Scene GetActiveScene() => new Scene(TargetSceneNoLoading());
		static SceneData TargetSceneNoLoading() { var l = s_Loading; s_Loading = null; try { return TargetScene; } finally { s_Loading = l; } }
		public static bool SetActiveScene(Scene scene)
		{
			if (scene.m_Data == null || !scene.m_Data.m_Loaded || scene.m_Data == s_Ddol) return false;
			var old = s_Active;
			s_Active = scene.m_Data;
			if (old != s_Active) activeSceneChanged?.Invoke(new Scene(old), scene);
			return true;
		}
		public static Scene GetSceneAt(int index)
		{
			if (index < 0 || index >= s_Loaded.Count) throw new ArgumentException("Invalid scene index");
			return new Scene(s_Loaded[index]);
		}
		public static Scene GetSceneByName(string name)
		{
			foreach (var s in s_Loaded) if (s.m_Name == name || s.m_Path == name) return new Scene(s);
			return default;
		}
		public static Scene GetSceneByBuildIndex(int buildIndex)
		{
			foreach (var s in s_Loaded) if (s.m_BuildIndex == buildIndex) return new Scene(s);
			return default;
		}

		public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex, LoadSceneMode.Single);
		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => Queue(Find(sceneBuildIndex), mode, false);
		public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
		public static void LoadScene(string sceneName, LoadSceneMode mode) => Queue(Find(sceneName), mode, false);
		public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => Queue(Find(sceneName), mode, true);
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single);
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) => Queue(Find(sceneBuildIndex), mode, true);

		public static bool UnloadScene(string sceneName) => Unload(GetSceneByName(sceneName).m_Data);
		public static bool UnloadScene(int sceneBuildIndex) => Unload(GetSceneByBuildIndex(sceneBuildIndex).m_Data);
		public static bool UnloadScene(Scene scene) => Unload(scene.m_Data);

		internal static void MoveToDontDestroyOnLoad(GameObject go)
		{
			if (s_Ddol == null) s_Ddol = new SceneData { m_Name = "DontDestroyOnLoad", m_Path = "", m_Loaded = true };
			if (go.m_Scene == s_Ddol) return;
			Engine.Detach(go.transform);
			go.m_Scene = s_Ddol;
			Engine.Attach(go.transform);
			Engine.SetScene(go.transform, s_Ddol);
		}

		// ---- internals used by EngineHost ----
		static Registered Find(string name)
		{
			// Matches the registered name only, while Unity's LoadScene also accepts a scene's
			// path, so a path string fails here with the error below.
			foreach (var r in s_Registered) if (r.Name == name) return r;
			Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
			return null;
		}
		static Registered Find(int index)
		{
			foreach (var r in s_Registered) if (r.BuildIndex == index && index >= 0) return r;
			Debug.LogError("Cannot load scene: Invalid scene with build index: " + index);
			return null;
		}
		static AsyncOperation Queue(Registered r, LoadSceneMode mode, bool async)
		{
			if (r == null) return null;
			var op = new AsyncOperation();
			// The path is set to the bare registered name, whereas a Unity scene's path is its
			// asset path ending in .unity.
			var data = new SceneData { m_Name = r.Name, m_Path = r.Name, m_BuildIndex = r.BuildIndex };
			s_Loaded.Add(data); // in the list while loading
			s_Queue.Add(new Pending { Op = op, Run = () => LoadNow(r, mode, data), Async = async, Sync = !async });
			return async ? op : null;
		}
		internal static void ProcessQueue()
		{
			bool first = true;
			// loads queued by the scenes loaded here (their Awake) wait for the next frame
			for (int n = s_Queue.Count; n > 0 && s_Queue.Count > 0; n--)
			{
				var p = s_Queue[0];
				if (p.Async)
				{
					if (first) p.Elapsed += Time.unscaledDeltaTime;
					float total = EngineHost.SceneLoadSeconds;
					bool loaded = total <= 0f || p.Elapsed >= total || s_Queue.Exists(x => x.Sync);
					p.Op.m_Progress = loaded ? 0.9f : 0.9f * p.Elapsed / total;
					if (!loaded || !p.Op.allowSceneActivation) return;
				}
				s_Queue.RemoveAt(0);
				p.Run();
				p.Op.Complete();
				first = false;
			}
		}

		internal static Scene LoadNow(Registered r, LoadSceneMode mode, SceneData data = null)
		{
			if (mode == LoadSceneMode.Single)
			{
				foreach (var s in s_Loaded.ToArray()) Unload(s, true);
				Time.levelLoadTime = Time.time;
			}
			if (data == null) s_Loaded.Add(data = new SceneData { m_Name = r.Name, m_Path = r.Name, m_BuildIndex = r.BuildIndex });
			data.m_Loaded = true;
			if (mode == LoadSceneMode.Single || s_Active == null || !s_Active.m_Loaded) s_Active = data;
			EngineHost.RunBuild(data, r.Build);
			sceneLoaded?.Invoke(new Scene(data), mode);
			return new Scene(data);
		}

		static bool Unload(SceneData s) => Unload(s, false);
		static bool Unload(SceneData s, bool replacing)
		{
			if (s == null || !s.m_Loaded || s == s_Ddol) return false;
			if (!replacing && s_Loaded.Count <= 1) { Debug.LogWarning("Unloading the last loaded scene is not supported"); return false; }
			foreach (var t in s.m_Roots.ToArray()) Engine.DestroyNow(t.m_GameObject);
			s.m_Roots.Clear();
			s.m_Loaded = false;
			s_Loaded.Remove(s);
			if (s_Active == s) s_Active = s_Loaded.Find(x => x.m_Loaded);
			sceneUnloaded?.Invoke(new Scene(s));
			return true;
		}

		internal static void EngineReset()
		{
			s_Registered.Clear(); s_Loaded.Clear(); s_Queue.Clear();
			s_Active = s_Ddol = s_Loading = null;
			sceneLoaded = null; sceneUnloaded = null; activeSceneChanged = null;
		}
	}
}
