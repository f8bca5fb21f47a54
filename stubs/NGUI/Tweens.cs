// Stand-in of NGUI's tweens: each interpolates its value over duration in Update, then runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop }

	public Style style = Style.Once;
	public float duration = 1;
	public float delay;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float elapsed;

	/// <summary>
	/// Only a tween component already on the object is used, so an object without one gives a
	/// NullReferenceException here, whereas NGUI's UITweener.Begin adds the component when it is
	/// missing.
	/// </summary>
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = go.GetComponent<T>();
		tween.duration = duration;
		tween.PlayForward();
		return tween;
	}

	public void PlayForward()
	{
		elapsed = 0;
		enabled = true;
	}

	public void AddOnFinished(EventDelegate.Callback callback) { EventDelegate.Add(onFinished, callback); }
	public void RemoveOnFinished(EventDelegate d) { onFinished.Remove(d); }

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay)
			return;
		float f = duration > 0 ? Mathf.Clamp01((elapsed - delay) / duration) : 1;
		Sample(f);
		if (f < 1)
			return;
		if (style == Style.Once) {
			enabled = false;
			EventDelegate.Execute(onFinished);
		} else
			elapsed = delay;
	}

	protected abstract void Sample(float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tween = Begin<TweenPosition>(go, duration);
		tween.from = go.transform.localPosition;
		tween.to = pos;
		return tween;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void Sample(float f) { transform.localScale = Vector3.Lerp(from, to, f); }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tween = Begin<TweenScale>(go, duration);
		tween.from = go.transform.localScale;
		tween.to = scale;
		return tween;
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float f) { transform.localEulerAngles = Vector3.Lerp(from, to, f); }
}

public class TweenAlpha : UITweener
{
	public float from = 1, to = 1;

	protected override void Sample(float f)
	{
		foreach (UIWidget w in gameObject.GetComponents<UIWidget>())
			w.alpha = Mathf.Lerp(from, to, f);
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = Begin<TweenAlpha>(go, duration);
		UIWidget w = go.GetComponents<UIWidget>().Length > 0 ? go.GetComponents<UIWidget>()[0] : null;
		tween.from = w != null ? w.alpha : 1;
		tween.to = alpha;
		return tween;
	}
}
