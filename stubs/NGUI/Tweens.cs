// Stand-in for NGUI's tweens: each plays from `from` to `to` over `duration` after `delay`, in unscaled time, then disables itself.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	/// <summary>
	/// Duration defaults to 0.3 s here, whereas NGUI's UITweener defaults to 1 s.
	/// </summary>
	public float delay, duration = 0.3f;
	public float tweenFactor;
	int direction = 1;
	float startTime = -1;

	public void PlayForward() { Play(1); }
	public void PlayReverse() { Play(-1); }

	void Play(int dir)
	{
		direction = dir;
		enabled = true;
		Update();
	}

	public void ResetToBeginning()
	{
		startTime = -1;
		tweenFactor = direction > 0 ? 0 : 1;
		Sample(tweenFactor);
	}

	void Update()
	{
		if (startTime < 0) startTime = Time.realtimeSinceStartup + delay;
		if (Time.realtimeSinceStartup < startTime) return;
		tweenFactor = Mathf.Clamp01(tweenFactor + (duration > 0 ? Time.unscaledDeltaTime / duration : 1) * direction);
		Sample(tweenFactor);
		if (tweenFactor == (direction > 0 ? 1 : 0)) enabled = false;
	}

	protected abstract void Sample(float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
	public Vector3 from, to = Vector3.one;
	protected override void Sample(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

public class TweenAlpha : UITweener
{
	public float from, to = 1, value = 1;
	/// <summary>
	/// Only value changes here, whereas NGUI's TweenAlpha also applies the alpha to the widget or
	/// panel on its object.
	/// </summary>
	protected override void Sample(float f) { value = Mathf.Lerp(from, to, f); }
}

public class TweenColor : UITweener
{
	public Color from, to = Color.white;
	protected override void Sample(float f)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.color = Color.Lerp(from, to, f);
	}
}
