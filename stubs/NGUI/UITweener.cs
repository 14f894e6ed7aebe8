// Stand-in for NGUI 2.x's tweens: UITweener and its kinds TweenPosition, TweenScale, TweenRotation,
// TweenAlpha. A tween runs in Update over its duration (game time, Time.deltaTime), then calls onFinished
// and sends callWhenFinished to eventReceiver, and disables itself.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
	public delegate void OnFinished(UITweener tween);

	public Method method = Method.Linear;
	public float duration = 1f;
	public OnFinished onFinished;
	public GameObject eventReceiver;
	public string callWhenFinished;

	float mFactor = 0f;
	bool mForward = true;

	void Update()
	{
		float step = duration > 0f ? Time.deltaTime / duration : 1000f;
		mFactor += mForward ? step : -step;
		if (mFactor > 1f || mFactor < 0f)
		{
			mFactor = Mathf.Clamp(mFactor, 0f, 1f);
			Sample(mFactor, true);
			if (onFinished != null) onFinished(this);
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
			// Stays on when a callback turned it round.
			if ((mFactor == 1f && mForward) || (mFactor == 0f && !mForward)) enabled = false;
		}
		else Sample(mFactor, false);
	}

	/// <summary>Applies the tween at a point of its run (0..1), through its easing method.</summary>
	public void Sample(float factor, bool isFinished)
	{
		float val = Mathf.Clamp(factor, 0f, 1f);
		if (method == Method.EaseIn) val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
		else if (method == Method.EaseOut) val = Mathf.Sin(0.5f * Mathf.PI * val);
		else if (method == Method.EaseInOut) val = val - Mathf.Sin(val * 2f * Mathf.PI) / (2f * Mathf.PI);
		OnUpdate(val, isFinished);
	}

	/// <summary>Runs forward (towards "to") or in reverse, from where it is.</summary>
	public void Play(bool forward)
	{
		mForward = forward;
		enabled = true;
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	protected static Vector3 Lerp(Vector3 from, Vector3 to, float f) { return from + (to - from) * f; }

	/// <summary>The object's tween of this kind (added when missing), reset to run forward from the start.</summary>
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mForward = true;
		comp.eventReceiver = null;
		comp.callWhenFinished = null;
		comp.onFinished = null;
		comp.enabled = true;
		return comp;
	}

	/// <summary>A zero duration lands at once (no callbacks), as in NGUI.</summary>
	protected void FinishIfInstant()
	{
		if (duration > 0f) return;
		Sample(1f, true);
		enabled = false;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished) { transform.localPosition = Lerp(from, to, factor); }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.from = go.transform.localPosition;
		comp.to = pos;
		comp.FinishIfInstant();
		return comp;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor, bool isFinished) { transform.localScale = Lerp(from, to, factor); }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = Begin<TweenScale>(go, duration);
		comp.from = go.transform.localScale;
		comp.to = scale;
		comp.FinishIfInstant();
		return comp;
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localRotation = Quaternion.Slerp(Quaternion.Euler(from), Quaternion.Euler(to), factor);
	}
}

/// <summary>Fades the widget on its object (or the first one below it).</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	UIWidget Widget
	{
		get { UIWidget w = GetComponent<UIWidget>(); return w != null ? w : GetComponentInChildren<UIWidget>(); }
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		UIWidget w = Widget;
		if (w != null) w.alpha = from + (to - from) * factor;
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		UIWidget w = comp.Widget;
		comp.from = w != null ? w.alpha : 1f;
		comp.to = alpha;
		comp.FinishIfInstant();
		return comp;
	}
}
