// Stands in for Unity's UnityEngine.Object and ScriptableObject: names, "fake null" (a destroyed object == null and is false
// in `if (obj)`), Instantiate (clone named "name(Clone)", serialized fields copied as Unity's serializer does, references to
// objects inside the cloned hierarchy remapped to the clone's), Destroy (delayed to the end of the frame or by t seconds),
// DestroyImmediate, DontDestroyOnLoad, FindObjectOfType(s). Unity's serialization field rules live here (SerializedFields).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextId;
		internal readonly int m_InstanceID = System.Threading.Interlocked.Increment(ref s_NextId);
		internal bool m_Destroyed;
		string m_Name = "";

		public string name { get => GetName(); set => SetName(value); }
		internal virtual string GetName() => m_Name;
		internal virtual void SetName(string value) => m_Name = value ?? "";

		public override int GetHashCode() => m_InstanceID;
		public override bool Equals(object other)
		{
			if (other is Object o) return this == o;
			return other == null && m_Destroyed;
		}
		public override string ToString() => m_Destroyed ? "null" : name + " (" + GetType().FullName + ")";

		internal static bool IsAlive(Object o) => !ReferenceEquals(o, null) && !o.m_Destroyed;
		public static bool operator ==(Object x, Object y)
		{
			bool xn = ReferenceEquals(x, null), yn = ReferenceEquals(y, null);
			if (xn && yn) return true;
			if (yn) return x.m_Destroyed;
			if (xn) return y.m_Destroyed;
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) => !(x == y);
		public static implicit operator bool(Object exists) => IsAlive(exists);

		// ---- Instantiate ----
		public static Object Instantiate(Object original) => Cloner.Clone(original, null, false, null, null);
		public static Object Instantiate(Object original, Transform parent) => Cloner.Clone(original, parent, false, null, null);
		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) => Cloner.Clone(original, parent, instantiateInWorldSpace, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, null, true, position, rotation);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => Cloner.Clone(original, parent, true, position, rotation);
		public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, false, null, null);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, false, null, null);
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Cloner.Clone(original, parent, worldPositionStays, null, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Clone(original, null, true, position, rotation);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, true, position, rotation);

		// ---- Destroy ----
		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t)
		{
			if (!IsAlive(obj)) return;
			Engine.ScheduleDestroy(obj, t);
		}
		public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
		/// <summary>
		/// The allowDestroyingAssets flag is ignored here, and the object goes to Engine.DestroyNow
		/// just as in the one-argument overload; Unity refuses to destroy an asset, with an error,
		/// unless the flag is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) => Engine.DestroyNow(obj);

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (!IsAlive(go)) return;
			if (go.transform.parent != null) { Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects."); return; }
			SceneManagement.SceneManager.MoveToDontDestroyOnLoad(go);
		}

		// ---- Find ----
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object FindObjectOfType(Type type)
		{
			foreach (var o in Engine.FindObjects(type, true)) return o;
			return null;
		}
	}

	public class ScriptableObject : Object
	{
		internal bool m_Awoken, m_Enabled;
		public ScriptableObject() { }
		public static ScriptableObject CreateInstance(string className)
		{
			Type t = Engine.FindTypeByName(className, typeof(ScriptableObject));
			if (t == null) { Debug.LogError("Instance of " + className + " couldn't be created because there is no script with that name."); return null; }
			return CreateInstance(t);
		}
		public static ScriptableObject CreateInstance(Type type)
		{
			var so = (ScriptableObject)Engine.NewInstance(type);
			so.Wake();
			return so;
		}
		public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
		internal void Wake()
		{
			if (m_Awoken) return;
			m_Awoken = true;
			Messages.Send(this, "Awake");
			m_Enabled = true;
			Messages.Send(this, "OnEnable");
		}
	}

	// Unity's serialization rules (used by Instantiate, JsonUtility and the host's scene filling).
	internal static class SerializedFields
	{
		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
		static readonly Type[] s_StopTypes = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(ScriptableObject), typeof(object), typeof(ValueType) };

		public static FieldInfo[] Of(Type type)
		{
			lock (s_Fields)
			{
				if (s_Fields.TryGetValue(type, out var fs)) return fs;
				var list = new List<FieldInfo>();
				var seen = new HashSet<string>();
				bool engineStruct = IsEngineStruct(type);
				for (Type t = type; t != null && Array.IndexOf(s_StopTypes, t) < 0; t = t.BaseType)
				{
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.IsInitOnly && !engineStruct || f.IsLiteral || f.IsNotSerialized) continue;
						if (!engineStruct && !f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
						// Compiler-generated backing fields are dropped here even when the
						// property carries [field: SerializeField]; Unity serializes such a field.
						if (f.Name.Contains('<') && !engineStruct) continue; // compiler backing fields
						if (!IsSerializableType(f.FieldType)) continue;
						if (!seen.Add(f.Name)) continue;
						list.Add(f);
					}
				}
				fs = list.ToArray();
				s_Fields[type] = fs;
				return fs;
			}
		}

		public static bool IsEngineStruct(Type t) => t.IsValueType && !t.IsPrimitive && !t.IsEnum && t.Namespace != null && t.Namespace.StartsWith("UnityEngine", StringComparison.Ordinal) && t.Assembly == typeof(Object).Assembly;

		public static bool IsLeaf(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string);

		public static bool IsSerializableType(Type t)
		{
			if (IsLeaf(t)) return t != typeof(IntPtr) && t != typeof(UIntPtr);
			if (t.IsArray) return t.GetArrayRank() == 1 && IsElementType(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsElementType(t.GetGenericArguments()[0]);
			return IsElementType(t);
		}

		static bool IsElementType(Type t)
		{
			if (IsLeaf(t)) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (IsEngineStruct(t)) return true;
			if (t.IsArray || t.IsInterface || t.IsAbstract || t.IsPointer || t.IsByRef) return false;
			if (typeof(Delegate).IsAssignableFrom(t)) return false;
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return false;
			if (t.Namespace != null && t.Namespace.StartsWith("System", StringComparison.Ordinal)) return false;
			return (t.Attributes & TypeAttributes.Serializable) != 0;
		}

		public static bool IsSerializableClass(Type t) => !t.IsValueType && !IsLeaf(t) && !t.IsArray && !typeof(Object).IsAssignableFrom(t) && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) && IsElementType(t);
	}

	internal static class Cloner
	{
		public static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
		{
			if (!Object.IsAlive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject rootSrc = original as GameObject ?? (original as Component)?.gameObject;
			if (rootSrc == null)
			{
				Type ot = original.GetType();
				var copyCtor = ot.GetConstructor(new[] { ot });
				Object copy;
				if (copyCtor != null) copy = (Object)copyCtor.Invoke(new object[] { original });
				else
				{
					copy = (Object)Engine.NewInstance(ot);
					CopyFields(original, copy, new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance), 0);
				}
				copy.name = original.name + "(Clone)";
				if (copy is ScriptableObject so) so.Wake();
				return copy;
			}
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root;
			using (Engine.Defer())
			{
				root = CloneTree(rootSrc, map, pairs);
				root.name = rootSrc.name + "(Clone)";
				foreach (var p in pairs) CopyFields(p.Key, p.Value, map, 0);
				Transform rt = root.transform, st = rootSrc.transform;
				if (parent != null)
				{
					if (worldStays) { rt.SetParent(parent, false); rt.position = st.position; rt.rotation = st.rotation; }
					else rt.SetParent(parent, false);
				}
				else if (rootSrc.transform.parent != null) { rt.localPosition = st.position; rt.localRotation = st.rotation; }
				if (position.HasValue) rt.position = position.Value;
				if (rotation.HasValue) rt.rotation = rotation.Value;
			}
			Engine.AfterCreate(root);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			var go = new GameObject(src.name);
			go.m_ActiveSelf = src.m_ActiveSelf;
			go.m_Tag = src.m_Tag;
			go.m_Layer = src.m_Layer;
			map[src] = go;
			var st = (RectTransform)src.transform; var dt = (RectTransform)go.transform;
			dt.CopyFrom(st);
			map[st] = dt;
			foreach (var c in src.m_Components.ToArray())
			{
				if (c is Transform || !Object.IsAlive(c)) continue;
				var nc = go.AddComponentRaw(c.GetType());
				if (nc is Behaviour nb) nb.m_Enabled = ((Behaviour)c).m_Enabled;
				map[c] = nc;
				pairs.Add(new KeyValuePair<Component, Component>(c, nc));
			}
			foreach (var child in st.m_Children.ToArray())
			{
				var cc = CloneTree(child.gameObject, map, pairs);
				cc.transform.SetParent(dt, false);
			}
			return go;
		}

		internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
		{
			foreach (var f in SerializedFields.Of(src.GetType()))
				f.SetValue(dst, Copy(f.GetValue(src), f.FieldType, map, depth + 1));
		}

		static object Copy(object v, Type declared, Dictionary<Object, Object> map, int depth)
		{
			// A null value stays null in the clone; Unity's serializer does not keep null for a
			// field of a plain serializable class and gives the clone a new default instance
			// instead.
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			Type t = v.GetType();
			if (SerializedFields.IsLeaf(t) || depth > 10) return v;
			if (v is Array a)
			{
				var et = t.GetElementType();
				var na = Array.CreateInstance(et, a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i), et, map, depth + 1), i);
				return na;
			}
			if (v is IList l && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var et = t.GetGenericArguments()[0];
				var nl = (IList)Activator.CreateInstance(t);
				foreach (var e in l) nl.Add(Copy(e, et, map, depth + 1));
				return nl;
			}
			if (SerializedFields.IsEngineStruct(t)) return v;
			object copy = t.IsValueType ? v : Engine.NewInstance(t);
			CopyFields(v, copy, map, depth);
			return copy;
		}
	}
}
