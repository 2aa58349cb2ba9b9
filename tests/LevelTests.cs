using System;
using Spine.Unity;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;

/// <summary>The five levels from intro to score scene, and the unlock check.</summary>
public class LevelTests : GameTest
{
    static readonly Vector2 Ahead = new Vector2(1800, 540);

    /// <summary>A vehicle's state property (_ControlState / _DriveState) by name: the four
    /// vehicles have their own enums.</summary>
    static string State(Component v, string p) => v.GetType().GetProperty(p).GetValue(v).ToString();

    /// <summary>Runs frames until cond holds, at most max seconds; tells whether it held.</summary>
    static bool Until(Func<bool> cond, float max)
    {
        for (float t = 0; t < max && !cond(); t += Engine.StepTime)
            Engine.Frame();
        return cond();
    }

    static float Alpha(string name) => Find(name).GetComponent<SpriteRenderer>().color.a;

    /// <summary>Plays level n as a player: junk counters before the load, the intro pan by pan,
    /// the system drive to the hand-over (introDone checked there), player control and the guide
    /// button, then the vehicle moved onto the system-move trigger, "yeah", the end and e_score.
    /// Levels 2–4 are bought through the store's test call, so the lock gives control back.</summary>
    void PlayLevel<T>(int n, float pan, Func<bool> introDone) where T : MonoBehaviour
    {
        Random.InitState(n);
        Store.Billing.SetBoughtForTest(n >= 2 && n <= 4);
        App.MgrData.sceneNumber = 9;
        App.MgrData.bossNumber = 7;
        App.MgrData.fryNumber = 7;
        Load("e_0" + n);
        Assert.Equal((n, 0, 0), (App.MgrData.sceneNumber, App.MgrData.bossNumber, App.MgrData.fryNumber));

        var v = Find(typeof(T).Name).GetComponent<T>();
        var cam = Find("Main Camera");
        var guide = Find("GuideButton");
        var robber = Find("Robber1").GetComponent<SkeletonAnimation>();
        float camX = cam.transform.position.x, x0 = v.transform.position.x;

        // Intro: the explosion, the robbers out, the camera pans right and holds.
        Run(2.6f);
        Assert.True(Heard("play heavy_bomb") && Heard("play alarm_bank"));
        Assert.True(robber.enabled);
        Assert.InRange(cam.transform.position.x - camX, pan - 0.3f, pan + 0.3f);
        Assert.InRange(v.transform.position.x, x0 - 0.1f, x0 + 0.1f);

        // The system drives the vehicle into the hand-over trigger.
        Assert.True(Until(() => State(v, "_ControlState") == "PlayerControl", 12), "no hand-over");
        Assert.True(introDone(), "intro effect missing");
        Assert.True(Heard("play police_in_game"));
        Assert.True(v.transform.position.x > x0 + 5);
        Assert.True(robber == null);
        Assert.True(cam.GetComponent<Camera2DFollow>().isFollow);
        Assert.InRange(cam.transform.position.y - v.transform.position.y, 1.6f, 2.4f);
        Assert.True(guide.GetComponent<Collider2D>().enabled);
        Find("LimitCollider");

        // Still the player's 2.1 s later (levels 2–4: locked, then the purchase answered).
        Run(2.1f);
        Assert.Equal("PlayerControl", State(v, "_ControlState"));
        Assert.InRange(Alpha("GuideButton"), 0.95f, 1f);

        // A finger held ahead drives it past the guide trigger; the button fades and goes.
        Engine.FingerDown(Ahead);
        Run(3);
        Assert.EndsWith("Move", State(v, "_DriveState"));
        Assert.True(v.transform.position.x > 16, "player drove to " + v.transform.position.x);
        Assert.False(guide.activeSelf);
        Assert.InRange(cam.transform.position.x - v.transform.position.x, 3.5f, 4.5f);
        Engine.FingerUp();
        Engine.Frame();

        // Moved on to the system-move trigger (the snowmobile's track with it).
        var end = Find("EndFollowTrigger");
        var dx = new Vector3(Find("SystemMoveTrigger").transform.position.x + 1.2f - v.transform.position.x, 0, 0);
        v.transform.position += dx;
        var track = GameObject.Find("SkiTrack");
        if (track != null)
            track.transform.position += dx;
        Assert.True(Until(() => State(v, "_ControlState") == "SystemControl", 0.2f), "no system move");
        float tm = Time.time, xm = v.transform.position.x, tEnd = 0;
        Assert.True(Until(() => Heard("play yeah"), 0.5f));
        Assert.InRange(Time.time - tm, 0.35f, 0.45f);
        Assert.True(v.transform.position.x > xm + 1);

        // The end trigger takes control away and the score scene loads 2 s later.
        var atEnd = ("", "");
        Assert.True(Until(() =>
        {
            if (tEnd == 0 && !end.activeSelf)
            {
                tEnd = Time.time;
                atEnd = (State(v, "_ControlState"), State(v, "_DriveState"));
            }
            return Engine.SceneName == "e_score";
        }, 5), "no score scene");
        Assert.Equal(("LoseControl", "Brake"), atEnd);
        Assert.InRange(Time.time - tEnd, 1.95f, 2.05f);
        Assert.Equal(new[] { "e_0" + n, "e_score" }, Loads);
    }

