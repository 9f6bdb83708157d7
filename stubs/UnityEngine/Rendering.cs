// Stands in for Unity's rendering types, as state holders (nothing is drawn): Renderer family, Material/Shader,
// Texture/Texture2D (LoadImage reads PNG/JPEG sizes)/RenderTexture, Sprite, Camera (real projection maths),
// Canvas/CanvasGroup/CanvasRenderer, ParticleSystem, Light, Cloth, TextMesh, Font, GUI (immediate-mode: Button is
// never pressed, TextArea returns its text), RenderSettings, Graphics.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Several types keep static state that outlives any one object: the shader cache, the camera
	/// registry, RenderSettings and GUI.skin. Camera and RenderSettings have EngineReset methods
	/// that put their state back to start-up values.
	/// </summary>
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, BGRA32 = 14 }
	public enum RenderTextureFormat { ARGB32, Depth, ARGBHalf, Default = 7 }
	public enum ParticleSystemCurveMode { Constant, Curve, TwoCurves, TwoConstants }
	public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }
	public enum FogMode { Linear = 1, Exponential, ExponentialSquared }

	public struct LayerMask
	{
		static readonly string[] s_Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "VFX" };
		int m_Mask;
		public int value { get => m_Mask; set => m_Mask = value; }
		public static implicit operator int(LayerMask m) => m.m_Mask;
		public static implicit operator LayerMask(int i) => new LayerMask { m_Mask = i };
		// Layers 0-5 are Unity's built-ins; "VFX" is the game's user layer (8). Unknown names give -1 as in Unity.
		public static int NameToLayer(string layerName) { int i = Array.IndexOf(s_Names, layerName); return string.IsNullOrEmpty(layerName) ? -1 : i; }
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
		// Every built-in shader name is found (no shader assets exist here).
		public static Shader Find(string name) { if (string.IsNullOrEmpty(name)) return null; lock (s_Shaders) { if (!s_Shaders.TryGetValue(name, out var s) || s == null) s_Shaders[name] = s = new Shader { name = name }; return s; } }
	}

	public class Material : Object
	{
		[Serializable] class Prop { public string name; public Vector4 value; public Texture texture; public bool isTexture; }
		[SerializeField] List<Prop> m_Props = new List<Prop>();
		[SerializeField] Shader m_Shader;
		[SerializeField] int m_RenderQueue = -1;
		Material() { }
		public Material(Shader shader) { m_Shader = shader; SetColor("_Color", Color.white); name = shader != null ? shader.name : ""; }
		public Material(Material source) { CopyPropertiesFromMaterial(source); name = source.name; }
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
		Prop Find(string n) => m_Props.Find(p => p.name == n);
		Prop Put(string n) { var p = Find(n); if (p == null) m_Props.Add(p = new Prop { name = n }); return p; }
		public void SetColor(string n, Color v) => Put(n).value = v;
		public Color GetColor(string n) { var p = Find(n); return p != null ? (Color)p.value : new Color(0, 0, 0, 0); }
		public void SetFloat(string n, float v) => Put(n).value = new Vector4(v, 0, 0, 0);
		public float GetFloat(string n) => Find(n)?.value.x ?? 0f;
		public void SetInt(string n, int v) => SetFloat(n, v);
		public int GetInt(string n) => (int)GetFloat(n);
		public void SetTexture(string n, Texture t) { var p = Put(n); p.texture = t; p.isTexture = true; }
		public Texture GetTexture(string n) => Find(n)?.texture;
		public void CopyPropertiesFromMaterial(Material mat)
		{
			m_Shader = mat.m_Shader; m_RenderQueue = mat.m_RenderQueue;
			m_Props = mat.m_Props.ConvertAll(p => new Prop { name = p.name, value = p.value, texture = p.texture, isTexture = p.isTexture });
		}
	}

	public class Texture : Object
	{
		[SerializeField] protected int m_Width, m_Height;
		public virtual int width { get => m_Width; set => m_Width = value; }
		public virtual int height { get => m_Height; set => m_Height = value; }
		[SerializeField] TextureWrapMode m_WrapMode;
	}

	public class Texture2D : Texture
	{
		[SerializeField] byte[] m_Encoded;
		Texture2D() { }
		public Texture2D(int width, int height) { m_Width = width; m_Height = height; format = TextureFormat.RGBA32; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { this.format = format; }
		public TextureFormat format { get; private set; }
		// Reads the image's size from its PNG/JPEG header and keeps the bytes; false (texture unchanged but 8x8, as Unity) if not an image.
		public bool LoadImage(byte[] data) => LoadImage(data, false);
		public bool LoadImage(byte[] data, bool markNonReadable)
		{
			if (data != null && TryReadSize(data, out int w, out int h)) { m_Width = w; m_Height = h; m_Encoded = (byte[])data.Clone(); return true; }
			m_Width = 8; m_Height = 8; m_Encoded = null;
			return false;
		}
		internal static bool TryReadSize(byte[] d, out int w, out int h)
		{
			w = h = 0;
			if (d.Length >= 24 && d[0] == 0x89 && d[1] == 0x50 && d[2] == 0x4E && d[3] == 0x47)
			{
				w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
				h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
				return w > 0 && h > 0;
			}
			if (d.Length >= 4 && d[0] == 0xFF && d[1] == 0xD8)
			{
				int i = 2;
				while (i + 9 < d.Length)
				{
					if (d[i] != 0xFF) { i++; continue; }
					byte m = d[i + 1];
					if (m == 0xD8 || m == 0x01 || (m >= 0xD0 && m <= 0xD7)) { i += 2; continue; }
					int len = (d[i + 2] << 8) | d[i + 3];
					if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC)
					{
						h = (d[i + 5] << 8) | d[i + 6];
						w = (d[i + 7] << 8) | d[i + 8];
						return w > 0 && h > 0;
					}
					i += 2 + len;
				}
			}
			return false;
		}
	}

	public class RenderTexture : Texture
	{
		RenderTexture() { }
		public RenderTexture(int width, int height, int depth) { m_Width = width; m_Height = height; this.depth = depth; }
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth) { this.format = format; }
		[SerializeField] int m_Depth;
		public int depth { get => m_Depth; set => m_Depth = value; }
		public RenderTextureFormat format { get; set; }
		/// <summary>
		/// Allocates nothing and always reports success, unlike Unity, which creates the GPU
		/// resource here.
		/// </summary>
		public bool Create() => true;
		public static RenderTexture active { get; set; }
	}

	public sealed class Sprite : Object
	{
		[SerializeField] Texture2D m_Texture;
		public Sprite() { }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f);
		// pivot is normalised (0..1) over rect, as Unity's Sprite.Create takes it.
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
			=> new Sprite { m_Texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : "" };
		// A placeholder sprite (art missing here) gets a blank texture of its own name.
		public Texture2D texture { get { if (m_Texture == null) m_Texture = new Texture2D((int)rect.width, (int)rect.height) { name = name }; return m_Texture; } }
		[SerializeField] Rect m_Rect;
		public Rect rect { get => m_Rect; private set => m_Rect = value; }
		[SerializeField] Vector2 m_Pivot;
		public Vector2 pivot { get => m_Pivot; private set => m_Pivot = value; }
		[SerializeField] float m_PixelsPerUnit = 100f;
		public float pixelsPerUnit { get => m_PixelsPerUnit; private set => m_PixelsPerUnit = value; }
		public Bounds bounds => new Bounds(new Vector3((rect.width / 2f - pivot.x) / pixelsPerUnit, (rect.height / 2f - pivot.y) / pixelsPerUnit, 0f), new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0.2f));
	}

	public class Font : Object
	{
		[SerializeField] Material m_Material;
		public Material material { get => m_Material; set => m_Material = value; }
		[SerializeField] int m_FontSize;
		public int fontSize { get => m_FontSize; set => m_FontSize = value; }
	}

	public class Renderer : Component
	{
		[SerializeField] Material[] m_Shared = new Material[0];
		bool m_Instanced;
		[SerializeField] bool m_Enabled = true;
		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
		public Material sharedMaterial { get => m_Shared.Length > 0 ? m_Shared[0] : null; set { if (m_Shared.Length == 0) m_Shared = new Material[1]; m_Shared[0] = value; m_Instanced = false; } }
		public Material[] sharedMaterials { get => (Material[])m_Shared.Clone(); set { m_Shared = value != null ? (Material[])value.Clone() : new Material[0]; m_Instanced = false; } }
		// As Unity: reading .material(s) gives this renderer its own copies (named "X (Instance)") once.
		public Material material { get { Instance(); return sharedMaterial; } set => sharedMaterial = value; }
		public Material[] materials { get { Instance(); return sharedMaterials; } set => sharedMaterials = value; }
		void Instance()
		{
			if (m_Instanced) return;
			for (int i = 0; i < m_Shared.Length; i++) if (m_Shared[i] != null) m_Shared[i] = new Material(m_Shared[i]) { name = m_Shared[i].name + " (Instance)" };
			m_Instanced = true;
		}
		// World bounds: a unit-less box at the object's position sized by its scale (no meshes here).
		public virtual Bounds bounds => new Bounds(transform.position, WorldScale(transform));
		internal static Vector3 WorldScale(Transform t) { var s = Vector3.one; for (; t != null; t = t.parent) s = Vector3.Scale(s, t.localScale); return s; }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public sealed class SpriteRenderer : Renderer
	{
		[SerializeField] Sprite m_Sprite;
		public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
		[SerializeField] Color m_Color = Color.white;
		public Color color { get => m_Color; set => m_Color = value; }
		public override Bounds bounds => sprite == null ? new Bounds(transform.position, Vector3.zero) : new Bounds(transform.position + Vector3.Scale(sprite.bounds.center, WorldScale(transform)), Vector3.Scale(sprite.bounds.size, WorldScale(transform)));
	}

	public sealed class LineRenderer : Renderer
	{
		[SerializeField] Vector3[] m_Positions = new Vector3[0];
		[SerializeField] Color m_StartColor = Color.white;
		public Color startColor { get => m_StartColor; set => m_StartColor = value; }
		[SerializeField] Color m_EndColor = Color.white;
		public Color endColor { get => m_EndColor; set => m_EndColor = value; }
		[SerializeField] float m_StartWidth = 1f;
		public float startWidth { get => m_StartWidth; set => m_StartWidth = value; }
		[SerializeField] float m_EndWidth = 1f;
		public float endWidth { get => m_EndWidth; set => m_EndWidth = value; }
		[SerializeField] bool m_Loop;
		public bool loop { get => m_Loop; set => m_Loop = value; }
		public int positionCount { get => m_Positions.Length; set => Array.Resize(ref m_Positions, Math.Max(0, value)); }
		public void SetVertexCount(int count) => positionCount = count;
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetPosition(int index, Vector3 position)
		{
			if (index < 0 || index >= m_Positions.Length) throw new IndexOutOfRangeException($"LineRenderer.SetPosition index {index} out of bounds (positionCount {m_Positions.Length})");
			m_Positions[index] = position;
		}
	}

	public class Camera : Behaviour
	{
		static readonly List<Camera> s_All = new List<Camera>();
		public Camera() { lock (s_All) s_All.Add(this); }
		internal static void EngineReset() { lock (s_All) s_All.Clear(); }
		static Camera[] Live() { lock (s_All) { s_All.RemoveAll(c => (object)c == null || c == null); return s_All.FindAll(c => c.isActiveAndEnabled).ToArray(); } }
		// The first enabled camera tagged "MainCamera" (as Unity).
		public static Camera main { get { foreach (var c in Live()) if (c.CompareTag("MainCamera")) return c; return null; } }
		/// <summary>
		/// Always the main camera here. In Unity, current is the camera being rendered and is null
		/// outside rendering callbacks.
		/// </summary>
		public static Camera current => main;

		[SerializeField] float m_FieldOfView = 60f;
		public float fieldOfView { get => m_FieldOfView; set => m_FieldOfView = value; }
		[SerializeField] bool m_Orthographic;
		public bool orthographic { get => m_Orthographic; set => m_Orthographic = value; }
		[SerializeField] float m_OrthographicSize = 5f;
		public float orthographicSize { get => m_OrthographicSize; set => m_OrthographicSize = value; }
		[SerializeField] float m_NearClipPlane = 0.3f;
		public float nearClipPlane { get => m_NearClipPlane; set => m_NearClipPlane = value; }
		[SerializeField] float m_Depth;
		public float depth { get => m_Depth; set => m_Depth = value; }
		[SerializeField] RenderTexture m_TargetTexture;
		public RenderTexture targetTexture { get => m_TargetTexture; set => m_TargetTexture = value; }
		[SerializeField] Rect m_Rect = new Rect(0f, 0f, 1f, 1f);
		public Rect rect { get => m_Rect; set => m_Rect = value; }
		public Rect pixelRect { get => new Rect(rect.x * ScreenW, rect.y * ScreenH, rect.width * ScreenW, rect.height * ScreenH); set => rect = new Rect(value.x / ScreenW, value.y / ScreenH, value.width / ScreenW, value.height / ScreenH); }
		float ScreenW => targetTexture != null ? targetTexture.width : Screen.width;
		float ScreenH => targetTexture != null ? targetTexture.height : Screen.height;
		float m_Aspect = -1f;
		public float aspect { get => m_Aspect > 0f ? m_Aspect : (pixelRect.height > 0 ? pixelRect.width / pixelRect.height : 1f); set => m_Aspect = value; }

		// Half extents of the view at distance z (camera space).
		void HalfExtents(float z, out float hw, out float hh)
		{
			hh = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z;
			hw = hh * aspect;
		}
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			var local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			HalfExtents(local.z, out float hw, out float hh);
			if (hw == 0f || hh == 0f) return new Vector3(0.5f, 0.5f, local.z);
			return new Vector3(0.5f + local.x / hw * 0.5f, 0.5f + local.y / hh * 0.5f, local.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			HalfExtents(v.z, out float hw, out float hh);
			var local = new Vector3((v.x - 0.5f) * 2f * hw, (v.y - 0.5f) * 2f * hh, v.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 ViewportToScreenPoint(Vector3 v) { var r = pixelRect; return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z); }
		public Vector3 ScreenToViewportPoint(Vector3 s) { var r = pixelRect; return new Vector3(r.width != 0 ? (s.x - r.x) / r.width : 0f, r.height != 0 ? (s.y - r.y) / r.height : 0f, s.z); }
		public Vector3 WorldToScreenPoint(Vector3 p) => ViewportToScreenPoint(WorldToViewportPoint(p));
		public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(ScreenToViewportPoint(s));
		public Ray ViewportPointToRay(Vector3 v)
		{
			if (orthographic) return new Ray(ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane)), transform.rotation * Vector3.forward);
			var near = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
			return new Ray(near, near - transform.position);
		}
		public Ray ScreenPointToRay(Vector3 s) => ViewportPointToRay(ScreenToViewportPoint(s));
	}

	public sealed class Canvas : Behaviour
	{
		[SerializeField] RenderMode m_RenderMode;
		public RenderMode renderMode { get => m_RenderMode; set => m_RenderMode = value; }
		[SerializeField] Camera m_WorldCamera;
		public Camera worldCamera { get => m_WorldCamera; set => m_WorldCamera = value; }
		[SerializeField] bool m_OverrideSorting;
		public bool overrideSorting { get => m_OverrideSorting; set => m_OverrideSorting = value; }
	}

	public sealed class CanvasGroup : Behaviour
	{
		float m_Alpha = 1f;
		public float alpha { get => m_Alpha; set => m_Alpha = Mathf.Clamp01(value); }
		[SerializeField] bool m_Interactable = true;
		public bool interactable { get => m_Interactable; set => m_Interactable = value; }
		[SerializeField] bool m_IgnoreParentGroups;
		public bool ignoreParentGroups { get => m_IgnoreParentGroups; set => m_IgnoreParentGroups = value; }
	}

	public sealed class CanvasRenderer : Component
	{
		Color m_Color = Color.white;
		public void SetColor(Color color) => m_Color = color;
		public Color GetColor() => m_Color;
		public void SetAlpha(float alpha) => m_Color.a = alpha;
		/// <summary>
		/// Does nothing, because this stub holds no geometry to clear.
		/// </summary>
		public void Clear() { }
	}

	public class ParticleSystem : Component
	{
		public struct MinMaxCurve
		{
			float m_Min, m_Max;
			public MinMaxCurve(float constant) { m_Min = m_Max = constant; mode = ParticleSystemCurveMode.Constant; }
			public MinMaxCurve(float min, float max) { m_Min = min; m_Max = max; mode = ParticleSystemCurveMode.TwoConstants; }
			public ParticleSystemCurveMode mode { get; set; }
			public float constant { get => m_Max; set { m_Max = value; m_Min = value; } }
			public float constantMax { get => m_Max; set => m_Max = value; }
			public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
		}
		public struct MinMaxGradient
		{
			public MinMaxGradient(Color color) { this.color = color; }
			public Color color { get; set; }
			public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
		}
		public struct EmissionModule
		{
			readonly ParticleSystem m_PS;
			internal EmissionModule(ParticleSystem ps) { m_PS = ps; }
			public bool enabled { get => m_PS.m_EmissionEnabled; set => m_PS.m_EmissionEnabled = value; }
			public MinMaxCurve rate { get => m_PS.m_Rate; set => m_PS.m_Rate = value; }
		}
		public struct MainModule
		{
			readonly ParticleSystem m_PS;
			internal MainModule(ParticleSystem ps) { m_PS = ps; }
			public float duration { get => m_PS.m_Duration; set => m_PS.m_Duration = value; }
			public bool loop { get => m_PS.m_Loop; set => m_PS.m_Loop = value; }
		}

		[SerializeField] bool m_EmissionEnabled = true, m_Loop = true;
		[SerializeField] MinMaxCurve m_Rate = new MinMaxCurve(10f), m_StartLifetime = new MinMaxCurve(5f), m_StartSpeed = new MinMaxCurve(5f), m_StartSize = new MinMaxCurve(1f);
		[SerializeField] MinMaxGradient m_StartColor = Color.white;
		[SerializeField] float m_Duration = 5f, m_SimSpeed = 1f;
		bool m_Playing, m_Paused;
		float m_Start, m_PausedTime;
		public bool playOnAwake { get; set; } = true;
		public EmissionModule emission => new EmissionModule(this);
		public MainModule main => new MainModule(this);
		public float duration => m_Duration;
		public bool loop { get => m_Loop; set => m_Loop = value; }
		float Elapsed => ((m_Paused ? m_PausedTime : Time.time) - m_Start) * m_SimSpeed;
		public float time => m_Playing ? (m_Loop ? Elapsed % Math.Max(m_Duration, 0.0001f) : Math.Min(Elapsed, m_Duration)) : 0f;
		// Playing until a non-looping system's duration plus its particles' lifetime has passed.
		public bool isPlaying { get { if (m_Playing && !m_Paused && !m_Loop && Elapsed >= m_Duration + m_StartLifetime.constantMax) m_Playing = false; return m_Playing && !m_Paused; } }
		public bool isPaused => m_Playing && m_Paused;
		IEnumerable<ParticleSystem> Systems(bool withChildren) { if (!withChildren) return new[] { this }; return GetComponentsInChildren<ParticleSystem>(); }
		public void Play() => Play(true);
		/// <summary>
		/// Resuming from pause moves m_Start forward by the paused span, so Elapsed carries on from
		/// where it stopped. For example, started at 2 s, paused at 5 s and resumed at 9 s gives
		/// m_Start 6, and Elapsed is 3 again at that moment.
		/// </summary>
		public void Play(bool withChildren) { foreach (var p in Systems(withChildren)) { if (p.m_Paused) { p.m_Start += Time.time - p.m_PausedTime; p.m_Paused = false; } else if (!p.m_Playing) { p.m_Start = Time.time; } p.m_Playing = true; } }
		public void Stop() => Stop(true);
		public void Stop(bool withChildren) { foreach (var p in Systems(withChildren)) { p.m_Playing = false; p.m_Paused = false; } }
		/// <summary>
		/// The stop behaviour is ignored, so both choices stop at once, with no wind-down while
		/// live particles finish.
		/// </summary>
		public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior) => Stop(withChildren);
		/// <summary>
		/// Clear and Emit do nothing, because no particles exist in this stub. Unity removes or
		/// spawns particles here.
		/// </summary>
		public void Clear() { }
		public void Clear(bool withChildren) { }
		public void Emit(int count) { }
		/// <summary>
		/// Autoplay starts only this system. Children start from their own OnEnable.
		/// </summary>
		void OnEnable() { if (playOnAwake && !m_Playing) Play(false); }
	}

	public struct ClothSphereColliderPair
	{
		public ClothSphereColliderPair(SphereCollider a) { first = a; second = null; }
		public ClothSphereColliderPair(SphereCollider a, SphereCollider b) { first = a; second = b; }
		public SphereCollider first { get; set; }
		public SphereCollider second { get; set; }
	}

	public sealed class Cloth : Component
	{
		[SerializeField] bool m_Enabled = true;
		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
		[SerializeField] Vector3 m_ExternalAcceleration;
		public Vector3 externalAcceleration { get => m_ExternalAcceleration; set => m_ExternalAcceleration = value; }
		[SerializeField] ClothSphereColliderPair[] m_SphereColliders = new ClothSphereColliderPair[0];
		public ClothSphereColliderPair[] sphereColliders { get => m_SphereColliders; set => m_SphereColliders = value; }
	}

	public sealed class TextMesh : Component
	{
		string m_Text = "";
		public string text { get => m_Text; set => m_Text = value ?? ""; }
		[SerializeField] Color m_Color = Color.white;
		public Color color { get => m_Color; set => m_Color = value; }
		[SerializeField] int m_FontSize;
		public int fontSize { get => m_FontSize; set => m_FontSize = value; }
		[SerializeField] TextAlignment m_Alignment;
		public TextAlignment alignment { get => m_Alignment; set => m_Alignment = value; }
		[SerializeField] Font m_Font;
		public override string ToString() => m_Text;
	}

	public sealed class RenderSettings : Object
	{
		internal static void EngineReset() { fog = false; fogColor = new Color(0.5f, 0.5f, 0.5f, 1f); fogMode = FogMode.ExponentialSquared; fogDensity = 0.01f; fogStartDistance = 0f; fogEndDistance = 300f; skybox = null; ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f); }
		public static bool fog { get; set; }
		public static Color fogColor { get; set; } = new Color(0.5f, 0.5f, 0.5f, 1f);
		public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
		public static float fogDensity { get; set; } = 0.01f;
		public static float fogStartDistance { get; set; }
		public static float fogEndDistance { get; set; } = 300f;
		public static Material skybox { get; set; }
		public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
	}

	public class Graphics
	{
		// Nothing is drawn here: a blit only carries the source size over to a destination of unset size.
		public static void Blit(Texture source, RenderTexture dest) { if (source != null && dest != null && dest.width == 0) { dest.width = source.width; dest.height = source.height; } }
		/// <summary>
		/// The material and pass are ignored, so no shader runs. Only the size carry-over is kept.
		/// </summary>
		public static void Blit(Texture source, RenderTexture dest, Material mat) => Blit(source, dest);
		public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) => Blit(source, dest);
	}

	public class GUIStyleState
	{
		public Color textColor { get; set; } = Color.black;
		public Texture2D background { get; set; }
	}
	public class GUIStyle
	{
		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { if (other != null) { fontSize = other.fontSize; alignment = other.alignment; fontStyle = other.fontStyle; normal = new GUIStyleState { textColor = other.normal.textColor, background = other.normal.background }; wordWrap = other.wordWrap; font = other.font; } }
		public GUIStyleState normal { get; set; } = new GUIStyleState();
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
		public TextAnchor alignment { get; set; }
		public bool wordWrap { get; set; }
		public Font font { get; set; }
		public static GUIStyle none => new GUIStyle();
	}
	public sealed class GUISkin : Object
	{
		public GUIStyle box { get; set; } = new GUIStyle();
		public GUIStyle label { get; set; } = new GUIStyle();
		public GUIStyle button { get; set; } = new GUIStyle();
	}

	// Immediate-mode GUI: no screen, so no widget is ever pressed or edited; text widgets hand back their text.
	public class GUI
	{
		static GUISkin s_Skin;
		public static GUISkin skin { get { if (s_Skin == null) s_Skin = new GUISkin { name = "GameSkin" }; return s_Skin; } set => s_Skin = value; }
		public static Color color { get; set; } = Color.white;
		public static bool enabled { get; set; } = true;
		public static int depth { get; set; }
		public static bool Button(Rect position, string text) => false;
		public static bool Button(Rect position, string text, GUIStyle style) => false;
		public static string TextArea(Rect position, string text) => text;
		public static string TextArea(Rect position, string text, GUIStyle style) => text;
	}
}
