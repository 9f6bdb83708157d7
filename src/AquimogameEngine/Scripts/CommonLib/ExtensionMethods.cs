using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using com.quavovel.bball.listener;
using com.quavovel.util;

// In the global namespace: scripts that import only UnityEngine call these on their components.
public static class ExtensionMethods
{
	public static void SetActive(this Component c, bool active)
	{
		c.gameObject.SetActive(active);
	}

	// Parent t under parent and put it at the parent's origin, unrotated, unscaled.
	public static void SetParentReset(this Transform t, Transform parent)
	{
		t.SetParent(parent, false);
		t.Reset();
	}

	public static void Reset(this Transform t)
	{
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
	}

	public static void DestroyChilds(this Transform t)
	{
		for (int i = t.childCount - 1; i >= 0; i--)
		{
			UnityEngine.Object.Destroy(t.GetChild(i).gameObject);
		}
	}

	public static void DestroyChildren(this Transform t)
	{
		t.DestroyChilds();
	}

	public static void DisableChilds(this Transform t)
	{
		for (int i = 0; i < t.childCount; i++)
		{
			t.GetChild(i).gameObject.SetActive(false);
		}
	}

	public static void EnableChilds(this Transform t)
	{
		for (int i = 0; i < t.childCount; i++)
		{
			t.GetChild(i).gameObject.SetActive(true);
		}
	}

	// RemoveAllListeners, then tell the button-click listeners that b lost its listeners.
	public static void RemoveAllListeners_Callback(this UnityEvent e, Button b)
	{
		e.RemoveAllListeners();
		new List<IButtonClick>(Singleton<AllListeners>.Instance.anyButtonClickListener).ForEach(x => x.AllListenerRemoved(b));
	}

	public static T GetOrAddComponent<T>(this Component c) where T : Component
	{
		return c.gameObject.GetOrAddComponent<T>();
	}

	public static T GetOrAddComponent<T>(this GameObject g) where T : Component
	{
		T component = g.GetComponent<T>();
		if (component == null)
		{
			component = g.AddComponent<T>();
		}
		return component;
	}
}
