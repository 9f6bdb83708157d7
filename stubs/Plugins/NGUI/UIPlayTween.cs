// Stands in for NGUI's UIPlayTween and NGUITools (global namespace): Play(forward) plays every tween on the
// target object (this object when no target is set), if it is active; DestroyChildren destroys a transform's children.
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget;
	public bool resetOnPlay = false;

	public void Play(bool forward)
	{
		GameObject go = tweenTarget == null ? gameObject : tweenTarget;
		if (!go.activeInHierarchy) return;
		// Unlike NGUI's UIPlayTween, there is no tween group filter, and tweens on the target's
		// children never play.
		foreach (UITweener tw in go.GetComponents<UITweener>())
		{
			if (resetOnPlay) { tw.Play(forward); tw.ResetToBeginning(); }
			tw.Play(forward);
		}
	}
}

public static class NGUITools
{
	// Plain static (not an extension as in NGUI): the game's own ExtensionMethods.DestroyChildren(this Transform)
	// serves the extension form, and two would be ambiguous.
	public static void DestroyChildren(Transform t)
	{
		while (t.childCount != 0)
		{
			Transform child = t.GetChild(0);
			child.parent = null;
			Object.Destroy(child.gameObject);
		}
	}
}
