// Stand-in for NGUI (a small working replacement, called members only): tweens interpolate in Update from
// `from` to `to` over `duration` after `delay`, and run onFinished when a one-way tween ends.
using System.Collections.Generic;
using UnityEngine;

/// <summary>NGUI's clock that ignores the time scale.</summary>
public static class RealTime
{
	public static float time { get { return Time.realtimeSinceStartup; } }
	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}

namespace AnimationOrTween
{
	public enum Direction { Reverse = -1, Toggle = 0, Forward = 1 }
}

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }

	public static UITweener current;
	public Style style = Style.Once;
	public Method method = Method.Linear;
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	[SerializeField] float mFactor;
	[SerializeField] float mAmountPerDelta = 1000f;
	bool mStarted;
	float mStartTime;

	public float tweenFactor { get { return mFactor; } set { mFactor = Mathf.Clamp01(value); } }
	public float amountPerDelta
	{
		get
		{
			if (mAmountPerDelta == 0f) return 0f;
			float d = duration > 0f ? 1f / duration : 1000f;
			return mAmountPerDelta > 0f ? d : -d;
		}
	}
	public AnimationOrTween.Direction direction { get { return mAmountPerDelta < 0f ? AnimationOrTween.Direction.Reverse : AnimationOrTween.Direction.Forward; } }

	void Start() { Update(); }
	void Update()
	{
		// Always reads unscaled time in this stub, whereas NGUI's UITweener has an ignoreTimeScale
		// switch and uses scaled time when it is off.
		float now = Time.unscaledTime;
		if (!mStarted) { mStarted = true; mStartTime = now + delay; }
		if (now < mStartTime) return;
		mFactor += amountPerDelta * Time.unscaledDeltaTime;
		if (style == Style.Loop) { if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor); }
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = 1f - (mFactor - Mathf.Floor(mFactor)); mAmountPerDelta = -mAmountPerDelta; }
			else if (mFactor < 0f) { mFactor = -mFactor; mFactor -= Mathf.Floor(mFactor); mAmountPerDelta = -mAmountPerDelta; }
		}
		if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			UITweener previous = current;
			current = this;
			try { EventDelegate.Execute(onFinished); }
			finally { current = previous; }
		}
		else Sample(mFactor, false);
	}

	public void Sample(float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);
		// BounceIn and BounceOut match no branch and stay linear in this stub, whereas NGUI
		// applies a bounce curve to them.
		if (method == Method.EaseIn) val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
		else if (method == Method.EaseOut) val = Mathf.Sin(0.5f * Mathf.PI * val);
		else if (method == Method.EaseInOut) val = val - Mathf.Sin(val * 2f * Mathf.PI) / (2f * Mathf.PI);
		OnUpdate(val, isFinished);
	}
	protected abstract void OnUpdate(float factor, bool isFinished);
	/// <summary>
	/// Both are empty and no tween in this stub overrides them, so calling them changes nothing,
	/// unlike NGUI, where tweens such as TweenPosition copy their current value into from or to.
	/// </summary>
	public virtual void SetStartToCurrentValue() { }
	public virtual void SetEndToCurrentValue() { }

	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }
	public void Play(bool forward)
	{
		mAmountPerDelta = Mathf.Abs(mAmountPerDelta);
		if (!forward) mAmountPerDelta = -mAmountPerDelta;
		enabled = true;
		Update();
	}
	public void Toggle()
	{
		if (mFactor > 0f) mAmountPerDelta = -amountPerDelta;
		else mAmountPerDelta = Mathf.Abs(amountPerDelta);
		enabled = true;
	}
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mAmountPerDelta < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.Existing<T>() ?? go.AddComponent<T>();
		comp.mStarted = false;
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mAmountPerDelta = Mathf.Abs(comp.mAmountPerDelta);
		comp.style = Style.Once;
		comp.enabled = true;
		return comp;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }
	protected override void OnUpdate(float f, bool finished) { value = from * (1f - f) + to * f; }
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition t = Begin<TweenPosition>(go, duration);
		t.from = t.value; t.to = pos;
		if (duration <= 0f) { t.Sample(1f, true); t.enabled = false; }
		return t;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }
	protected override void OnUpdate(float f, bool finished) { value = from * (1f - f) + to * f; }
	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale t = Begin<TweenScale>(go, duration);
		t.from = t.value; t.to = scale;
		if (duration <= 0f) { t.Sample(1f, true); t.enabled = false; }
		return t;
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;
	public Quaternion value { get { return transform.localRotation; } set { transform.localRotation = value; } }
	protected override void OnUpdate(float f, bool finished) { value = Quaternion.Euler(from * (1f - f) + to * f); }
}

/// <summary>Tweens a UIRect's alpha (a widget or a panel).</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	public float value
	{
		get { UIRect r = this.Existing<UIRect>(); return r != null ? r.alpha : 1f; }
		set { UIRect r = this.Existing<UIRect>(); if (r != null) r.alpha = value; }
	}
	protected override void OnUpdate(float f, bool finished) { value = Mathf.Lerp(from, to, f); }
	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha t = Begin<TweenAlpha>(go, duration);
		t.from = t.value; t.to = alpha;
		if (duration <= 0f) { t.Sample(1f, true); t.enabled = false; }
		return t;
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;
	public Color value
	{
		get { UIWidget w = this.Existing<UIWidget>(); return w != null ? w.color : Color.white; }
		set { UIWidget w = this.Existing<UIWidget>(); if (w != null) w.color = value; }
	}
	protected override void OnUpdate(float f, bool finished) { value = Color.Lerp(from, to, f); }
}

/// <summary>Moves, turns and scales this transform from one transform's to another's.</summary>
public class TweenTransform : UITweener
{
	[SerializeField] public Transform from, to;	// a prefab's tween has both ends
	protected override void OnUpdate(float f, bool finished)
	{
		if (to == null) return;
		Vector3 p0 = from != null ? from.position : transform.position;
		Quaternion r0 = from != null ? from.rotation : transform.rotation;
		Vector3 s0 = from != null ? from.localScale : transform.localScale;
		transform.position = p0 * (1f - f) + to.position * f;
		transform.rotation = Quaternion.Slerp(r0, to.rotation, f);
		transform.localScale = s0 * (1f - f) + to.localScale * f;
	}
}

/// <summary>Plays the tweens on its own object forward or back.</summary>
public class UIPlayTween : MonoBehaviour
{
	public void Play(bool forward)
	{
		// Only the tweens on this same object are played, whereas NGUI's UIPlayTween acts on its
		// tweenTarget, can include children and filters by tween group.
		foreach (UITweener tw in GetComponents<UITweener>())
		{
			if (!tw.gameObject.activeSelf) tw.gameObject.SetActive(true);
			tw.Play(forward);
		}
	}
}
