// Stand-in for NGUI (UITweener, the base of the Tween* components): plain headless version.
// A tween runs in Update by Time.deltaTime (Time.unscaledDeltaTime when ignoreTimeScale), after
// its delay; Once stops at the end (enabled = false), Loop starts over, PingPong goes back and forth.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn }
    public enum Style { Once, Loop, PingPong }

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float delay = 0f;
    public float duration = 1f;
    public bool ignoreTimeScale = true;

    bool started;           // false until the first Update after a (re)start; the delay counts from there
    float waited;           // time waited of the delay
    float factor;           // 0 = from, 1 = to
    float direction = 1f;   // +1 towards to, -1 towards from

    protected void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!started) { started = true; waited = 0f; }
        if (waited < delay)
        {
            waited += delta;
            if (waited < delay) return;
            delta = waited - delay;
            waited = delay;
        }

        factor += (duration > 0f ? delta / duration : 1f) * direction;
        if (style == Style.Loop)
        {
            if (factor > 1f || factor < 0f) factor -= Mathf.Floor(factor);
        }
        else if (style == Style.PingPong)
        {
            if (factor > 1f) { factor = 2f - factor; direction = -direction; }
            else if (factor < 0f) { factor = -factor; direction = -direction; }
            factor = Mathf.Clamp01(factor);
        }
        else if (factor >= 1f || factor <= 0f)
        {
            factor = Mathf.Clamp01(factor);
            Sample(factor, true);
            enabled = false;
            return;
        }
        Sample(factor, false);
    }

    /// <summary>Puts the tweened value at this point of the tween (0 = from, 1 = to), eased by method.</summary>
    public void Sample(float factor, bool isFinished)
    {
        float v = Mathf.Clamp01(factor);
        switch (method)
        {
            case Method.EaseIn: v = 1f - Mathf.Cos(v * Mathf.PI * 0.5f); break;
            case Method.EaseOut: v = Mathf.Sin(v * Mathf.PI * 0.5f); break;
            case Method.EaseInOut: v = 0.5f - 0.5f * Mathf.Cos(v * Mathf.PI); break;
            case Method.BounceIn: v = 1f - Bounce(1f - v); break;
        }
        OnUpdate(v, isFinished);
    }

    // Falls to 1 and bounces back up three times, each bounce lower.
    static float Bounce(float t)
    {
        if (t < 1f / 2.75f) return 7.5625f * t * t;
        if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
        if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
        t -= 2.625f / 2.75f;
        return 7.5625f * t * t + 0.984375f;
    }

    /// <summary>Plays towards to from where the tween stands now.</summary>
    public void PlayForward()
    {
        direction = 1f;
        if (!enabled) { started = false; enabled = true; }
    }

    /// <summary>Back to the start (from) without playing; the delay counts again.</summary>
    public void ResetToBeginning()
    {
        started = false;
        factor = direction < 0f ? 1f : 0f;
        Sample(factor, false);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    /// <summary>Finds or adds the T on go and restarts it: Linear, Once, no delay, from the start.</summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T tw = go.GetComponent<T>();
        if (tw == null) tw = go.AddComponent<T>();
        tw.started = false;
        tw.factor = 0f;
        tw.direction = 1f;
        tw.duration = duration;
        tw.delay = 0f;
        tw.method = Method.Linear;
        tw.style = Style.Once;
        tw.enabled = true;
        return tw;
    }
}
