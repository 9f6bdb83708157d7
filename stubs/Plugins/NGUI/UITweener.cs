// Stands in for NGUI's tweens (UITweener, TweenPosition, TweenRotation, TweenScale, TweenColor; global namespace):
// while enabled, a tween moves its value from `from` to `to` over `duration` seconds (after `delay`) on the frame
// loop, as NGUI's UITweener.Update does; a Once tween disables itself at the end and calls its onFinished (NGUI's list of
// EventDelegates set in the inspector; here the scene's persistent calls). Time is unscaled, as NGUI's default ignoreTimeScale.
using UnityEngine;
using UnityEngine.UI;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public bool ignoreTimeScale = true;
	public float delay = 0f;
	public float duration = 1f;
	public UnityEngine.Events.UnityEvent onFinished = new UnityEngine.Events.UnityEvent();

	bool mStarted;
	float mDelayLeft;
	float mFactor;
	float mDirection = 1f;

	// In the editor NGUI sets from and to to the object's current value when the tween is added; a tween whose
	// from and to were never set does the same here, so it leaves its object where it is.
	protected virtual void Awake()
	{
		if (!mStarted && ValuesUnset()) SetStartAndEndToCurrentValue();
	}

	protected virtual void Start() { Update(); }

	protected virtual void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!mStarted) { mStarted = true; mDelayLeft = delay; delta = 0f; }
		if (mDelayLeft > 0f) { mDelayLeft -= delta; return; }
		mFactor += (duration > 0f ? 1f / duration : 1000f) * mDirection * delta;
		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = 1f - (mFactor - Mathf.Floor(mFactor)); mDirection = -mDirection; }
			else if (mFactor < 0f) { mFactor = -mFactor; mFactor -= Mathf.Floor(mFactor); mDirection = -mDirection; }
		}
		if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			onFinished.Invoke();
		}
		else Sample(mFactor, false);
	}

	protected virtual void OnDisable() { mStarted = false; }

	public void Sample(float factor, bool isFinished) { OnUpdate(Mathf.Clamp01(factor), isFinished); }

	public void PlayForward() { Play(true); }

	public void PlayReverse() { Play(false); }

	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
		Update();
	}

	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mDirection < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	protected abstract bool ValuesUnset();

	protected abstract void SetStartAndEndToCurrentValue();
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }

	protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

	protected override bool ValuesUnset() { return from == Vector3.zero && to == Vector3.zero; }

	protected override void SetStartAndEndToCurrentValue() { from = to = value; }
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Quaternion value { get { return transform.localRotation; } set { transform.localRotation = value; } }

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = Quaternion.Euler(new Vector3(Mathf.Lerp(from.x, to.x, factor), Mathf.Lerp(from.y, to.y, factor), Mathf.Lerp(from.z, to.z, factor)));
	}

	protected override bool ValuesUnset() { return from == Vector3.zero && to == Vector3.zero; }

	protected override void SetStartAndEndToCurrentValue() { from = to = value.eulerAngles; }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

	protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

	protected override bool ValuesUnset() { return from == Vector3.one && to == Vector3.one; }

	protected override void SetStartAndEndToCurrentValue() { from = to = value; }
}

// Tints the object's UI Graphic (Image, Text, ...).
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	Color mColor = Color.white;

	public Color value
	{
		get { Graphic g = GetComponent<Graphic>(); return g != null ? g.color : mColor; }
		set { mColor = value; Graphic g = GetComponent<Graphic>(); if (g != null) g.color = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = Color.Lerp(from, to, factor); }

	protected override bool ValuesUnset() { return from == Color.white && to == Color.white; }

	protected override void SetStartAndEndToCurrentValue() { from = to = value; }
}
