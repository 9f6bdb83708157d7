// Host-facing part of the Unity stand-in: what the Unity player does around the game's scripts. Everything is static and
// runs on the host's thread.
//
//   EngineHost.Reset()                       between tests: destroys every object (OnDisable/OnDestroy sent), time back to 0,
//                                            scenes, coroutines, Invokes, Resources/PlayerPrefs caches, bundles and the
//                                            static state of every stand-in type (each `static void EngineReset()`) cleared.
//                                            Settings below (paths, identity) are kept.
//   EngineHost.PersistentDataPath            Application.persistentDataPath (PlayerPrefs.json is written there)
//   EngineHost.ResourcesPath                 folder of Resources.Load (default: "Resources" beside the running assembly)
//   EngineHost.ResourceTypes[name] = type    what an untyped Resources.Load of a missing name gives (default AudioClip)
//   EngineHost.BundleIdentifier / Version / ProductName / CompanyName / Platform / InternetReachability / IsDebugBuild
//   EngineHost.RegisterScene(name, build, buildIndex = -1)   a scene: `build` creates its objects (new GameObject, AddComponent,
//                                            field values). SceneManager.LoadScene/LoadSceneAsync run it.
//   EngineHost.LoadScene(name, mode = Single) loads a registered scene now (Unity's LoadScene waits for the next frame).
//   EngineHost.SceneLoadSeconds              unscaled seconds a LoadSceneAsync takes before it activates (default 1, as a
//                                            device; 0: the next frame).
//   EngineHost.Build(build)                  runs a builder into the active scene the same way.
//     A builder runs with Awake/OnEnable held back. When it returns, every serialized field (public or [SerializeField]) of
//     the new game components that is still unset is filled as a scene would have it: a UnityEngine.Object field gets the
//     scene's own instance of that type if there is one (game script types, Camera, EventSystem), else a blank placeholder
//     (GameObject field: a new child object named after the field; component field: a new child object named after the
//     field carrying that component; asset field: a blank Sprite/AudioClip/... named after the field); null strings become
//     "", null arrays/lists empty, null [Serializable] class fields new instances (filled the same way). Engine components
//     (UI etc.) only get their Transform/RectTransform/GameObject fields filled (e.g. ScrollRect.content). Then Awake and
//     OnEnable run for everything the builder made, then SceneManager.sceneLoaded. Components of the SDK stand-in assemblies
//     named in EngineHost.StandInAssemblies (default "Plugins") are not filled at all.
//   EngineHost.Step(deltaTime)               one frame in Unity's order: Input frame, queued scene loads, Start of new
//                                            scripts, FixedUpdate + physics (+WaitForFixedUpdate) per fixed step, Update,
//                                            coroutines (null/WaitForSeconds/WWW/AsyncOperation), Invoke timers, delayed
//                                            Destroy, LateUpdate, WaitForEndOfFrame coroutines, delayed Destroy.
//   EngineHost.GameObjects                   live GameObjects of all loaded scenes (incl. DontDestroyOnLoad), creation order.
//   EngineHost.SendApplicationPause(bool) / SendApplicationFocus(bool)   as the OS would.
//   EngineHost.LogToConsole, Errors (LogError/LogException/Assert texts), LastOpenedUrl/OpenedUrls (Application.OpenURL),
//   QuitRequested (Application.Quit).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static string PersistentDataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "PersistentData");
		public static string DataPath { get; set; } = AppContext.BaseDirectory.TrimEnd('/', '\\');
		public static string ResourcesPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static readonly Dictionary<string, Type> ResourceTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
		public static string BundleIdentifier { get; set; } = "com.Company.ProductName";
		public static string Version { get; set; } = "1.0";
		public static NetworkReachability InternetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static readonly HashSet<string> StandInAssemblies = new HashSet<string> { "Plugins" };
		public static bool LogToConsole { get; set; } = true;
		public static readonly List<string> Errors = new List<string>();
		public static string LastOpenedUrl { get; set; }
		public static readonly List<string> OpenedUrls = new List<string>();
		public static bool QuitRequested { get; set; }
		public static float SceneLoadSeconds { get; set; } = 1f;

		public static void Reset()
		{
			Engine.EngineReset();
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
			if (asm == typeof(EngineHost).Assembly || StandInAssemblies.Contains(asm.GetName().Name))
			foreach (var t in asm.GetTypes())
			{
				if (t == typeof(Engine) || t.IsGenericTypeDefinition) continue;
				var m = t.GetMethod("EngineReset", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m == null) continue;
				try { m.Invoke(null, null); }
				catch (TargetInvocationException e) { Console.Error.WriteLine("EngineReset of " + t.Name + " failed: " + e.InnerException); }
			}
			lock (Errors) Errors.Clear();
			LastOpenedUrl = null;
			OpenedUrls.Clear();
			QuitRequested = false;
		}

		public static void RegisterScene(string name, Action build, int buildIndex = -1)
		{
			SceneManager.s_Registered.RemoveAll(r => r.Name == name);
			SceneManager.s_Registered.Add(new SceneManager.Registered { Name = name, Build = build, BuildIndex = buildIndex });
		}

		public static Scene LoadScene(string name, LoadSceneMode mode = LoadSceneMode.Single)
		{
			var r = SceneManager.s_Registered.Find(x => x.Name == name);
			if (r == null) throw new ArgumentException("Scene '" + name + "' is not registered");
			return SceneManager.LoadNow(r, mode);
		}

		public static void Build(Action build) => RunBuild(SceneManager.TargetScene, build);

		internal static void RunBuild(SceneData scene, Action build)
		{
			var prevLoading = SceneManager.s_Loading;
			var prevCreated = new List<GameObject>(Engine.s_Created);
			Engine.s_Created.Clear();
			SceneManager.s_Loading = scene;
			Engine.s_Building++;
			try
			{
				using (Engine.Defer())
				{
					build?.Invoke();
					SceneFiller.Fill(scene);
				}
			}
			finally
			{
				Engine.s_Building--;
				SceneManager.s_Loading = prevLoading;
			}
			Engine.ActivateCreated();
			Engine.s_Created.AddRange(prevCreated);
		}

		public static void Step(float deltaTime)
		{
			if (deltaTime < 0f || float.IsNaN(deltaTime)) deltaTime = 0f;
			Time.frameCount++;
			Time.unscaledDeltaTime = deltaTime;
			Time.unscaledTime += deltaTime;
			Time.realtimeSinceStartup += deltaTime;
			float scaled = deltaTime * Time.timeScale;
			Input.NextFrame();
			SceneManager.ProcessQueue();
			Engine.FlushStarts();

			float target = Time.time + scaled;
			float fdt = Time.fixedDeltaTime;
			if (fdt > 0f)
			{
				Time.inFixedTimeStep = true;
				while (Time.fixedTime + fdt <= target + 1e-5f)
				{
					Time.fixedTime += fdt;
					Time.fixedUnscaledTime += fdt;
					Time.time = Time.fixedTime;
					Time.deltaTime = fdt;
					Engine.RunUpdates("FixedUpdate");
					Physics.Simulate(fdt);
					Coroutines.s_FixedStep++;
					Coroutines.Resume(3);
				}
				Time.inFixedTimeStep = false;
			}
			Time.time = target;
			Time.deltaTime = scaled;

			Engine.RunUpdates("Update");
			Coroutines.Resume(0);
			Invokes.Run();
			Engine.ProcessDestroys();
			Engine.RunUpdates("LateUpdate");
			Engine.ProcessDestroys();
			Coroutines.Resume(2);
			Engine.ProcessDestroys();
			Engine.Compact();
		}

		public static IReadOnlyList<GameObject> GameObjects => new List<GameObject>(Engine.Objects());
	}

	// Fills unset serialized references of the components a build made (see EngineHost).
	internal static class SceneFiller
	{
		// The scene's one EventSystem; every other engine component field (a Camera too) has an object of its own, as has
		// each field of a game class over an engine widget (a Text, Button, Image, ...).
		static readonly string[] s_SharedEngineTypes = { "EventSystem" };

		public static void Fill(SceneData scene)
		{
			var byType = new Dictionary<Type, Component>();
			var done = new HashSet<Component>();
			for (int pass = 0; pass < 64; pass++)
			{
				var work = new List<Component>();
				foreach (var go in Engine.s_Created.ToArray())
					if (!go.m_Destroyed)
						foreach (var c in go.m_Components) if (!(c is Transform) && !c.m_Destroyed && done.Add(c)) work.Add(c);
				if (work.Count == 0) return;
				foreach (var c in work)
				{
					var asm = c.GetType().Assembly;
					bool engine = asm == typeof(Object).Assembly;
					if (!engine && EngineHost.StandInAssemblies.Contains(asm.GetName().Name)) continue;
					FillObject(c, c.gameObject, scene, byType, engine, 0);
				}
			}
		}

		static void FillObject(object target, GameObject owner, SceneData scene, Dictionary<Type, Component> byType, bool engineOnlyTransforms, int depth)
		{
			if (depth > 7) return;
			foreach (var f in SerializedFields.Of(target.GetType()))
			{
				Type ft = f.FieldType;
				object v = f.GetValue(target);
				if (typeof(Object).IsAssignableFrom(ft))
				{
					if (v != null) continue;
					if (engineOnlyTransforms && ft != typeof(GameObject) && !typeof(Transform).IsAssignableFrom(ft)) continue;
					var p = Placeholder(ft, f.Name, owner, scene, byType);
					if (p != null) f.SetValue(target, p);
					continue;
				}
				if (engineOnlyTransforms) continue;
				if (ft == typeof(string)) { if (v == null) f.SetValue(target, ""); continue; }
				if (SerializedFields.IsLeaf(ft) || SerializedFields.IsEngineStruct(ft)) continue;
				if (ft.IsArray)
				{
					if (v == null) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
					else FillElements((IList)v, ft.GetElementType(), owner, scene, byType, depth);
					continue;
				}
				if (ft.IsGenericType)
				{
					if (v == null) f.SetValue(target, Activator.CreateInstance(ft));
					else FillElements((IList)v, ft.GetGenericArguments()[0], owner, scene, byType, depth);
					continue;
				}
				if (ft.IsValueType)
				{
					object box = v;
					FillObject(box, owner, scene, byType, false, depth + 1);
					f.SetValue(target, box);
					continue;
				}
				if (v == null)
				{
					v = Engine.NewInstance(ft);
					f.SetValue(target, v);
				}
				FillObject(v, owner, scene, byType, false, depth + 1);
			}
		}

		static void FillElements(IList list, Type et, GameObject owner, SceneData scene, Dictionary<Type, Component> byType, int depth)
		{
			if (!SerializedFields.IsSerializableClass(et)) return;
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i] == null) list[i] = Engine.NewInstance(et);
				FillObject(list[i], owner, scene, byType, false, depth + 1);
			}
		}

		static Object Placeholder(Type ft, string field, GameObject owner, SceneData scene, Dictionary<Type, Component> byType)
		{
			if (ft == typeof(GameObject)) return Child(field, owner);
			if (typeof(Transform).IsAssignableFrom(ft)) return Child(field, owner).transform;
			if (typeof(Component).IsAssignableFrom(ft))
			{
				bool engine = ft.Assembly == typeof(Object).Assembly;
				var over = ft;
				while (over != null && over.Assembly != typeof(Object).Assembly) over = over.BaseType;
				bool widget = !engine && over != null && over != typeof(MonoBehaviour) && over != typeof(Behaviour) && over != typeof(Component);
				if ((!engine && !widget) || Array.IndexOf(s_SharedEngineTypes, ft.Name) >= 0)
				{
					var existing = FindInScene(ft, scene, byType);
					if (existing != null) return existing;
				}
				Type concrete = Resources.Concrete(ft);
				if (concrete.IsAbstract) return null;
				var c = Child(field, owner).AddComponent(concrete);
				if (!engine && c != null && !byType.ContainsKey(ft)) byType[ft] = c;
				return c;
			}
			if (typeof(ScriptableObject).IsAssignableFrom(ft))
			{
				var loaded = Resources.Load(ft.Name, ft);
				if (loaded != null) return loaded;
			}
			return Resources.Placeholder(ft, field);
		}

		static GameObject Child(string name, GameObject owner)
		{
			var go = new GameObject(name);
			go.transform.SetParent(owner.transform, false);
			return go;
		}

		static Component FindInScene(Type t, SceneData scene, Dictionary<Type, Component> byType)
		{
			if (byType.TryGetValue(t, out var c) && Object.IsAlive(c)) return c;
			foreach (var go in Engine.Objects())
			{
				if (go.m_Scene != scene) continue;
				foreach (var x in go.m_Components)
					if (t.IsInstanceOfType(x) && !x.m_Destroyed) { byType[t] = x; return x; }
			}
			return null;
		}
	}
}
