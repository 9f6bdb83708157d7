// Stands in for Unity's Animator (a parameter store: no controller assets exist here), AnimatorStateInfo,
// legacy Animation and AnimationClip. Animator.StringToHash is CRC32 of the name (deterministic); hash and name
// address the same parameter. The current state is the one last Play'ed; its normalizedTime runs with scaled time
// over a one-second state (no clip lengths are known).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class RuntimeAnimatorController : Object { }

	public class AnimationClip : Object
	{
		[SerializeField] float m_Length;
		public float length { get => m_Length; set => m_Length = value; }
		[SerializeField] WrapMode m_WrapMode;
		public WrapMode wrapMode { get => m_WrapMode; set => m_WrapMode = value; }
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
		public bool applyRootMotion { get => m_ApplyRootMotion; set => m_ApplyRootMotion = value; }
		public float speed { get; set; } = 1f;
		public Vector3 velocity => Vector3.zero;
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
		// A trigger stays set until reset (no transitions consume it here).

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
		}
		public void Stop() { m_Stopped = true; m_StateOffset = CurrentNormalizedTime(); }
		float CurrentNormalizedTime() => m_Stopped || !enabled ? m_StateOffset : m_StateOffset + (Time.time - m_StateStart) * speed;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			if (m_StateHash == 0) return default;
			return new AnimatorStateInfo { m_Name = m_StateHash, m_Path = m_StateHash, m_FullPath = StringToHash("Base Layer." + m_State), m_NormalizedTime = CurrentNormalizedTime(), m_Length = 1f, m_Speed = speed };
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