    [Fact]
    public void Level1_IntroDriveHandOverEnd() =>
        PlayLevel<PoliceCar>(1, 12, () => Find("Bank").GetComponent<SkeletonAnimation>().AnimationName == "dengxunhuan2");

    [Fact]
    public void Level2_IntroDriveHandOverEnd() =>
        PlayLevel<PoliceCar>(2, 20, () => Alpha("PrisonLight1") > 0.99f);

    [Fact]
    public void Level3_IntroDriveHandOverEnd() =>
        PlayLevel<PoliceSkiCar>(3, 20, () => Find("PrisonLight1").GetComponent<TweenAlpha>().enabled);

    [Fact]
    public void Level4_IntroDriveHandOverEnd() =>
        PlayLevel<PoliceBoat>(4, 20, () => Find("AnimWater4").GetComponent<ParticleSystem>().isPlaying);

    [Fact]
    public void Level5_IntroDriveHandOverEnd() =>
        PlayLevel<PoliceSubmarine>(5, 20, () => Find("AnimWater5").GetComponent<ParticleSystem>().isPlaying);

    [Fact]
    public void Level2NotBought_LockedTwoSecondsAfterHandOver()
    {
        Load("e_02");
        var car = Find("PoliceCar").GetComponent<PoliceCar>();
        Assert.True(Until(() => car._ControlState == PoliceCar.ControlState.PlayerControl, 8));
        Engine.FingerDown(Ahead);
        Run(1.8f);
        Assert.Equal((PoliceCar.ControlState.PlayerControl, PoliceCar.DriveState.RightMove), (car._ControlState, car._DriveState));
        Run(0.3f);
        Assert.Equal((PoliceCar.ControlState.LoseControl, PoliceCar.DriveState.Brake), (car._ControlState, car._DriveState));

        // The store answers "not bought": the car stays locked and taps no longer drive it.
        Engine.FingerUp();
        Run(2);
        float x = car.transform.position.x;
        Hold(Ahead, 1);
        Assert.Equal((PoliceCar.ControlState.LoseControl, PoliceCar.DriveState.Brake), (car._ControlState, car._DriveState));
        Assert.InRange(car.transform.position.x, x - 0.2f, x + 0.2f);
    }

    /// <summary>The purchase answers "bought": locked at 2 s, control back when the store answers;
    /// after that the check passes at once (no lock, store not asked) in another level.</summary>
    [Fact]
    public void Unlock_Bought_ControlBackAfterPurchase_ThenNeverLocks()
    {
        Store.Billing.SetBoughtForTest(true);
        Load("e_03");
        var ski = Find("PoliceSkiCar").GetComponent<PoliceSkiCar>();
        Find("MS_EXP").GetComponent<MS_EXP>().LockEvent(); // as the hand-over does
        Assert.True(Until(() => ski._DriveState == PoliceSkiCar.DriveState.Brake, 2.5f));
        Assert.InRange(Time.time, 1.95f, 2.1f);
        Assert.Equal(PoliceSkiCar.ControlState.LoseControl, ski._ControlState);
        Assert.True(Until(() => ski._ControlState == PoliceSkiCar.ControlState.PlayerControl, 0.1f));
        Engine.FingerDown(Ahead);
        Run(0.2f);
        Assert.Equal(PoliceSkiCar.DriveState.RightMove, ski._DriveState);

        // Bought now: a later level's check passes without asking (a "not bought" answer would lock).
        Store.Billing.SetBoughtForTest(false);
        Load("e_02");
        Find("MS_EXP").GetComponent<MS_EXP>().LockEvent();
        Run(2.2f);
        Assert.Equal(PoliceCar.DriveState.Inertia, Find("PoliceCar").GetComponent<PoliceCar>()._DriveState);
    }

    /// <summary>A free scene and a level-5 scene skip the check even when not bought.</summary>
    [Fact]
    public void Unlock_FreeSceneAndLevel5_NeverLock()
    {
        foreach (bool free in new[] { true, false })
        {
            Load("e_02");
            var exp = Find("MS_EXP").GetComponent<MS_EXP>();
            if (free)
                exp.isFree = true;
            else
                exp.sceneNumber = SceneNumber.Five;
            exp.LockEvent();
            Run(2.2f);
            Assert.Equal(PoliceCar.DriveState.Inertia, Find("PoliceCar").GetComponent<PoliceCar>()._DriveState);
        }
    }

    /// <summary>The guide button takes its tablet place only on a tablet-shaped (4:3) screen.</summary>
    [Fact]
    public void GuideButton_TabletPlaceOnlyOnTabletScreen()
    {
        Load("e_01");
        Assert.NotEqual(new Vector3(13.5f, -5.1f, 10f), Find("GuideButton").transform.localPosition);
        Screen.SetResolution(1024, 768, true);
        Load("e_01");
        Assert.Equal(new Vector3(13.5f, -5.1f, 10f), Find("GuideButton").transform.localPosition);
    }
}
