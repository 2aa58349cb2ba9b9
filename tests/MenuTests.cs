/*
 * Tests the menu scenes through the headless engine set up by GameTest. Each test loads a scene
 * and advances simulated time with Run or Frame. It feeds in taps and keys, then checks the
 * current scene name, the recorded sound and load lines, and the pose or colour of named objects.
 * The Run lengths bracket the moment a timer, tween or animation should have acted, so they depend
 * on the engine's fixed frame step. GameTest resets the engine and the store's bought state around
 * every test, so each one starts fresh.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The menu scenes: logo, title, select, score; and the tween and Invoke rules they rest on.</summary>
public class MenuTests : GameTest
{
    /// <summary>
    /// Counts exact repeats of a sound line, so a sound played twice is caught, which Heard alone
    /// cannot show.
    /// </summary>
    int Count(string line) => Sounds.Count(s => s == line);

    /// <summary>
    /// Loads keeps every scene load in order, so this catches a scene loaded more than once.
    /// </summary>
    int Loaded(string scene) => Loads.Count(s => s == scene);

    /// <summary>Runs the body under a UI culture (Application.systemLanguage follows it), then restores it.</summary>
    static void WithCulture(string name, Action body)
    {
        var old = CultureInfo.CurrentUICulture;
        CultureInfo.CurrentUICulture = new CultureInfo(name);
        // The restore sits in finally so that a failed assertion does not leave the culture
        // changed for the tests that follow.
        try { body(); }
        finally { CultureInfo.CurrentUICulture = old; }
    }

    static float LocalX(string name) => Find(name).transform.localPosition.x;

    /// <summary>
    /// localEulerAngles gives 0 to 360 degrees. This maps it to -180 to 180 so a small tilt either
    /// way reads as small, for example 358 becomes -2.
    /// </summary>
    static float SignedZ(Transform t)
    {
        float z = t.localEulerAngles.z;
        return z > 180 ? z - 360 : z;
    }

    [Fact]
    public void Logo_WelcomeThenTitleByTimerOrKey()
    {
        Load("logo");
        Assert.True(Heard("play welcome"));
        // The logo's timer must fire after 4.4 s and by 4.6 s from the load.
        Run(4.4f);
        Assert.Equal("logo", Engine.SceneName);
        Run(0.2f);
        Assert.Equal("title", Engine.SceneName);

        Load("logo");
        Run(1);
        // The key is only acted on during a frame, hence the Frame right after it.
        Engine.Key();
        Engine.Frame();
        Assert.Equal("title", Engine.SceneName);
        // Two, because the timer path and the key path each loaded the title once.
        Assert.Equal(2, Loaded("title"));
    }

    [Fact]
    public void Title_SlideDriveLeapfrogScrollBossSounds()
    {
        // Fixing this animation at 1 s makes the boss switch from it to "kaiche" between the 2.5 s
        // and 4.5 s checks.
        Spine.SkeletonDataHost.SetDuration("kaicheshengqi", 1f);
        WithCulture("en-US", () =>
        {
            Load("title");
            var boss = Find("Boss").GetComponent<Spine.Unity.SkeletonAnimation>();
            Run(2.5f);
            Assert.Equal("kaicheshengqi", boss.AnimationName);
            Run(2f);
            Assert.Equal("kaiche", boss.AnimationName);

            // Under en-US the English title slides down to about 5.1 while the Chinese one stays
            // up near 12.
            Assert.InRange(Find("EnglishTitle").transform.localPosition.y, 5.0f, 5.2f);
            Assert.InRange(Find("ChineseTitle").transform.localPosition.y, 11.9f, 12.1f);

            var police = Find("PoliceCar");
            // The police car drives at about 18 units a second, with the camera kept about 5 units
            // ahead of it.
            Assert.InRange(police.GetComponent<Rigidbody2D>().velocity.x, 17.9f, 18.1f);
            Assert.InRange(police.transform.position.x, 78, 84);
            Assert.InRange(Camera.main.transform.position.x - police.transform.position.x, 4.5f, 5.5f);
            Assert.InRange(Find("BanditCar").GetComponent<Rigidbody2D>().velocity.x, 15.9f, 20.1f);

            // Pieces 33.7 apart: the two passed jumped 134.8 ahead, the next one waits.
            Assert.InRange(Find("Terrain1").transform.position.x, 154.7f, 154.9f);
            // Worked numbers: Terrain1 started at 20.0 and 20.0 + 134.8 = 154.8. Terrain2 sits one
            // piece further at 188.5, and Terrain3 is still at its start, 154.8 - 2 * 33.7 = 87.4.
            Assert.InRange(Find("Terrain2").transform.position.x, 188.4f, 188.6f);
            Assert.InRange(Find("Terrain3").transform.position.x, 87.3f, 87.5f);
            // The backgrounds are also one piece apart: -1.35 + 33.7 = 32.35.
            Assert.InRange(LocalX("Background1"), -1.5f, -1.2f);
            Assert.InRange(LocalX("Background2"), 32.2f, 32.5f);

            foreach (var s in new[] { "bgm_logo", "logo", "home_alarm", "play_button", "home_paper" })
                Assert.True(Heard("play " + s), s);
        });
    }

    [Fact]
    public void TitleButton_ShakePressSelectOnce()
    {
        Load("title");
        Run(0.5f);
        var button = Find("StartButton");
        Tap(button);
        Assert.True(Heard("play press"));
        // Records the largest tilt over 15 frames after the press. The shake must reach 2 to 12
        // degrees and then settle back to upright.
        float shake = 0;
        for (int i = 0; i < 15; i++)
        {
            Engine.Frame();
            shake = Math.Max(shake, Math.Abs(SignedZ(button.transform)));
        }
        Assert.InRange(shake, 2, 12);
        Assert.InRange(Math.Abs(SignedZ(button.transform)), 0, 0.01f);

        // A second tap must not press again. The select scene must then load between 0.6 s and 1.0
        // s later, and only once.
        Tap(button);
        Assert.Equal(1, Count("play press"));
        Run(0.6f);
        Assert.Equal("title", Engine.SceneName);
        Run(0.4f);
        Assert.Equal("select", Engine.SceneName);
        Run(1.5f);
        Assert.Equal(1, Loaded("select"));
    }

    [Fact]
    public void Select_EachButtonLoadsItsLevelWithItsSound()
    {
        // The sound expected for each button index; Button1 and Button2 share the car sound.
        string[] sound = { "select_car", "select_car", "player_snowmobile_engine_power_up",
            "player_boat_engine_power_up", "select_submarine" };
        for (int i = 0; i < 5; i++)
        {
            // Sounds is cleared so each button is checked against its own sounds only. Loads
            // builds up across the loop.
            Sounds.Clear();
            Load("select");
            Assert.True(Heard("play transition"));
            // Waits 0.9 s because the buttons ignore taps earlier than that, as the tap at 0.5 s
            // in a later test shows.
            Run(0.9f);
            var button = Find("Button" + (i + 1));
            Tap(button);
            Assert.True(Heard("play police_alarm"), "alarm " + i);
            Assert.True(Heard("play " + sound[i]), sound[i]);
            Assert.True(button.transform.localScale.x > 1.01f, "press " + i);
            // Once a choice is made every button's collider is off, so no second choice can be
            // tapped.
            for (int k = 0; k < 5; k++)
                Assert.False(Find("Button" + (k + 1)).GetComponent<Collider2D>().enabled);
            Run(1f);
            // The chosen car slides to local x of about 25 within 1 s, and its level loads by 1.3
            // s.
            Assert.InRange(LocalX("Car" + (i + 1)), 24.9f, 25.1f);
            Run(0.3f);
            Assert.Equal("e_0" + (i + 1), Engine.SceneName);
        }
    }

    [Fact]
    public void SelectLocks_ShownAndMiddleCarsGreyUnbought()
    {
        Load("select");
        Engine.Frame();
        for (int i = 2; i <= 4; i++)
        {
            Assert.NotNull(GameObject.Find("Lock" + i));
            // With nothing bought, cars 2 to 4 are greyed to half red with their locks shown,
            // while cars 1 and 5 keep full colour.
            Assert.Equal(0.5f, Find("Car" + i).GetComponent<SpriteRenderer>().color.r, 3);
        }
        Assert.Equal(1f, Find("Car1").GetComponent<SpriteRenderer>().color.r, 3);
        Assert.Equal(1f, Find("Car5").GetComponent<SpriteRenderer>().color.r, 3);
    }

    [Fact]
    public void Score_BadgesPlatesBossInCageBackToSelect()
    {
        // Three henchmen and one boss caught, so three stars and three "poker" sounds are
        // expected.
        App.MgrData.sceneNumber = 2;
        App.MgrData.fryNumber = 3;
        App.MgrData.bossNumber = 1;
        Load("e_score");
        var score = Find("ScoreSceneManages").GetComponent<ScoreSceneManages>();
        Run(7.5f);

        Assert.All(score.badge, b => Assert.True(b.activeSelf));
        var first = score.badge[0].transform;
        Assert.InRange(first.localPosition.magnitude, 0, 0.01f);
        Assert.InRange(first.localScale.x, 0.23f, 0.24f);
        Assert.Equal(3, Count("play star"));
        Assert.Equal(3, Count("play poker"));
        for (int i = 0; i < 5; i++)
        {
            var plate = score.dinosaurPlate[i];
            // With fryNumber 3, plates 0 to 2 show the caught dinosaur and plates 3 and 4 show the
            // sign instead.
            Assert.Equal(i >= 3, plate.sign.activeSelf);
            Assert.Equal(i < 3, plate.dinosaurs[1].activeSelf);
            Assert.False(plate.dinosaurs[0].activeSelf);
            Assert.InRange(plate.transform.localScale.x, 0.99f, 1.01f);
        }
        Assert.True(score.BossBody[1].activeSelf);
        // A caught boss shows its body and hides its shadow, with alpha 0.
        Assert.Equal(0f, score.BossShadow[1].GetComponent<SpriteRenderer>().color.a, 3);
        Assert.True(Heard("play catch_prisoner"));
        Assert.InRange(score.cageDoor.transform.localPosition.y, -0.01f, 0.01f);
        Assert.Equal("e_score", Engine.SceneName);

        // The return to select comes between 7.5 s and 8.3 s after the load.
        Run(0.8f);
        Assert.Equal("select", Engine.SceneName);
    }

    [Fact]
    public void Title_ChineseSystemLanguage_SlidesChineseTitle()
    {
        WithCulture("zh-CN", () =>
        {
            Load("title");
            Run(1.2f);
            // zh-CN swaps which title slides in, and the Chinese one is already near 5.3 at 1.2 s.
            Assert.InRange(Find("ChineseTitle").transform.localPosition.y, 5.2f, 5.4f);
            Assert.InRange(Find("EnglishTitle").transform.localPosition.y, 11.9f, 12.1f);
        });
    }

    [Fact]
    public void Select_TapBeforeWiringAndAfterChoice_DoNothing()
    {
        Load("select");
        Run(0.5f);
        // At 0.5 s the buttons are not yet wired, so this tap must play nothing.
        Tap(Find("Button1"));
        Assert.False(Heard("play police_alarm"));
        Assert.False(Heard("play select_car"));

        Run(0.4f);
        // Button4 is chosen at about 0.9 s. The taps after it on Button1 and Button4 must be
        // ignored, giving one alarm, one boat sound, no car sound, and only e_04 loaded.
        Tap(Find("Button4"));
        Tap(Find("Button1"));
        Tap(Find("Button4"));
        Assert.Equal(1, Count("play police_alarm"));
        Assert.Equal(1, Count("play player_boat_engine_power_up"));
        Assert.False(Heard("play select_car"));
        Run(1.5f);
        Assert.Equal("e_04", Engine.SceneName);
        Assert.Equal(0, Loaded("e_01"));
        Assert.Equal(1, Loaded("e_04"));
    }

    [Fact]
    public void SelectUnlock_PurchaseHidesLocks_BoughtGameStartsUnlocked()
    {
        Store.Billing.SetBoughtForTest(true);
        Load("select");
        Assert.True(Find("Lock3").activeSelf);
        // Right after the load the store has not answered yet, so the check still fails. The locks
        // go within 0.1 s, once the purchase answer arrives.
        Assert.False(App.MgrUnlock.CheckUnlock(null));
        Run(0.1f);
        for (int i = 2; i <= 4; i++)
        {
            Assert.Null(GameObject.Find("Lock" + i));
            Assert.Equal(1f, Find("Car" + i).GetComponent<SpriteRenderer>().color.r, 3);
        }

        // On a later load the bought state already holds, so the locks are hidden at once and the
        // check passes straight away.
        Load("select");
        Assert.Null(GameObject.Find("Lock2"));
        Assert.Equal(1f, Find("Car3").GetComponent<SpriteRenderer>().color.g, 3);
        Assert.True(App.MgrUnlock.CheckUnlock(null));
    }

    [Fact]
    public void Score_NoBossShowsShadow_BossWithoutHenchmenTakesSecondBadge()
    {
        // No boss and no henchmen: the boss shadow stays fully shown, there is no second badge and
        // no catch or poker sound, and the cage door stays up near 3. The scene returns to select
        // by 3.7 s.
        App.MgrData.sceneNumber = 1;
        App.MgrData.fryNumber = 0;
        App.MgrData.bossNumber = 0;
        Load("e_score");
        var score = Find("ScoreSceneManages").GetComponent<ScoreSceneManages>();
        Run(2.2f);
        Assert.Equal(1f, score.BossShadow[0].GetComponent<SpriteRenderer>().color.a, 2);
        Assert.False(score.BossBody[0].activeSelf);
        Assert.False(score.badge[1].activeSelf);
        Assert.False(Heard("play catch_prisoner"));
        Assert.False(Heard("play poker"));
        Assert.InRange(score.cageDoor.transform.localPosition.y, 2.9f, 3.1f);
        Run(1.5f);
        Assert.Equal("select", Engine.SceneName);

        // One boss and no henchmen: the second badge shows but not the third, and select loads
        // between 5.5 s and 6.2 s.
        App.MgrData.bossNumber = 1;
        Load("e_score");
        score = Find("ScoreSceneManages").GetComponent<ScoreSceneManages>();
        Run(5.5f);
        Assert.True(score.BossBody[0].activeSelf);
        Assert.Equal(0f, score.BossShadow[0].GetComponent<SpriteRenderer>().color.a, 3);
        Assert.True(score.badge[1].activeSelf);
        Assert.False(score.badge[2].activeSelf);
        Run(0.7f);
        Assert.Equal("select", Engine.SceneName);
    }

    [Fact]
    public void MyTween_OnceStopsLoopRestartsPingPongReturns()
    {
        var styles = new[] { UITweener.Style.Once, UITweener.Style.Loop, UITweener.Style.PingPong };
        var objs = styles.Select(s =>
        {
            var go = Build.Obj(s.ToString(), 0, 0);
            // Each tween moves local x from 0 to 10 over 1 s in a straight line.
            MyTween.PositionPlay(go, 1, new Vector3(10, 0, 0), UITweener.Method.Linear, s);
            return go;
        }).ToArray();
        Run(1.25f);
        // At 1.25 s the Once tween sits at 10 and is disabled. The Loop tween is 0.25 into its
        // second run, at about 2.5, and the PingPong one is coming back, at 10 - 2.5 = 7.5.
        Assert.InRange(objs[0].transform.localPosition.x, 9.99f, 10.01f);
        Assert.False(objs[0].GetComponent<TweenPosition>().enabled);
        Assert.InRange(objs[1].transform.localPosition.x, 2.2f, 3f);
        Assert.InRange(objs[2].transform.localPosition.x, 7f, 7.8f);
        Run(0.5f);
        // At 1.75 s the two swap: Loop is at about 7.5 and PingPong at about 2.5.
        Assert.InRange(objs[1].transform.localPosition.x, 7.2f, 8f);
        Assert.InRange(objs[2].transform.localPosition.x, 2.2f, 3f);
    }

    [Fact]
    public void Logo_KeyCancelsPendingTimer_TitleLoadsOnce()
    {
        Load("logo");
        UnityEngine.Object.DontDestroyOnLoad(Find("Logo"));   // kept, so only CancelInvoke stops the timer
        Run(1);
        Engine.Key();
        Engine.Frame();
        Assert.Equal("title", Engine.SceneName);
        // 4.5 s more takes the clock past the logo timer's mark, so a timer left running would
        // load the title a second time.
        Run(4.5f);
        Assert.Equal(1, Loaded("title"));
    }
}
