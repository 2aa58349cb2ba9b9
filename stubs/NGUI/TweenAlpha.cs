// Stand-in for NGUI (TweenAlpha): plain headless version; tweens the alpha of the object's own
// SpriteRenderer color (an object without one keeps the alpha in the tween only).
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    float alpha = 1f;   // used when the object has no SpriteRenderer

    public float value
    {
        get
        {
            SpriteRenderer sr = GetComponent<SpriteRenderer>();
            return sr != null ? sr.color.a : alpha;
        }
        set
        {
            alpha = value;
            SpriteRenderer sr = GetComponent<SpriteRenderer>();
            if (sr == null) return;
            Color c = sr.color;
            c.a = value;
            sr.color = c;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = from + (to - from) * factor; }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha tw = Begin<TweenAlpha>(go, duration);
        tw.from = tw.value;
        tw.to = alpha;
        if (duration <= 0f) { tw.Sample(1f, true); tw.enabled = false; }
        return tw;
    }
}
