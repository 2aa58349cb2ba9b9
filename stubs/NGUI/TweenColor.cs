// Stand-in for NGUI (TweenColor): plain headless version; tweens the object's SpriteRenderer color.
using UnityEngine;

/// <summary>
/// Only a SpriteRenderer's color is tweened, where NGUI's version also drives its widgets.
/// </summary>
public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    public Color value
    {
        get { SpriteRenderer sr = GetComponent<SpriteRenderer>(); return sr != null ? sr.color : Color.white; }
        set { SpriteRenderer sr = GetComponent<SpriteRenderer>(); if (sr != null) sr.color = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = Color.Lerp(from, to, factor); }

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor tw = Begin<TweenColor>(go, duration);
        tw.from = tw.value;
        tw.to = color;
        if (duration <= 0f) { tw.Sample(1f, true); tw.enabled = false; }
        return tw;
    }
}
