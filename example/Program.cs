using System;
using System.Globalization;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: loads scene "logo" and plays the commands typed on standard input, one a line:
/// wait S | down X Y | up | tap X Y | tap NAME | key | look [NAME]  (# starts a comment).
/// Prints each scene load and each sound start and stop as they happen. A finger only touches the
/// screen: a press at a point off it is refused.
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
            case "down" when xy:
                if (OnScreen(new Vector2(x, y), Name(w)))
                    Engine.FingerDown(new Vector2(x, y));
                return true;
            case "up" when w.Length == 1: Engine.FingerUp(); Engine.Frame(); return true;
            case "tap" when xy: Tap(new Vector2(x, y), Name(w)); return true;
            case "tap" when w.Length >= 2:
                var go = GameObject.Find(Name(w));
                if (go == null || Camera.main == null)
                    Console.WriteLine(go == null ? "no object " + Name(w) : "no camera to tap through");
                else
                    Tap(Camera.main.WorldToScreenPoint(go.transform.position), Name(w));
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

    /// <summary>Whether the point is on the screen; when not, says so of what was asked.</summary>
    static bool OnScreen(Vector2 at, string what)
    {
        if (at.x >= 0 && at.x <= Screen.width && at.y >= 0 && at.y <= Screen.height)
            return true;
        Console.WriteLine("off screen " + what);
        return false;
    }

    static void Tap(Vector2 at, string what)
    {
        if (!OnScreen(at, what))
            return;
        Engine.FingerDown(at);
        Engine.Frame();
        Engine.FingerUp();
        Engine.Frame();
    }

    /// <summary>Each object (or the named one): name, position, rotation z, active, and where it has
    /// them: Spine animation, sprite colour, the Animator bools set, the LineRenderer points.</summary>
    static void Look(string name)
    {
        int n = 0;
        foreach (var go in UnityEngine.Object.FindObjectsOfType<GameObject>(true))
        {
            if (name != null && go.name != name)
                continue;
            n++;
            var p = go.transform.position;
            float z = go.transform.eulerAngles.z;
            if (z > 180)
                z -= 360;
            var text = string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.##}, {2:0.##}) rot={3:0.#} {4}",
                go.name, p.x, p.y, z, go.activeInHierarchy ? "active" : "inactive");
            var sa = go.GetComponent<SkeletonAnimation>();
            if (sa != null)
                text += " anim=" + (sa.AnimationName ?? "-");
            var sprite = go.GetComponent<SpriteRenderer>();
            if (sprite != null)
            {
                var c = sprite.color;
                text += string.Format(CultureInfo.InvariantCulture, " colour=({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", c.r, c.g, c.b, c.a);
            }
            var animator = go.GetComponent<Animator>();
            if (animator != null)
                foreach (var b in Engine.SetBools(animator))
                    text += " " + b.Key + "=" + (b.Value ? "true" : "false");
            var line = go.GetComponent<LineRenderer>();
            if (line != null)
            {
                text += " points=";
                for (int i = 0; i < line.positionCount; i++)
                {
                    var q = line.GetPosition(i);
                    text += string.Format(CultureInfo.InvariantCulture, "{0}({1:0.##}, {2:0.##})", i == 0 ? "" : " ", q.x, q.y);
                }
            }
            Console.WriteLine(text);
        }
        if (n == 0)
            Console.WriteLine("no object " + name);
    }
}
