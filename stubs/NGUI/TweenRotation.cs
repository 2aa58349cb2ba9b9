// Stand-in for NGUI (TweenRotation): plain headless version; tweens transform.localRotation
// between two Euler angle triples lerped as numbers (0 to 360 is a whole turn).
using UnityEngine;

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Quaternion value { get { return transform.localRotation; } set { transform.localRotation = value; } }

    protected override void OnUpdate(float factor, bool isFinished) { value = Quaternion.Euler(from + (to - from) * factor); }

    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        TweenRotation tw = Begin<TweenRotation>(go, duration);
        tw.from = tw.value.eulerAngles;
        tw.to = rot.eulerAngles;
        if (duration <= 0f) { tw.Sample(1f, true); tw.enabled = false; }
        return tw;
    }
}
