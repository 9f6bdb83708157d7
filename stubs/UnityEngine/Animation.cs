// Stands in for Unity's Animator, AnimatorStateInfo, RuntimeAnimatorController, legacy Animation, AnimationClip and
// AnimationEvent. Animator.StringToHash is CRC32 of the name (deterministic); hash and name address the same parameter.
// An Animator keeps its parameters. Without a controller its current state is the one last Play'ed, its normalizedTime
// running with scaled time over a one-second state. No controller assets exist here: the host builds what one held
// (RuntimeAnimatorController.AddState: per state its clip, the trigger that enters it, the float parameters its blend
// tree reads), and an Animator with such a controller runs it each frame: starts in the first state; a set trigger
// enters its state (from any state) and is consumed; a clip that does not loop returns to the first state at its end;
// each AnimationEvent whose time passes calls that function on the object's scripts; with applyRootMotion the object
// moves by the clip's averageSpeed (local metres per second; a blend tree's x and z scaled by its two parameters).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class RuntimeAnimatorController : Object
	{
		internal sealed class State { public string Name, Trigger, BlendX, BlendZ; public AnimationClip Clip; }
		internal readonly List<State> m_States = new List<State>();
		public AnimationClip[] animationClips => m_States.ConvertAll(s => s.Clip).ToArray();
		// host side: a state playing `clip`, entered by `trigger` (or Play); blendX/blendZ: the float parameters that scale
		// the clip's root motion along x and z (a locomotion blend tree). The first state added is the default state.
		public void AddState(string name, AnimationClip clip, string trigger = null, string blendX = null, string blendZ = null) =>
			m_States.Add(new State { Name = name, Clip = clip, Trigger = trigger, BlendX = blendX, BlendZ = blendZ });
	}

	public class AnimationClip : Object
	{
		[SerializeField] float m_Length;
		public float length { get => m_Length; set => m_Length = value; }
		[SerializeField] WrapMode m_WrapMode;
		public WrapMode wrapMode { get => m_WrapMode; set => m_WrapMode = value; }
		public bool isLooping => m_WrapMode == WrapMode.Loop || m_WrapMode == WrapMode.PingPong;
		readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();
		public AnimationEvent[] events { get => m_Events.ToArray(); set { m_Events.Clear(); if (value != null) m_Events.AddRange(value); } }
		public void AddEvent(AnimationEvent evt) => m_Events.Add(evt);
		// root motion: local metres per second (host side sets it; Unity computes it from the curves)
		public Vector3 averageSpeed { get; set; }
	}

	public sealed class AnimationEvent
	{
		public string functionName { get; set; }
		public float time { get; set; }
		public string stringParameter { get; set; }
		public float floatParameter { get; set; }
		public int intParameter { get; set; }
	}

	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }

	public struct AnimatorStateInfo
	{
		internal int m_Name, m_Path, m_FullPath;
		internal float m_NormalizedTime, m_Length, m_Speed;
		internal bool m_Loop;
		public bool IsName(string name) { int h = Animator.StringToHash(name); return h == m_FullPath || h == m_Name || h == m_Path; }
		public float normalizedTime => m_NormalizedTime;
		public float length => m_Length;
		public float speed => m_Speed;
		public bool loop => m_Loop;
	}

	public class Animator : Behaviour
	{
		static readonly Dictionary<int, string> s_Names = new Dictionary<int, string>();
		static uint[] s_Crc;
		public static int StringToHash(string name)
		{
			if (s_Crc == null)
			{
				var t = new uint[256];
				for (uint i = 0; i < 256; i++) { uint c = i; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1; t[i] = c; }
				s_Crc = t;
			}
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name ?? "")) crc = s_Crc[(crc ^ b) & 0xFF] ^ (crc >> 8);
			int h = (int)(crc ^ 0xFFFFFFFFu);
			lock (s_Names) s_Names[h] = name;
			return h;
		}
		// The name a hash was made from (null if none seen).
		public static string HashToName(int hash) { lock (s_Names) return s_Names.TryGetValue(hash, out var n) ? n : null; }

		readonly Dictionary<int, object> m_Params = new Dictionary<int, object>();
		string m_State;
		int m_StateHash;
		float m_StateStart, m_StateOffset;
		bool m_Stopped;

		[SerializeField] bool m_ApplyRootMotion;
		[SerializeField] RuntimeAnimatorController m_Controller;
		RuntimeAnimatorController.State m_Run; // the controller's state that runs (null: none)
		float m_RunTime; // seconds into it
		Vector3 m_Velocity;
		public bool applyRootMotion { get => m_ApplyRootMotion; set => m_ApplyRootMotion = value; }
		public RuntimeAnimatorController runtimeAnimatorController { get => m_Controller; set { m_Controller = value; m_Run = null; } }
		public float speed { get; set; } = 1f;
		public Vector3 velocity => m_Velocity;
		public Vector3 angularVelocity => Vector3.zero;

		public void SetTrigger(string name) => m_Params[StringToHash(name)] = true;
		public void SetTrigger(int id) => m_Params[id] = true;
		public void ResetTrigger(string name) => m_Params[StringToHash(name)] = false;
		public void ResetTrigger(int id) => m_Params[id] = false;
		public void SetBool(string name, bool value) => m_Params[StringToHash(name)] = value;
		public void SetBool(int id, bool value) => m_Params[id] = value;
		public void SetInteger(string name, int value) => m_Params[StringToHash(name)] = value;
		public void SetInteger(int id, int value) => m_Params[id] = value;
		public void SetFloat(string name, float value) => m_Params[StringToHash(name)] = value;
		public void SetFloat(int id, float value) => m_Params[id] = value;
		public void SetFloat(string name, float value, float dampTime, float deltaTime) => SetFloat(StringToHash(name), value, dampTime, deltaTime);
		public void SetFloat(int id, float value, float dampTime, float deltaTime)
		{
			if (dampTime <= 0f) { m_Params[id] = value; return; }
			float cur = GetFloat(id);
			m_Params[id] = cur + (value - cur) * Mathf.Clamp01(deltaTime / (dampTime + deltaTime));
		}
		public float GetFloat(int id) => m_Params.TryGetValue(id, out var v) && v is float f ? f : 0f;
		public bool GetBool(string name) => GetBool(StringToHash(name));
		public bool GetBool(int id) => m_Params.TryGetValue(id, out var v) && v is bool b && b;
		// Without a controller a trigger stays set until reset (no transitions consume it).

		public void Play(string stateName) => Play(StringToHash(stateName), -1, float.NegativeInfinity);
		public void Play(string stateName, int layer) => Play(StringToHash(stateName), layer, float.NegativeInfinity);
		public void Play(string stateName, int layer, float normalizedTime) => Play(StringToHash(stateName), layer, normalizedTime);
		public void Play(int stateNameHash) => Play(stateNameHash, -1, float.NegativeInfinity);
		public void Play(int stateNameHash, int layer) => Play(stateNameHash, layer, float.NegativeInfinity);
		public void Play(int stateNameHash, int layer, float normalizedTime)
		{
			m_StateHash = stateNameHash;
			m_State = HashToName(stateNameHash);
			m_StateOffset = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
			m_StateStart = Time.time;
			m_Stopped = false;
			m_Run = m_Controller?.m_States.Find(st => StringToHash(st.Name) == stateNameHash);
			if (m_Run != null) m_RunTime = m_StateOffset * m_Run.Clip.length;
		}

		// The controller, once a frame (between the scripts' Update and LateUpdate, as Unity's animation update).
		void Update()
		{
			m_Velocity = Vector3.zero;
			if (m_Controller == null || m_Controller.m_States.Count == 0 || m_Stopped) return;
			foreach (var st in m_Controller.m_States)
				if (st.Trigger != null && m_Params.TryGetValue(StringToHash(st.Trigger), out var on) && on is bool b && b)
				{
					m_Params[StringToHash(st.Trigger)] = false;
					Enter(st);
				}
			if (m_Run == null) Enter(m_Controller.m_States[0]);
			var run = m_Run;
			var clip = run.Clip;
			float dt = Time.deltaTime * speed, from = m_RunTime, to = from + dt;
			if (m_ApplyRootMotion && dt > 0f)
			{
				Vector3 v = clip.averageSpeed;
				if (run.BlendX != null) v.x *= GetFloat(StringToHash(run.BlendX));
				if (run.BlendZ != null) v.z *= GetFloat(StringToHash(run.BlendZ));
				m_Velocity = transform.rotation * v;
				transform.position += m_Velocity * dt;
			}
			m_RunTime = to;
			float len = Mathf.Max(clip.length, 1e-4f);
			foreach (var e in clip.events)
			{
				// times passed this frame (each loop of a looping clip)
				int passes = clip.isLooping ? Mathf.FloorToInt((to - e.time) / len) - Mathf.FloorToInt((from - e.time) / len) : (from < e.time && e.time <= to ? 1 : 0);
				for (int i = 0; i < passes && m_Run == run; i++) Fire(e);
			}
			if (m_Run == run && !clip.isLooping && m_RunTime >= clip.length) Enter(m_Controller.m_States[0]);
		}

		void Enter(RuntimeAnimatorController.State st)
		{
			m_Run = st;
			m_RunTime = 0f;
			m_StateHash = StringToHash(st.Name);
			m_State = st.Name;
			m_StateOffset = 0f;
			m_StateStart = Time.time;
			foreach (var e in st.Clip.events) if (e.time <= 0f) Fire(e);
		}

		void Fire(AnimationEvent e)
		{
			object arg = e.stringParameter ?? (object)(e.floatParameter != 0f ? e.floatParameter : e.intParameter != 0 ? e.intParameter : null);
			if (gameObject.activeInHierarchy && !Messages.SendToObject(gameObject, e.functionName, arg))
				Debug.LogError("AnimationEvent '" + e.functionName + "' on animating object '" + gameObject.name + "' has no receiver!");
		}
		public void Stop() { m_Stopped = true; m_StateOffset = CurrentNormalizedTime(); }
		float CurrentNormalizedTime() => m_Run != null ? m_RunTime / Mathf.Max(m_Run.Clip.length, 1e-4f) : m_Stopped || !enabled ? m_StateOffset : m_StateOffset + (Time.time - m_StateStart) * speed;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			if (m_StateHash == 0) return default;
			return new AnimatorStateInfo { m_Name = m_StateHash, m_Path = m_StateHash, m_FullPath = StringToHash("Base Layer." + m_State), m_NormalizedTime = CurrentNormalizedTime(), m_Length = m_Run != null ? m_Run.Clip.length : 1f, m_Speed = speed, m_Loop = m_Run != null && m_Run.Clip.isLooping };
		}
	}

	public class Animation : Behaviour, System.Collections.IEnumerable
	{
		[SerializeField] AnimationClip m_Clip;
		readonly List<AnimationClip> m_Clips = new List<AnimationClip>();
		AnimationClip m_Playing;
		float m_Start;
		public AnimationClip clip { get => m_Clip; set => m_Clip = value; }
		[SerializeField] WrapMode m_WrapMode;
		public WrapMode wrapMode { get => m_WrapMode; set => m_WrapMode = value; }
		public AnimationClip GetClip(string name) => m_Clip != null && m_Clip.name == name ? m_Clip : m_Clips.Find(c => c != null && c.name == name);
		public bool Play() => PlayClip(m_Clip);
		public bool Play(string animation) => PlayClip(GetClip(animation));
		bool PlayClip(AnimationClip c) { if (c == null) return false; m_Playing = c; m_Start = Time.time; return true; }
		public void Stop() { m_Playing = null; }
		public void Stop(string name) { if (m_Playing != null && m_Playing.name == name) m_Playing = null; }
		public bool isPlaying => m_Playing != null && (IsLooping(m_Playing) || Time.time - m_Start < m_Playing.length);
		bool IsLooping(AnimationClip c) { var w = wrapMode != WrapMode.Default ? wrapMode : c.wrapMode; return w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever; }
		public System.Collections.IEnumerator GetEnumerator() => m_Clips.GetEnumerator();
	}
}
