// Stands in for Unity's player loop internals: the registry of live objects, lifecycle messages sent by reflection
// (private and inherited methods too: Awake, OnEnable, Start (IEnumerator Start runs as a coroutine), Update, LateUpdate,
// FixedUpdate, OnDisable, OnDestroy, ...), delayed destruction, coroutines with Unity's yield instructions, Invoke timers,
// and Time (a non-static class, as Unity's; advanced by EngineHost.Step).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Time
	{
		protected Time() { }
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float fixedTime { get; internal set; }
		public static float fixedUnscaledTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float maximumDeltaTime { get; set; } = 0.3333333f;
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeSinceLevelLoad => time - levelLoadTime;
		internal static float levelLoadTime;
		public static int frameCount { get; internal set; }
		public static bool inFixedTimeStep { get; internal set; }
		static float s_TimeScale = 1f;
		public static float timeScale
		{
			get => s_TimeScale;
			set { if (value < 0f || value > 100f) Debug.LogError("Time.timeScale is out of range. Needs to be between 0 and 100."); else s_TimeScale = value; }
		}
		internal static void EngineReset()
		{
			time = deltaTime = unscaledTime = unscaledDeltaTime = fixedTime = fixedUnscaledTime = realtimeSinceStartup = levelLoadTime = 0f;
			frameCount = 0; s_TimeScale = 1f; fixedDeltaTime = 0.02f; inFixedTimeStep = false;
		}
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float m_Seconds; public WaitForSeconds(float seconds) { m_Seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public virtual void Reset() { }
	}
	public class AsyncOperation : YieldInstruction
	{
		internal bool m_Done;
		internal float m_Progress;
		bool m_Allow = true;
		public bool isDone => m_Done;
		public float progress => m_Done ? 1f : m_Progress;
		public bool allowSceneActivation { get => m_Allow; set => m_Allow = value; }
		/// <summary>
		/// This stub calls only the handlers that were already added when Complete first runs: a
		/// handler added after that is never called, because later Complete calls return early.
		/// Unity instead calls a handler that is added after the operation has finished at once, as
		/// it is added.
		/// </summary>
		public event Action<AsyncOperation> completed;
		internal void Complete() { if (m_Done) return; m_Done = true; m_Progress = 1f; completed?.Invoke(this); }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Root;
		internal string m_Method;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal bool m_Done;
		internal int m_Wait; // 0 next frame, 1 seconds, 2 end of frame, 3 fixed update, 4 other coroutine, 5 async op
		internal float m_Until;
		internal int m_Frame, m_FixedStep;
		internal AsyncOperation m_Op;
		internal List<Coroutine> m_Waiters;
		internal Coroutine() { }
	}

	internal static class Messages
	{
		static readonly Dictionary<(Type, string, int), MethodInfo> s_Cache = new Dictionary<(Type, string, int), MethodInfo>();

		// argCount: 0 = parameterless only, 1 = one parameter preferred (parameterless accepted), -1 = parameterless preferred (one accepted)
		public static MethodInfo Find(Type type, string name, int argCount, bool anyReturn = true)
		{
			var key = (type, name, argCount);
			lock (s_Cache)
			{
				if (s_Cache.TryGetValue(key, out var cached)) return cached;
				MethodInfo found = null;
				for (Type t = type; t != null && t != typeof(object) && found == null; t = t.BaseType)
				{
					MethodInfo zero = null, one = null;
					foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name != name || m.IsGenericMethodDefinition) continue;
						int n = m.GetParameters().Length;
						if (n == 0 && zero == null) zero = m;
						else if (n == 1 && one == null) one = m;
					}
					if (argCount == 0) found = zero;
					else if (argCount == 1) found = one ?? zero;
					else found = zero ?? one;
				}
				s_Cache[key] = found;
				return found;
			}
		}

		public static object Call(object target, MethodInfo m, object arg)
		{
			object[] args = null;
			var ps = m.GetParameters();
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				if (arg == null && pt.IsValueType) arg = Activator.CreateInstance(pt);
				args = new[] { arg };
			}
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return null;
		}

		// lifecycle message without argument (parameterless methods only)
		public static object Send(object target, string name)
		{
			var m = Find(target.GetType(), name, 0);
			return m == null ? null : Call(target, m, null);
		}
		// message with an optional argument (the method may omit the parameter)
		public static bool Send(object target, string name, object arg)
		{
			var m = Find(target.GetType(), name, 1);
			if (m == null) return false;
			Call(target, m, arg);
			return true;
		}
		public static bool SendToObject(GameObject go, string name, object value)
		{
			bool any = false;
			foreach (var c in go.m_Components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.m_Destroyed) continue;
				var m = Find(c.GetType(), name, value != null ? 1 : -1);
				if (m == null) continue;
				any = true;
				Call(c, m, value);
			}
			return any;
		}
	}

	internal static class Coroutines
	{
		internal static readonly List<Coroutine> s_All = new List<Coroutine>();
		internal static int s_FixedStep;

		public static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (!Object.IsAlive(owner) || owner.gameObject == null || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + (owner != null && owner.gameObject != null ? owner.gameObject.name : "") + "' is inactive!");
				return null;
			}
			var co = new Coroutine { m_Owner = owner, m_Root = routine, m_Method = method };
			co.m_Stack.Push(routine);
			s_All.Add(co);
			owner.m_Coroutines.Add(co);
			Advance(co);
			return co;
		}

		public static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (var co in owner.m_Coroutines.ToArray()) if (match(co)) Kill(co);
		}
		static void Kill(Coroutine co)
		{
			co.m_Done = true;
			s_All.Remove(co);
			co.m_Owner.m_Coroutines.Remove(co);
		}

		static void Advance(Coroutine co)
		{
			while (!co.m_Done)
			{
				IEnumerator top = co.m_Stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); Finish(co); return; }
				if (co.m_Done) return;
				if (!moved)
				{
					co.m_Stack.Pop();
					if (co.m_Stack.Count == 0) { Finish(co); return; }
					continue;
				}
				object y = top.Current;
				co.m_Frame = Time.frameCount;
				switch (y)
				{
					case WaitForSeconds w: co.m_Wait = 1; co.m_Until = Time.time + w.m_Seconds; return;
					case WaitForEndOfFrame _: co.m_Wait = 2; return;
					case WaitForFixedUpdate _: co.m_Wait = 3; co.m_FixedStep = s_FixedStep; return;
					case Coroutine c:
						if (c.m_Done) continue;
						(c.m_Waiters ??= new List<Coroutine>()).Add(co);
						co.m_Wait = 4; return;
					case AsyncOperation op: co.m_Wait = 5; co.m_Op = op; return;
					case IEnumerator e: co.m_Stack.Push(e); continue;
					default: co.m_Wait = 0; return;
				}
			}
		}

		static void Finish(Coroutine co)
		{
			Kill(co);
			if (co.m_Waiters == null) return;
			foreach (var w in co.m_Waiters.ToArray())
				if (!w.m_Done && w.m_Wait == 4) Advance(w);
		}

		// phase: 0 = after Update (null / seconds / async ops), 2 = end of frame, 3 = after a fixed step
		public static void Resume(int phase)
		{
			foreach (var co in s_All.ToArray())
			{
				if (co.m_Done) continue;
				bool go;
				switch (co.m_Wait)
				{
					case 0: go = phase == 0 && co.m_Frame < Time.frameCount; break;
					case 1: go = phase == 0 && co.m_Frame < Time.frameCount && Time.time >= co.m_Until; break;
					case 2: go = phase == 2; break;
					case 3: go = phase == 3 && co.m_FixedStep < s_FixedStep; break;
					case 5: go = phase == 0 && co.m_Op.isDone; break;
					default: go = false; break;
				}
				if (go) Advance(co);
			}
		}

		internal static void EngineReset() { s_All.Clear(); s_FixedStep = 0; }
	}

	internal static class Invokes
	{
		sealed class Entry { public MonoBehaviour Owner; public string Name; public MethodInfo Method; public float Due, Rate; public int Frame; public bool Dead; }
		static readonly List<Entry> s_All = new List<Entry>();

		public static void Add(MonoBehaviour owner, string name, float delay, float rate)
		{
			var m = Messages.Find(owner.GetType(), name, 0);
			if (m == null) { Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + name + " couldn't be called."); return; }
			s_All.Add(new Entry { Owner = owner, Name = name, Method = m, Due = Time.time + delay, Rate = rate, Frame = -1 });
		}
		public static void Cancel(MonoBehaviour owner, string name)
		{
			foreach (var e in s_All) if (e.Owner == (object)owner && (name == null || e.Name == name)) e.Dead = true;
			s_All.RemoveAll(e => e.Dead);
		}
		public static bool IsInvoking(MonoBehaviour owner, string name)
		{
			foreach (var e in s_All) if (!e.Dead && e.Owner == (object)owner && (name == null || e.Name == name)) return true;
			return false;
		}
		public static void Run()
		{
			foreach (var e in s_All.ToArray())
			{
				if (e.Dead || e.Due > Time.time || e.Frame == Time.frameCount) continue;
				if (e.Owner.m_Destroyed) { e.Dead = true; continue; }
				e.Frame = Time.frameCount;
				if (e.Rate > 0f) e.Due += e.Rate; else e.Dead = true;
				Messages.Call(e.Owner, e.Method, null);
			}
			s_All.RemoveAll(e => e.Dead);
		}
		internal static void EngineReset() => s_All.Clear();
	}

	internal sealed class DeferScope : IDisposable
	{
		public void Dispose() => Engine.s_Defer--;
	}

	internal static class Engine
	{
		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static readonly List<Behaviour> s_Updaters = new List<Behaviour>();
		internal static readonly List<Rigidbody> s_Bodies = new List<Rigidbody>();
		internal static readonly List<Collider> s_Colliders = new List<Collider>();
		static readonly List<Behaviour> s_StartQueue = new List<Behaviour>();
		static readonly List<KeyValuePair<Object, float>> s_PendingDestroy = new List<KeyValuePair<Object, float>>();
		internal static int s_Defer, s_Building;
		internal static readonly List<GameObject> s_Created = new List<GameObject>();

		public static DeferScope Defer() { s_Defer++; return new DeferScope(); }

		public static object NewInstance(Type t)
		{
			try { return Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return RuntimeHelpers.GetUninitializedObject(t); }
		}

		static Dictionary<string, Type> s_TypesByName;
		static int s_AssemblyCount;
		public static Type FindTypeByName(string name, Type baseType)
		{
			int count = AppDomain.CurrentDomain.GetAssemblies().Length;
			if (s_TypesByName == null || count != s_AssemblyCount)
			{
				s_AssemblyCount = count;
				var d = new Dictionary<string, Type>();
				foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
				{
					if (a.IsDynamic) continue;
					Type[] ts;
					try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = Array.FindAll(e.Types, x => x != null); }
					foreach (var t in ts) if (typeof(Object).IsAssignableFrom(t) && !d.ContainsKey(t.Name)) d[t.Name] = t;
				}
				s_TypesByName = d;
			}
			return s_TypesByName.TryGetValue(name, out var r) && baseType.IsAssignableFrom(r) ? r : null;
		}

		// ---- registry ----
		public static void Register(GameObject go)
		{
			s_Objects.Add(go);
			go.m_Scene = SceneManagement.SceneManager.TargetScene;
			go.m_Scene?.m_Roots.Add(go.transform);
			if (s_Building > 0) s_Created.Add(go);
		}
		public static IEnumerable<GameObject> Objects()
		{
			for (int i = 0; i < s_Objects.Count; i++) if (!s_Objects[i].m_Destroyed) yield return s_Objects[i];
		}
		public static List<Transform> RootList(GameObject go) => go.m_Scene?.m_Roots;
		public static void Detach(Transform t)
		{
			if (t.m_Parent != null) t.m_Parent.m_Children.Remove(t);
			else t.m_GameObject.m_Scene?.m_Roots.Remove(t);
		}
		public static void Attach(Transform t)
		{
			if (t.m_Parent != null)
			{
				t.m_Parent.m_Children.Add(t);
				SetScene(t, t.m_Parent.m_GameObject.m_Scene);
			}
			else t.m_GameObject.m_Scene?.m_Roots.Add(t);
		}
		internal static void SetScene(Transform t, SceneManagement.SceneData s)
		{
			if (t.m_GameObject.m_IsAsset) return;
			t.m_GameObject.m_Scene = s;
			foreach (var c in t.m_Children) SetScene(c, s);
		}

		public static void Track(Component c)
		{
			if (c is Behaviour b)
			{
				Type t = b.GetType();
				if (Messages.Find(t, "Update", 0) != null || Messages.Find(t, "LateUpdate", 0) != null || Messages.Find(t, "FixedUpdate", 0) != null)
					s_Updaters.Add(b);
			}
			else if (c is Rigidbody rb) s_Bodies.Add(rb);
			else if (c is Collider col) s_Colliders.Add(col);
		}

		public static IEnumerable<Object> FindObjects(Type type, bool first)
		{
			if (type == typeof(GameObject))
			{
				foreach (var go in Objects()) if (go.activeInHierarchy) yield return go;
				yield break;
			}
			foreach (var go in Objects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (var c in go.m_Components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) yield return c;
			}
		}

		// ---- lifecycle ----
		public static void ComponentAdded(Component c)
		{
			var go = c.m_GameObject;
			if (go.m_IsAsset) return;
			if (s_Defer > 0) { if (s_Building > 0) s_Created.Add(go); return; }
			if (!go.activeInHierarchy) return;
			if (c is Behaviour b) AwakeEnable(b);
			else Messages.Send(c, "OnEnable");
		}
		public static void AfterCreate(GameObject root)
		{
			if (root.m_IsAsset) return;
			if (s_Defer > 0) { if (s_Building > 0) s_Created.Add(root); return; }
			if (root.activeInHierarchy) Activate(root);
		}
		public static void ActiveChanged(GameObject go, bool now)
		{
			if (go.m_IsAsset) return;
			if (!now) Deactivate(go);
			else if (s_Defer == 0) Activate(go);
			else if (s_Building > 0) s_Created.Add(go);
		}
		public static void EnabledChanged(Behaviour b)
		{
			var go = b.m_GameObject;
			if (go == null || b.m_Destroyed) return;
			if (b.m_Enabled)
			{
				if (s_Defer > 0 && s_Building > 0) s_Created.Add(go);
				else if (s_Defer == 0 && b.m_Awoken && !b.m_EnabledSent && go.activeInHierarchy)
				{
					b.m_EnabledSent = true;
					Messages.Send(b, "OnEnable");
					QueueStart(b);
				}
			}
			else if (b.m_EnabledSent)
			{
				b.m_EnabledSent = false;
				Messages.Send(b, "OnDisable");
			}
		}
		static void AwakeEnable(Behaviour b)
		{
			if (b.m_Destroyed) return;
			if (!b.m_Awoken)
			{
				b.m_Awoken = true;
				Messages.Send(b, "Awake");
			}
			if (b.m_Destroyed || !b.m_GameObject.activeInHierarchy) return;
			if (b.m_Enabled && !b.m_EnabledSent)
			{
				b.m_EnabledSent = true;
				Messages.Send(b, "OnEnable");
			}
			QueueStart(b);
		}
		public static void Activate(GameObject go)
		{
			foreach (var c in go.m_Components.ToArray())
			{
				if (!go.activeInHierarchy) return;
				if (c is Behaviour b) AwakeEnable(b);
				else if (!(c is Transform) && !c.m_Destroyed) Messages.Send(c, "OnEnable");
			}
			foreach (var child in go.transform.m_Children.ToArray())
			{
				if (!go.activeInHierarchy) return;
				if (child.m_GameObject.m_ActiveSelf && !child.m_GameObject.m_Destroyed) Activate(child.m_GameObject);
			}
		}
		static void Deactivate(GameObject go)
		{
			foreach (var c in go.m_Components.ToArray())
			{
				if (c is Behaviour b && b.m_EnabledSent)
				{
					b.m_EnabledSent = false;
					Messages.Send(b, "OnDisable");
				}
				else if (!(c is Behaviour) && !(c is Transform)) Messages.Send(c, "OnDisable");
				if (c is MonoBehaviour mb) mb.StopAllCoroutines();
			}
			foreach (var child in go.transform.m_Children.ToArray())
				if (child.m_GameObject.m_ActiveSelf) Deactivate(child.m_GameObject);
		}
		static void QueueStart(Behaviour b)
		{
			if (b.m_Started || b.m_StartQueued) return;
			b.m_StartQueued = true;
			s_StartQueue.Add(b);
		}
		public static void FlushStarts()
		{
			for (int guard = 0; s_StartQueue.Count > 0 && guard < 100; guard++)
			{
				var q = s_StartQueue.ToArray();
				s_StartQueue.Clear();
				foreach (var b in q)
				{
					b.m_StartQueued = false;
					if (b.m_Destroyed || b.m_Started || !b.m_EnabledSent) continue;
					b.m_Started = true;
					var r = Messages.Send(b, "Start");
					if (r is IEnumerator e && b is MonoBehaviour mb && Object.IsAlive(mb) && mb.gameObject.activeInHierarchy) Coroutines.Start(mb, e, "Start");
				}
			}
		}

		// Runs the deferred Awake/OnEnable for everything created while deferring (host builds).
		public static void ActivateCreated()
		{
			var created = new HashSet<GameObject>(s_Created);
			var list = new List<GameObject>(s_Created);
			s_Created.Clear();
			var done = new HashSet<GameObject>();
			foreach (var go in list)
			{
				if (go.m_Destroyed || !done.Add(go)) continue;
				Transform p = go.transform.m_Parent;
				bool coveredByParent = false;
				for (; p != null; p = p.m_Parent) if (created.Contains(p.m_GameObject)) { coveredByParent = true; break; }
				if (!coveredByParent && go.activeInHierarchy) Activate(go);
			}
		}

		public static void RunUpdates(string message)
		{
			foreach (var b in s_Updaters.ToArray())
			{
				if (b.m_Destroyed || !b.m_EnabledSent || !b.m_Started) continue;
				var m = Messages.Find(b.GetType(), message, 0);
				if (m != null) Messages.Call(b, m, null);
			}
		}

		public static void Broadcast(string message, object arg)
		{
			foreach (var go in new List<GameObject>(Objects()))
			{
				if (!go.activeInHierarchy) continue;
				foreach (var c in go.m_Components.ToArray())
					if (c is MonoBehaviour mb && !mb.m_Destroyed && mb.m_Awoken) Messages.Send(mb, message, arg);
			}
		}

		// ---- destruction ----
		public static void ScheduleDestroy(Object obj, float t) => s_PendingDestroy.Add(new KeyValuePair<Object, float>(obj, t > 0f ? Time.time + t : -1f));
		public static void ProcessDestroys()
		{
			if (s_PendingDestroy.Count == 0) return;
			var due = new List<Object>();
			s_PendingDestroy.RemoveAll(p =>
			{
				if (p.Key.m_Destroyed) return true;
				if (p.Value < 0f || p.Value <= Time.time) { due.Add(p.Key); return true; }
				return false;
			});
			foreach (var o in due) DestroyNow(o);
		}
		public static void DestroyNow(Object obj)
		{
			if (!Object.IsAlive(obj)) return;
			switch (obj)
			{
				case GameObject go:
					if (go.activeInHierarchy) Deactivate(go);
					var all = new List<GameObject>();
					Collect(go, all);
					foreach (var g in all)
						foreach (var c in g.m_Components.ToArray())
							if (c is Behaviour b && b.m_Awoken && !b.m_Destroyed) Messages.Send(b, "OnDestroy");
					Detach(go.transform);
					foreach (var g in all)
					{
						foreach (var c in g.m_Components) Kill(c);
						g.m_Destroyed = true;
					}
					break;
				case Transform _:
					Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
					break;
				case Component comp:
					if (comp is Behaviour bh)
					{
						if (bh.m_EnabledSent) { bh.m_EnabledSent = false; Messages.Send(bh, "OnDisable"); }
						if (bh.m_Awoken) Messages.Send(bh, "OnDestroy");
					}
					comp.m_GameObject?.m_Components.Remove(comp);
					Kill(comp);
					break;
				case ScriptableObject so:
					if (so.m_Enabled) { so.m_Enabled = false; Messages.Send(so, "OnDisable"); }
					Messages.Send(so, "OnDestroy");
					so.m_Destroyed = true;
					break;
				default:
					obj.m_Destroyed = true;
					break;
			}
		}
		static void Collect(GameObject go, List<GameObject> all)
		{
			all.Add(go);
			foreach (var c in go.transform.m_Children) Collect(c.m_GameObject, all);
		}
		static void Kill(Component c)
		{
			if (c is MonoBehaviour mb) { mb.StopAllCoroutines(); Invokes.Cancel(mb, null); }
			c.m_Destroyed = true;
		}

		public static void Compact()
		{
			s_Objects.RemoveAll(o => o.m_Destroyed);
			s_Updaters.RemoveAll(o => o.m_Destroyed);
			s_Bodies.RemoveAll(o => o.m_Destroyed);
			s_Colliders.RemoveAll(o => o.m_Destroyed);
		}

		internal static void EngineReset()
		{
			s_Defer = 0; s_Building = 0;
			s_Created.Clear();
			// OnDisable/OnDestroy may make new objects (a singleton's Instance): destroy those too, until none is left.
			for (int round = 0; round < 16; round++)
			{
				var live = s_Objects.FindAll(go => !go.m_Destroyed);
				if (live.Count == 0) break;
				foreach (var go in live)
					if (!go.m_Destroyed && (go.transform.m_Parent == null || go.transform.m_Parent.m_GameObject.m_Destroyed)) DestroyNow(go);
			}
			foreach (var go in s_Objects)
				if (!go.m_Destroyed)
				{
					foreach (var c in go.m_Components) Kill(c);
					go.m_Destroyed = true;
				}
			s_Objects.Clear(); s_Updaters.Clear(); s_Bodies.Clear(); s_Colliders.Clear();
			s_StartQueue.Clear(); s_PendingDestroy.Clear();
		}
	}
}
