using UnityEngine;

/// <summary>
/// Small helpers the scene builders share: each makes one object, wired as the inspector would.
/// </summary>
public static class Build
{
    /// <summary>An empty object at a world point, under a parent when one is given.</summary>
    public static GameObject Obj(string name, float x, float y, GameObject parent = null, string tag = null)
    {
        var go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent.transform, false);
        go.transform.position = new Vector3(x, y, 0);
        if (tag != null)
            go.tag = tag;
        return go;
    }

    /// <summary>An object with a sprite renderer (a blank placeholder picture).</summary>
    public static GameObject Sprite(string name, float x, float y, GameObject parent = null, string tag = null)
    {
        var go = Obj(name, x, y, parent, tag);
        go.AddComponent<SpriteRenderer>();
        return go;
    }

    /// <summary>An object with a box collider of the given size; a trigger unless solid is set.</summary>
    public static GameObject Box(string name, float x, float y, float w, float h, GameObject parent = null, string tag = null, bool solid = false)
    {
        var go = Sprite(name, x, y, parent, tag);
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        box.isTrigger = !solid;
        return go;
    }

    /// <summary>A body without gravity (the route is flat and has no terrain).</summary>
    public static Rigidbody2D Body(GameObject go, float mass = 1)
    {
        var body = go.AddComponent<Rigidbody2D>();
        body.mass = mass;
        body.gravityScale = 0;
        return body;
    }
}
