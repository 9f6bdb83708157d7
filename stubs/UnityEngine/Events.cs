// Stands in for Unity's UnityEngine.Events: UnityAction delegates and UnityEvent (listeners added in code, and the persistent
// calls a scene or prefab saves: a target object and a method name, copied by Instantiate onto the copy's own target).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
	public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
	public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

	[Serializable]
	public abstract class UnityEventBase
	{
		// Runtime listeners only: like Unity, they are not serialized, so Instantiate does not copy them.
		[NonSerialized] List<Delegate> m_Calls;
		List<Delegate> Calls => m_Calls ??= new List<Delegate>();
		public void RemoveAllListeners() { Calls.Clear(); }
		protected void Add(Delegate d) { if (d != null) Calls.Add(d); }
		protected void Remove(Delegate d) { int i = Calls.LastIndexOf(d); if (i >= 0) Calls.RemoveAt(i); }
		// Like Unity, listeners added or removed during Invoke take effect from the next Invoke.
		protected Delegate[] Snapshot() => Calls.ToArray();

		// Persistent calls (what the inspector wires; the host's scene code adds them): serialized, so Instantiate copies them
		// with the target remapped to the copy's component; invoked before the runtime listeners, as Unity does.
		[Serializable] class PersistentCall { public Object m_Target; public string m_MethodName; }
		[SerializeField] List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
		public void AddPersistentListener(Object target, string methodName) => m_PersistentCalls.Add(new PersistentCall { m_Target = target, m_MethodName = methodName });
		// A call to a method taking the event's arguments gets them (a toggle's handler its value), as Unity's dynamic calls.
		protected void InvokePersistent(Type[] types = null, object[] args = null)
		{
			foreach (var c in m_PersistentCalls.ToArray())
				try { if (c.m_Target != null) c.m_Target.GetType().GetMethod(c.m_MethodName, types ?? Type.EmptyTypes)?.Invoke(c.m_Target, args); }
				catch (System.Reflection.TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) => Add(call);
		public void Invoke() { InvokePersistent(); foreach (UnityAction c in Snapshot()) c(); }
	}

	[Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) => Add(call);
		public void Invoke(T0 a) { InvokePersistent(new[] { typeof(T0) }, new object[] { a }); foreach (UnityAction<T0> c in Snapshot()) c(a); }
	}

	[Serializable]
	public abstract class UnityEvent<T0, T1> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1> call) => Add(call);
		public void Invoke(T0 a, T1 b) { foreach (UnityAction<T0, T1> c in Snapshot()) c(a, b); }
	}

	[Serializable]
	public abstract class UnityEvent<T0, T1, T2> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1, T2> call) => Add(call);
		public void Invoke(T0 a, T1 b, T2 c2) { foreach (UnityAction<T0, T1, T2> c in Snapshot()) c(a, b, c2); }
	}
}
