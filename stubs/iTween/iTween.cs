// Stand-in for iTween (MoveBy, MoveTo along a path, Hash, EaseType, DrawPath): plain headless version.
// A move adds an iTween component to the object that moves it in Update by Time.deltaTime and
// removes itself at the end. Keys read (any letter case): MoveBy "x", "y", "z" (amount, in the
// object's own axes), "time" (default 1 s), "easeType"; MoveTo "path" (Transform[], world points,
// run in straight lines from where the object is), "speed" (units a second) or "time", "easeType",
// "loopType" ("once" is the only one used). MoveBy moves add up; a MoveTo stops the object's
// earlier moves.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutQuad, easeInCubic }

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveBy(GameObject target, Hashtable args)
    {
        Dictionary<string, object> a = Clean(args);
        iTween tween = target.AddComponent<iTween>();
        tween.amount = new Vector3(Number(a, "x", 0f), Number(a, "y", 0f), Number(a, "z", 0f));
        tween.time = Number(a, "time", 1f);
        tween.ease = Ease(a);
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Dictionary<string, object> a = Clean(args);
        foreach (iTween old in target.GetComponents<iTween>()) { old.stopped = true; Destroy(old); }

        List<Vector3> points = new List<Vector3> { target.transform.position };
        foreach (Transform t in (Transform[])a["path"])
            if (t.position != points[points.Count - 1]) points.Add(t.position);
        float length = 0f;
        for (int i = 1; i < points.Count; i++) length += (points[i] - points[i - 1]).magnitude;

        iTween tween = target.AddComponent<iTween>();
        tween.path = points.ToArray();
        tween.pathLength = length;
        tween.time = a.ContainsKey("speed") ? length / Number(a, "speed", 1f) : Number(a, "time", 1f);
        tween.ease = Ease(a);
    }

    /// <summary>Draws the path in the editor: nothing is drawn here.</summary>
    public static void DrawPath(Transform[] path, Color color) { }

    static Dictionary<string, object> Clean(Hashtable args)
    {
        Dictionary<string, object> a = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        foreach (DictionaryEntry e in args) a[(string)e.Key] = e.Value;
        return a;
    }

    static float Number(Dictionary<string, object> a, string key, float otherwise)
    {
        object v;
        return a.TryGetValue(key, out v) ? Convert.ToSingle(v) : otherwise;
    }

    static EaseType Ease(Dictionary<string, object> a)
    {
        object v;
        if (!a.TryGetValue("easetype", out v)) return EaseType.linear;
        return v is string ? (EaseType)Enum.Parse(typeof(EaseType), (string)v, true) : (EaseType)v;
    }

    Vector3 amount;        // MoveBy
    Vector3[] path;        // MoveTo: the object's start, then the path points
    float pathLength;
    float time;
    EaseType ease;
    float elapsed;
    float done;            // eased share already moved (MoveBy)
    bool stopped;

    void Update()
    {
        if (stopped) return;
        elapsed += Time.deltaTime;
        float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
        float e = Eased(t);
        if (path != null) transform.position = PointAt(e * pathLength);
        else { transform.Translate(amount * (e - done), Space.Self); done = e; }
        if (t >= 1f) { stopped = true; Destroy(this); }
    }

    float Eased(float t)
    {
        switch (ease)
        {
            case EaseType.easeOutQuad: return 1f - (1f - t) * (1f - t);
            case EaseType.easeInCubic: return t * t * t;
            default: return t;
        }
    }

    Vector3 PointAt(float distance)
    {
        for (int i = 1; i < path.Length; i++)
        {
            float segment = (path[i] - path[i - 1]).magnitude;
            if (distance <= segment && segment > 0f) return path[i - 1] + (path[i] - path[i - 1]) * (distance / segment);
            distance -= segment;
        }
        return path[path.Length - 1];
    }
}
