// Stand-in for NGUI: the tweens (UITweener, TweenPosition, TweenScale, TweenColor), run by the engine's frame loop.
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Moves a value from `from` to `to` over `duration` seconds after `delay`, once or back and forth.
/// Played forward it ends at `to`, backward at `from`; at the end it switches itself off and calls
/// onFinished and eventReceiver.callWhenFinished.
/// </summary>
public class UITweener : IgnoreTimeScale
{
	public enum Method { Linear, EaseInOut }
	public enum Style { Once, PingPong }
	public delegate void OnFinished(UITweener tween);

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float duration = 1f;
	public float delay;
	public OnFinished onFinished;
	public GameObject eventReceiver;
	public string callWhenFinished;

	float mFactor;
	float mDir = 1f;
	float mDelayLeft;
	bool mStarting = true;

	// Sets the target property to the value at factor f (0 = from, 1 = to).
	protected virtual void Sample(float f) { }

	internal static float Lerp(float a, float b, float f) { return a + (b - a) * f; }

	public void Play(bool forward)
	{
		mDir = forward ? 1f : -1f;
		mStarting = true;
		enabled = true;
	}

	/// <summary>Back to the start of the current direction.</summary>
	public void Reset()
	{
		mFactor = mDir > 0f ? 0f : 1f;
		mStarting = true;
		Sample(mFactor);
	}

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tw = go.GetComponent<T>();
		if (tw == null) tw = go.AddComponent<T>();
		tw.duration = duration;
		tw.mFactor = 0f;
		tw.mDir = 1f;
		tw.mStarting = true;
		tw.enabled = true;
		return tw;
	}

	void Update()
	{
		if (!enabled) return;
		float dt = UpdateRealTimeDelta();
		if (mStarting)
		{
			mStarting = false;
			mDelayLeft = delay;
		}
		if (mDelayLeft > 0f)
		{
			mDelayLeft -= dt;
			if (mDelayLeft > 0f) return;
			dt = -mDelayLeft;
		}
		mFactor += (duration > 0f ? dt / duration : 1f) * mDir;
		bool done = false;
		if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = 2f - mFactor; mDir = -mDir; }
			else if (mFactor < 0f) { mFactor = -mFactor; mDir = -mDir; }
		}
		else if (mFactor >= 1f || mFactor <= 0f)
		{
			mFactor = mFactor >= 1f ? 1f : 0f;
			done = true;
		}
		float f = mFactor;
		if (method == Method.EaseInOut) f = f - (float)(Math.Sin(2 * Math.PI * f) / (2 * Math.PI));
		Sample(f);
		if (!done) return;
		// Off first, so that a callback may start the tween again.
		enabled = false;
		if (onFinished != null) onFinished(this);
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished, this);
	}

	internal static string V(Vector3 v) { return string.Format(CultureInfo.InvariantCulture, "({0:0.##},{1:0.##},{2:0.##})", v.x, v.y, v.z); }

	internal string State() { return string.Format(CultureInfo.InvariantCulture, " {0:0.##}{1}", mFactor, enabled ? " playing" : ""); }

	public override string ToString() { return GetType().Name + State(); }
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float f)
	{
		transform.localPosition = new Vector3(Lerp(from.x, to.x, f), Lerp(from.y, to.y, f), Lerp(from.z, to.z, f));
	}

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tw = Begin<TweenPosition>(go, duration);
		tw.from = go.transform.localPosition;
		tw.to = pos;
		return tw;
	}

	public override string ToString() { return "TweenPosition " + V(from) + "->" + V(to) + State(); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Sample(float f)
	{
		transform.localScale = new Vector3(Lerp(from.x, to.x, f), Lerp(from.y, to.y, f), Lerp(from.z, to.z, f));
	}

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tw = Begin<TweenScale>(go, duration);
		tw.from = go.transform.localScale;
		tw.to = scale;
		return tw;
	}

	public override string ToString() { return "TweenScale " + V(from) + "->" + V(to) + State(); }
}

/// <summary>Tweens the colour of the widget on its object.</summary>
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	UIWidget Widget { get { return GetComponent<UIWidget>(); } }

	protected override void Sample(float f)
	{
		UIWidget w = Widget;
		if (w != null) w.color = new Color(Lerp(from.r, to.r, f), Lerp(from.g, to.g, f), Lerp(from.b, to.b, f), Lerp(from.a, to.a, f));
	}

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor tw = Begin<TweenColor>(go, duration);
		UIWidget w = tw.Widget;
		tw.from = w != null ? w.color : Color.white;
		tw.to = color;
		return tw;
	}

	public override string ToString()
	{
		return string.Format(CultureInfo.InvariantCulture, "TweenColor a {0:0.##}->{1:0.##}", from.a, to.a) + State();
	}
}
