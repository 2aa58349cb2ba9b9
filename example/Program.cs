using System;
using System.Globalization;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: loads scene "logo" and plays the commands typed on standard input, one a line:
/// wait S | down X Y | up | tap X Y | tap NAME | key | look [NAME]  (# starts a comment).
/// Prints each scene load and each sound start and stop as they happen.
/// </summary>
static class Program
{
    static void Main()
    {
        Engine.SceneLoaded += name => Console.WriteLine("scene " + name);
        Engine.Sound += Console.WriteLine;
        Scenes.Register();
        SceneManager.LoadScene("logo");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length > 0 && !w[0].StartsWith("#") && !Do(w))
                Console.WriteLine("can't read: " + line.Trim());
        }
    }

    static bool Do(string[] w)
    {
        float x = 0, y = 0;
        bool xy = w.Length == 3 && Num(w[1], out x) && Num(w[2], out y);
        switch (w[0])
        {
            case "wait" when w.Length == 2 && Num(w[1], out x): Engine.Run(x); return true;
            case "down" when xy: Engine.FingerDown(new Vector2(x, y)); return true;
            case "up" when w.Length == 1: Engine.FingerUp(); return true;
            case "tap" when xy: Tap(new Vector2(x, y)); return true;
            case "tap" when w.Length >= 2:
                var go = GameObject.Find(Name(w));
                if (go == null || Camera.main == null)
                    Console.WriteLine(go == null ? "no object " + Name(w) : "no camera to tap through");
                else
                    Tap(Camera.main.WorldToScreenPoint(go.transform.position));
                return true;
            case "key" when w.Length == 1: Engine.Key(); Engine.Frame(); return true;
            case "look": Look(Name(w)); return true;
        }
        return false;
    }

    /// <summary>The words after the command, as one name (null when there are none).</summary>
    static string Name(string[] w) => w.Length > 1 ? string.Join(" ", w, 1, w.Length - 1) : null;

    static bool Num(string s, out float v) =>
        float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v);

    static void Tap(Vector2 at)
    {
        Engine.FingerDown(at);
        Engine.Frame();
        Engine.FingerUp();
        Engine.Frame();
    }

    /// <summary>Each object (or the named one): name, position, active, Spine animation, alpha.</summary>
    static void Look(string name)
    {
        int n = 0;
        foreach (var go in UnityEngine.Object.FindObjectsOfType<GameObject>(true))
        {
            if (name != null && go.name != name)
                continue;
            n++;
            var p = go.transform.position;
            var text = string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.##}, {2:0.##}) {3}",
                go.name, p.x, p.y, go.activeInHierarchy ? "active" : "inactive");
            var sa = go.GetComponent<SkeletonAnimation>();
            if (sa != null)
                text += " anim=" + (sa.AnimationName ?? "-");
            var sprite = go.GetComponent<SpriteRenderer>();
            if (sprite != null)
                text += string.Format(CultureInfo.InvariantCulture, " alpha={0:0.##}", sprite.color.a);
            Console.WriteLine(text);
        }
        if (n == 0)
            Console.WriteLine("no object " + name);
    }
}
