using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a fresh engine with the example's scene builders, the sounds heard and the
/// scenes loaded, and a player's finger and keys.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly List<string> Sounds = new List<string>();
    protected readonly List<string> Loads = new List<string>();

    protected GameTest()
    {
        Engine.Reset();
        Store.Billing.SetBoughtForTest(false);
        Spine.SkeletonDataHost.Clear();
        Scenes.Register();
        Engine.Sound += Sounds.Add;
        Engine.SceneLoaded += Loads.Add;
    }

    public void Dispose()
    {
        Engine.Sound -= Sounds.Add;
        Engine.SceneLoaded -= Loads.Add;
        Store.Billing.SetBoughtForTest(false);
        Engine.Reset();
    }

    protected static void Load(string scene) => SceneManager.LoadScene(scene);

    protected static void Run(float seconds) => Engine.Run(seconds);

    /// <summary>The active object of that name; fails the test when there is none.</summary>
    protected static GameObject Find(string name)
    {
        var go = GameObject.Find(name);
        Assert.True(go != null, "no object " + name);
        return go;
    }

    protected static Vector2 ScreenOf(GameObject go) => Camera.main.WorldToScreenPoint(go.transform.position);

    /// <summary>A finger down and up at a screen point, one frame each.</summary>
    protected static void Tap(Vector2 screen)
    {
        Engine.FingerDown(screen);
        Engine.Frame();
        Engine.FingerUp();
        Engine.Frame();
    }

    protected static void Tap(GameObject go) => Tap(ScreenOf(go));

    /// <summary>Holds a finger at a screen point for that many seconds, then lifts it.</summary>
    protected static void Hold(Vector2 screen, float seconds)
    {
        Engine.FingerDown(screen);
        Engine.Run(seconds);
        Engine.FingerUp();
        Engine.Frame();
    }

    protected bool Heard(string line) => Sounds.Contains(line);
}
