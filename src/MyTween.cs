/*
 * Static helpers that start NGUI tweens on a GameObject for position, rotation, scale and alpha.
 * Each short overload forwards to the full one with Linear easing and a single play. The full one
 * gets the tween through UITweener.Begin, starts it from the object's current value and returns it
 * for further setup. For example, AlphaPlay(go, 1, 0, 1f) fades an object to alpha 0 over 1 s
 * after a 1 s wait.
 */
using UnityEngine;

public class MyTween : MonoBehaviour {

	/// <summary>
	///  播放位置  
	/// </summary>
	/// <param name="go">Go.</param>
	/// <param name="duration">Duration.</param>
	/// <param name="pos">Position.</param>
	/// <param name="delay">Delay.</param>
	public static TweenPosition PositionPlay(GameObject go ,float duration , Vector3 pos , float delay)
	{
		// Same as the full overload with Linear easing and Style.Once, keeping the caller's delay.
		return PositionPlay (go, duration, pos, UITweener.Method.Linear, UITweener.Style.Once, delay);
	}

	public static TweenPosition PositionPlay(GameObject go ,float duration , Vector3 pos , UITweener.Method method , UITweener.Style style = UITweener.Style.Once , float delay = 0f)
	{
		TweenPosition tw = UITweener.Begin<TweenPosition> (go, duration);
		// Starting from the current value lets the tween continue from wherever the object is now,
		// instead of from a stored start.
		tw.from = tw.value;
		tw.to = pos;
		
		// A zero or negative duration jumps straight to the end value and disables the tween, so
		// nothing animates.
		if (duration <= 0f)
		{
			tw.Sample(1f, true);
			tw.enabled = false;
		}
		tw.method = method;
		tw.style = style;
		// The tween waits this many seconds before it starts moving.
		tw.delay = delay;
		// The tween follows Time.timeScale, so a timeScale of 0 also stops it.
		tw.ignoreTimeScale = false;
		return tw;
	}

	/// <summary>
	/// 播放旋转
	/// </summary>
	/// <param name="go">Go.</param>
	/// <param name="duration">Duration.</param>
	/// <param name="rot">Rotation.</param>
	/// <param name="delay">Delay.</param>
	public static TweenRotation RotationPlay(GameObject go ,float duration , Quaternion rot , float delay)
	{
		return RotationPlay (go, duration, rot, UITweener.Method.Linear, UITweener.Style.Once, delay);
	}
	
	public static TweenRotation RotationPlay(GameObject go ,float duration , Quaternion rot , UITweener.Method method , UITweener.Style style = UITweener.Style.Once , float delay = 0f)
	{
		TweenRotation tw = UITweener.Begin<TweenRotation> (go, duration);
		// Rotation tweens store from and to as Euler angle vectors rather than quaternions.
		tw.from = tw.value.eulerAngles;
		tw.to = rot.eulerAngles;
		
		if (duration <= 0f)
		{
			tw.Sample(1f, true);
			tw.enabled = false;
		}
		tw.method = method;
		tw.style = style;
		tw.delay = delay;
		tw.ignoreTimeScale = false;
		return tw;
	}
	/// <summary>
	/// 播放缩放
	/// </summary>
	/// <param name="go">Go.</param>
	/// <param name="duration">Duration.</param>
	/// <param name="scale">Scale.</param>
	/// <param name="delay">Delay.</param>
	public static TweenScale ScalePlay(GameObject go ,float duration , Vector3 scale , float delay)
	{
		return ScalePlay (go, duration, scale, UITweener.Method.Linear, UITweener.Style.Once, delay);
	}
	
	public static TweenScale ScalePlay(GameObject go ,float duration , Vector3 scale , UITweener.Method method , UITweener.Style style = UITweener.Style.Once , float delay = 0f)
	{
		TweenScale tw = UITweener.Begin<TweenScale> (go, duration);
		tw.from = tw.value;
		tw.to = scale;
		
		if (duration <= 0f)
		{
			tw.Sample(1f, true);
			tw.enabled = false;
		}
		tw.method = method;
		tw.style = style;
		tw.delay = delay;
		tw.ignoreTimeScale = false;
		return tw;
	}
	/// <summary>
	/// 播放透明度
	/// </summary>
	/// <param name="go">Go.</param>
	/// <param name="duration">Duration.</param>
	/// <param name="alpha">Alpha.</param>
	/// <param name="delay">Delay.</param>
	public static TweenAlpha AlphaPlay(GameObject go ,float duration , float alpha , float delay)
	{
		return AlphaPlay (go, duration, alpha, UITweener.Method.Linear, UITweener.Style.Once, delay);
	}
	
	public static TweenAlpha AlphaPlay(GameObject go ,float duration , float alpha , UITweener.Method method , UITweener.Style style = UITweener.Style.Once , float delay = 0f)
	{
		TweenAlpha tw = UITweener.Begin<TweenAlpha> (go, duration);
		tw.from = tw.value;
		tw.to = alpha;
		
		if (duration <= 0f)
		{
			tw.Sample(1f, true);
			tw.enabled = false;
		}
		tw.method = method;
		tw.style = style;
		tw.delay = delay;
		tw.ignoreTimeScale = false;
		return tw;
	}
}
