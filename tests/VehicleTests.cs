/*
 * Drives each level vehicle by held taps and checks its drive state, the dinosaur's animation,
 * particles and logged sounds, then checks how bandits and the boss are caught. Level tests first
 * call LevelUnderPlayer, which seeds Random, loads the scene, runs the intro and marks MS_EXP
 * free. Input then goes through Engine.FingerDown and FingerUp at the fixed screen points Right
 * and Left, and DriveTo holds the finger until the vehicle reaches a target x. Rule tests instead
 * build a bare scene with PoliceAt, add bandits through Scenes helpers and read the catch counts
 * from App.MgrData.
 */
using System.Linq;
using Spine.Unity;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;

/// <summary>
/// The five vehicles driven by taps, the hovercraft, catching henchmen and the boss;
/// then the rules they rest on (brake against motion, taps on UI / ClickObject, bumps and catches).
/// </summary>
public class VehicleTests : GameTest
{
    // Taps high on the screen, far right / far left of the vehicle, where nothing tappable is.
    static readonly Vector2 Right = new Vector2(1800, 1000), Left = new Vector2(100, 1000);

    /// <summary>
    /// Returns the current Spine animation name, which tests compare with the level's animation
    /// names as they stand.
    /// </summary>
    static string Anim(string name) => Find(name).GetComponent<SkeletonAnimation>().AnimationName;

    static float X(GameObject go) => go.transform.position.x;

    static float Alpha(GameObject go) => go.GetComponent<SpriteRenderer>().color.a;

    /// <summary>Loads a level (seeded) and runs its intro for that long (to the hand-over: 7 s in
    /// levels 1-3, 10 s in 4-5).</summary>
    static void LevelUnderPlayer(string scene, float intro)
    {
        // The seed is set before Load so random-driven level objects start the same way each run.
        Random.InitState(7);
        Load(scene);
        Run(intro);
        // A free scene skips the unlock check, so the vehicle stays under the player.
        var exp = GameObject.Find("MS_EXP");
        // Scenes without MS_EXP are left unchanged.
        if (exp != null)
            exp.GetComponent<MS_EXP>().isFree = true;
    }

    /// <summary>Holds the finger down until the object passes x (at most 30 s).</summary>
    static void DriveTo(Vector2 finger, GameObject go, float x)
    {
        // The finger is pressed once and stays down after the method returns. Single frames are
        // run, at most 1500, with x checked before each, so the loop stops on the first frame the
        // object reaches x.
        Engine.FingerDown(finger);
        for (int i = 0; i < 1500 && X(go) < x; i++)
            Engine.Frame();
        Assert.True(X(go) >= x, go.name + " did not reach " + x);
    }

    /// <summary>A bare scene of the test's own: camera, a Police-tagged body with its Package and
    /// the police dinosaur (what the bandits reach for).</summary>
    static GameObject PoliceAt(float x)
    {
        // Uses the same seed as the level tests. The 3 by 1.5 Police box gets a body and a Package
        // child 1 above it, which caught bandits are moved under.
        Random.InitState(7);
        Scenes.MainCamera(0, 2);
        var police = Build.Box("Police", x, 0, 3, 1.5f, null, "Police", true);
        Build.Body(police, 25);
        Build.Obj("Package", x, 1, police);
        Scenes.DinosaurPoliceOn(police);
        return police;
    }

    [Fact]
    public void Car_DrivesCoastsEngineSoundsDinosaur()
    {
        // After the 7 s intro the car is under player control. Sounds are cleared so only the
        // driving sounds are checked.
        LevelUnderPlayer("e_01", 7);
        var car = Find("PoliceCar");
        var pc = car.GetComponent<PoliceCar>();
        Assert.Equal(PoliceCar.ControlState.PlayerControl, pc._ControlState);
        float x0 = X(car);
        Sounds.Clear();

        // Holding Right for 1.5 s moves the car more than 5 to the right, with the dinosaur
        // driving and the power-up sound followed by the high-speed loop.
        Engine.FingerDown(Right);
        Run(1.5f);
        Assert.True(X(car) > x0 + 5, "drives right: " + X(car));
        Assert.Equal(PoliceCar.DriveState.RightMove, pc._DriveState);
        Assert.Equal("kaiche", Anim("DinosaurPolice"));
        Assert.True(Heard("play player_car_engine_power_up"));
        Assert.True(Heard("play player_car_engine_high_speed"), "high speed loop after 1 s");

        // One frame after release the state is already Inertia, and x1 is taken then so that
        // coasting is measured from the release.
        Engine.FingerUp();
        Engine.Frame();
        float x1 = X(car);
        Assert.Equal(PoliceCar.DriveState.Inertia, pc._DriveState);
        Run(1);
        Assert.True(X(car) > x1 + 0.5f, "coasts on");
        Assert.True(car.GetComponent<Rigidbody2D>().velocity.x < 0.5f, "and slows down");
        Assert.Equal("huxi", Anim("DinosaurPolice"));
        Assert.True(Heard("play player_car_engine_power_down"));
        Assert.True(Heard("play player_car_engine_idle") && Heard("stop player_car_engine_high_speed"));

        // Hit by a bandit car while coasting: the wheels keep their coasting drag after it.
        car.SendMessage("HitBanditCar");
        Run(1.1f);
        Assert.Equal(8, pc.frontWheel.angularDrag);
        Assert.Equal(8, pc.backWheel.angularDrag);
    }

    [Fact]
    public void Snowmobile_DrivesSpraysSnowBrakes()
    {
        // Holding Right for 3 s moves the car and its track more than 10, sets the track animator
        // moving and raises the snow spray rate above 20.
        LevelUnderPlayer("e_03", 7);
        var car = Find("PoliceSkiCar");
        var ski = car.GetComponent<PoliceSkiCar>();
        var track = Find("SkiTrack");
        float x0 = X(car);
        Sounds.Clear();

        Engine.FingerDown(Right);
        Run(3);
        Assert.True(X(car) > x0 + 10, "drives right: " + X(car));
        Assert.True(X(track) > x0 + 10, "the track carries it");
        Assert.True(track.GetComponent<Animator>().GetBool("isMove"));
        Assert.Equal("kaiche", Anim("DinosaurPolice"));
        Assert.True(ski.snowPs.emission.rateOverTime.constant > 20, "snow spray on the snow");
        Assert.True(Heard("play player_snowmobile_engine_power_up"));
        Assert.True(Heard("play player_snowmobile_engine_high_speed"), "high speed loop after 2.5 s");

        // A tap against the motion brakes.
        Engine.FingerUp();
        // A frame with no finger separates the release from the Left press, so the press starts
        // after the release.
        Engine.Frame();
        Engine.FingerDown(Left);
        Engine.Frame();
        Assert.Equal(PoliceSkiCar.DriveState.Brake, ski._DriveState);
        // Each of the 50 frames checks that x velocity stays above -0.1, so braking never turns
        // into reversing. Afterwards the speed is below 0.5, the track has stopped and the
        // dinosaur is back to its idle animation.
        for (int i = 0; i < 50; i++)
        {
            Engine.Frame();
            Assert.True(ski.wheelBody.velocity.x > -0.1f, "brakes, does not reverse");
        }
        Assert.True(ski.wheelBody.velocity.x < 0.5f, "stopped");
        Assert.False(track.GetComponent<Animator>().GetBool("isMove"));
        Assert.Equal("huxi", Anim("DinosaurPolice"));
        Assert.True(Heard("play player_snowmobile_engine_power_down"));
        Assert.True(Heard("stop player_snowmobile_engine_high_speed"));
    }

    [Fact]
    public void Boat_DrivesWithWaterAndCloudEffects()
    {
        // The boat gets a 10 s intro. Holding Right for 2 s starts the propeller and water spray,
        // tilts the boat to 5 to 8 degrees and pushes the spray rate above 28.
        LevelUnderPlayer("e_04", 10);
        var go = Find("PoliceBoat");
        var boat = go.GetComponent<PoliceBoat>();
        Sounds.Clear();

        Engine.FingerDown(Right);
        Run(2);
        Assert.Equal("kaiche", Anim("DinosaurPolice"));
        Assert.True(boat.propellerAnim.enabled && boat.tailWaterPS.isPlaying);
        Assert.InRange(go.transform.eulerAngles.z, 5, 8);
        Assert.True(boat.bodyWaterPS.isPlaying && boat.bodyWaterPS.emission.rateOverTime.constant > 28, "spray grows with speed");
        Assert.Equal(1, Find("Water").GetComponent<Water2D>().m_DragFactor);
        Assert.True(Heard("play player_boat_engine_power_up") && Heard("play player_boat_engine_high_speed"));

        // At x 44 the boat is on the cloud road and plays cloud particles. At 51 it has left the
        // road, and a cloud_cross_nor_ variant has played.
        DriveTo(Right, go, 44);
        Assert.True(boat.bodyCloudPS.isPlaying && boat.dropCloudPS.isPlaying, "on the cloud road");
        Assert.True(Heard("play cloud_cross"));
        DriveTo(Right, go, 51);
        Assert.False(boat.bodyCloudPS.isPlaying, "off the cloud road");
        Assert.Contains(Sounds, s => s.StartsWith("play cloud_cross_nor_"));

        // After 1.2 s of coasting the propeller and tail water stop and the tilt drops below 1
        // degree.
        Engine.FingerUp();
        Run(1.2f);
        Assert.Equal(PoliceBoat.DriveState.Inertia, boat._DriveState);
        Assert.False(boat.propellerAnim.enabled || boat.tailWaterPS.isPlaying);
        Assert.True(go.transform.eulerAngles.z < 1, "levels out: " + go.transform.eulerAngles.z);
        Assert.True(Heard("play player_boat_engine_power_down"));
    }

    [Fact]
    public void Submarine_SwimsTowardFingerGlidesToStop()
    {
        // The finger is held 600 px right of and 300 px above the submarine's screen point. In 1.5
        // s the submarine swims more than 4 right and 1.5 up.
        LevelUnderPlayer("e_05", 10.5f);
        var go = Find("PoliceSubmarine");
        var sub = go.GetComponent<PoliceSubmarine>();
        var body = go.GetComponent<Rigidbody2D>();
        Vector2 p0 = go.transform.position;

        Engine.FingerDown(ScreenOf(go) + new Vector2(600, 300));
        Run(1.5f);
        Vector2 p1 = go.transform.position;
        Assert.True(p1.x > p0.x + 4 && p1.y > p0.y + 1.5f, "swims up and right: " + p1);
        Assert.Equal(PoliceSubmarine.DriveState.Move, sub._DriveState);
        Assert.Equal("kaiche", Anim("DinosaurPolice"));
        float v1 = body.velocity.magnitude;

        // On release the state becomes Brake with drag 3. Within 1 s the speed falls below a third
        // of v1, so a v1 of 6 must drop under 2.
        Engine.FingerUp();
        Run(1);
        Assert.Equal(PoliceSubmarine.DriveState.Brake, sub._DriveState);
        Assert.Equal(3, body.drag);
        Assert.Equal("huxi", Anim("DinosaurPolice"));
        Assert.True(body.velocity.magnitude < v1 / 3, "glides to a stop");
    }

    [Fact]
    public void Hovercraft_SteeredFromCarOnBoard()
    {
        // The car is driven to 80 and left for 1 s, after which it is on board the hovercraft.
        LevelUnderPlayer("e_02", 7);
        var car = Find("PoliceCar");
        var pc = car.GetComponent<PoliceCar>();
        var hover = Find("Hovercraft");
        DriveTo(Right, car, 80);
        Engine.FingerUp();
        Run(1);
        Assert.True(pc.onBoard);

        // Steered even while the car itself has no control (the unlock lock), carrying the car.
        pc._ControlState = PoliceCar.ControlState.LoseControl;
        // Holding Left for 0.5 s moves the hovercraft 1.2 to 1.6 left, and the car moves by the
        // same amount within 0.01.
        float h0 = X(hover), c0 = X(car);
        Engine.FingerDown(Left);
        Run(0.5f);
        Assert.InRange(X(hover) - h0, -1.6f, -1.2f);
        Assert.InRange(X(car) - c0, X(hover) - h0 - 0.01f, X(hover) - h0 + 0.01f);
        Engine.FingerUp();
        Engine.Frame();
        // h1 is taken one frame after release, and the hovercraft then holds exactly still.
        float h1 = X(hover);
        Run(0.5f);
        Assert.Equal(h1, X(hover));

        // Driven off with the finger still down: the hovercraft stops, and taps no longer steer it.
        pc._ControlState = PoliceCar.ControlState.PlayerControl;
        // Driving 10 past the hovercraft takes the car off it. Afterwards the hovercraft's
        // direction is None and a 0.3 s hold of Left does not move it.
        DriveTo(Right, car, X(hover) + 10);
        Assert.False(pc.onBoard);
        Engine.FingerUp();
        Run(1);
        Assert.False(pc.onBoard);
        Assert.Equal(Hovercraft.MoveDirection.None, hover.GetComponent<Hovercraft>()._MoveDirection);
        float h2 = X(hover);
        Hold(Left, 0.3f);
        Assert.Equal(h2, X(hover));
    }

    [Fact]
    public void Henchman_TapCuffsFliesIntoPackageCounts()
    {
        // The car is driven to 20 and parked for 1 s, so the fingertip over Henchman2 has grown in
        // before any catch is counted.
        LevelUnderPlayer("e_01", 7);
        var car = Find("PoliceCar");
        DriveTo(Right, car, 20);
        Engine.FingerUp();
        Run(1);
        var fry = Find("Henchman2");
        var bandit = fry.GetComponent<FirstBanditFry>();
        var tip = bandit.fingertip;
        Assert.Equal(fry.transform.position.x, X(tip.gameObject), 2);
        Assert.True(tip.transform.localScale.x > 0.9f, "tip grown in");
        Assert.Equal(0, App.MgrData.fryNumber);

        // A tap counts the catch in the same frame and switches the dinosaur to kaichekaixin.
        Tap(fry);
        Assert.Equal(1, App.MgrData.fryNumber);
        Assert.Equal("kaichekaixin", Anim("DinosaurPolice"));
        Run(0.1f);
        // At 0.1 s the tip is mid-fade, with alpha between 0.3 and 0.9. By 0.45 s it is destroyed,
        // which the check sees through Unity's == null, and the handcuffs are unparented and
        // shown.
        Assert.InRange(Alpha(tip.finger), 0.3f, 0.9f);
        Run(0.35f);
        Assert.True(tip == null, "finger tip faded and gone");
        Assert.Null(bandit.handcuffs.transform.parent);
        Assert.True(Alpha(bandit.handcuffs) > 0.9f, "handcuffs shown");

        // 1.7 s later the henchman sits under Package within 0.2, its child object is hidden and
        // indextouch has played. After 1.1 s more it is destroyed, and the count is still 1.
        Run(1.7f);
        var package = Find("Package");
        Assert.Same(package.transform, fry.transform.parent);
        Assert.True(Vector2.Distance(fry.transform.position, package.transform.position) < 0.2f);
        Assert.False(bandit.childObject.activeSelf);
        Assert.True(Heard("play indextouch"));
        Run(1.1f);
        Assert.True(fry == null, "gone into the car");
        Assert.Equal(1, App.MgrData.fryNumber);
    }

    [Fact]
    public void Boss_BumpsThrowOutTapCounts()
    {
        // The car is driven to 70, and then frames run, at most 250, with Right still held until
        // the boss leaves BanditCar.
        LevelUnderPlayer("e_01", 7);
        var car = Find("PoliceCar");
        var boss = Find("Boss");
        DriveTo(Right, car, 70);
        Sounds.Clear();
        for (int i = 0; i < 250 && boss.transform.parent.name == "BanditCar"; i++)
            Engine.Frame();
        Engine.FingerUp();
        Assert.Equal("FallPosition", boss.transform.parent.name);
        // Three m_en_ sounds come before the boss is out, and the bumps keep the car short of 84.
        Assert.Equal(3, Sounds.Count(s => s.StartsWith("play m_en_")));
        Assert.True(X(car) < 84, "knocked back by the bumps");

        Run(1);
        Assert.Equal("yun2", Anim("BossSkeleton"));
        // The boss lands at x 80 to one decimal, showing yun2.
        Assert.Equal(80, X(boss), 1);
        // A tap counts the boss at once. After 2.1 s it is under Package, and 1 s later it has
        // been destroyed.
        Tap(boss);
        Assert.Equal(1, App.MgrData.bossNumber);
        Run(2.1f);
        Assert.Same(Find("Package").transform, boss.transform.parent);
        Assert.True(Heard("play indextouch"));
        Run(1);
        Assert.True(boss == null, "gone into the car");
    }

    [Fact]
    public void Car_TapAgainstMotionBrakesNotReverses()
    {
        // The car drives right for 1.5 s and is released for one frame, and then Sounds is
        // cleared. The first frame of the Left press gives Brake and a cartoon_brake_ sound.
        LevelUnderPlayer("e_01", 7);
        var car = Find("PoliceCar");
        var pc = car.GetComponent<PoliceCar>();
        var body = car.GetComponent<Rigidbody2D>();
        Engine.FingerDown(Right);
        Run(1.5f);
        Engine.FingerUp();
        Engine.Frame();
        Sounds.Clear();

        Engine.FingerDown(Left);
        Engine.Frame();
        Assert.Equal(PoliceCar.DriveState.Brake, pc._DriveState);
        Assert.Contains(Sounds, s => s.StartsWith("play cartoon_brake_"));
        for (int i = 0; i < 50; i++)
        {
            Engine.Frame();
            Assert.True(body.velocity.x > -0.1f, "brakes, does not reverse");
        }
        Assert.True(pc.frontWheel.freezeRotation && pc.backWheel.freezeRotation, "wheels lock after 0.2 s");
        Engine.FingerUp();
        Engine.Frame();

        // Slow now: the same tap drives left.
        float x0 = X(car);
        Engine.FingerDown(Left);
        Run(0.5f);
        Assert.Equal(PoliceCar.DriveState.LeftMove, pc._DriveState);
        Assert.True(X(car) < x0 - 1 && body.velocity.x < -2, "drives left");
    }

    [Fact]
    public void Car_TapOnUiOrClickObjectDoesNotSteer()
    {
        LevelUnderPlayer("e_01", 7);
        var car = Find("PoliceCar");
        var pc = car.GetComponent<PoliceCar>();
        float x0 = X(car);
        // After the intro the car is in Brake. A tap on GuideButton neither moves it, to two
        // decimals, nor changes that state.
        Tap(Find("GuideButton"));
        Run(0.5f);
        Assert.Equal(x0, X(car), 2);
        Assert.Equal(PoliceCar.DriveState.Brake, pc._DriveState);

        DriveTo(Right, car, 14);
        Engine.FingerUp();
        Run(1.5f);
        float x1 = X(car);
        // The coin box must be on screen and right of the car, where a steering tap would drive
        // right. The tap leaves the car coasting in place.
        var box = Find("CoinBox");
        Assert.True(ScreenOf(box).x < Screen.width && ScreenOf(box).x > ScreenOf(car).x);
        Tap(box);
        Run(0.5f);
        Assert.Equal(x1, X(car), 2);
        Assert.Equal(PoliceCar.DriveState.Inertia, pc._DriveState);
    }

    [Fact]
    public void Boat_CloudModeTailAndIntoWaterTrigger()
    {
        LevelUnderPlayer("e_04", 10);
        var go = Find("PoliceBoat");
        var boat = go.GetComponent<PoliceBoat>();

        // On a cloud (as the rainbow road leaves it) the boat trails cloud and does not nose up.
        boat._DriveMode = PoliceBoat.DriveMode.OnCloud;
        Engine.FingerDown(Right);
        Run(1);
        Assert.True(boat.tailCloudPS.isPlaying);
        Assert.False(boat.tailWaterPS.isPlaying);
        Assert.True(go.transform.eulerAngles.z < 1 || go.transform.eulerAngles.z > 359);

        // Falling back into the water: angry dinosaur, water mode, 0.6 s without control.
        var into = Find("IntoWaterTrigger");
        // IntoWaterTrigger is moved 4 ahead of the boat, and frames run, at most 100, until player
        // control is lost.
        into.transform.position = new Vector3(X(go) + 4, 0, 0);
        for (int i = 0; i < 100 && boat._ControlState == PoliceBoat.ControlState.PlayerControl; i++)
            Engine.Frame();
        Assert.Equal(PoliceBoat.ControlState.LoseControl, boat._ControlState);
        Assert.Equal(PoliceBoat.DriveMode.OnWater, boat._DriveMode);
        Assert.Equal("kaicheshengqi", Anim("DinosaurPolice"));
        // Control is still lost at 0.5 s and back at 0.7 s, so the lockout ends in between. The
        // boat is then coasting with its rotation frozen.
        Run(0.5f);
        Assert.Equal(PoliceBoat.ControlState.LoseControl, boat._ControlState);
        Run(0.2f);
        Assert.Equal(PoliceBoat.ControlState.PlayerControl, boat._ControlState);
        Assert.Equal(PoliceBoat.DriveState.Inertia, boat._DriveState);
        Assert.True(go.GetComponent<Rigidbody2D>().freezeRotation, "kept upright");
    }

    [Fact]
    public void Boat_OutOfWaterAndBack_SplashesAndWaterDrag()
    {
        // The intro is run for only 0.1 s to show that the boat's first entry into the water is
        // silent. The full 10 s then follow.
        LevelUnderPlayer("e_04", 0.1f);
        Assert.False(Heard("play drop_water_soft"), "the first entry is silent");
        Run(10);
        var go = Find("PoliceBoat");
        var water = Find("Water").GetComponent<Water2D>();
        Assert.Equal(1, water.m_DragFactor);

        Sounds.Clear();
        // The boat is lifted to y 3. It makes no splash for 0.2 s, then splashes with body spray
        // within 100 frames.
        go.transform.position = new Vector3(X(go), 3, 0);
        Run(0.2f);
        Assert.False(Heard("play drop_water_soft"));
        for (int i = 0; i < 100 && !Heard("play drop_water_soft"); i++)
            Engine.Frame();
        Assert.True(Heard("play drop_water_soft"), "falling back in splashes");
        Assert.True(go.GetComponent<PoliceBoat>().bodyWaterPS.isPlaying);
        // Half a second after the splash the water's drag factor is 6, and 1 s later it is back to
        // 1.
        Run(0.5f);
        Assert.Equal(6, water.m_DragFactor);
        Run(1);
        Assert.Equal(1, water.m_DragFactor);
    }

    [Fact]
    public void DinosaurPolice_ReactionHoldsThenReturnsToIdle()
    {
        // Drive, Happy and Anger are called in one frame, and kaichekaixin stays: the later Anger
        // does not replace the Happy reaction. After 2.1 s the dinosaur returns to kaiche.
        var dino = PoliceAt(0).GetComponentInChildren<DinosaurPolice>();
        Engine.Frame();
        dino.DinosaurDrive();
        dino.DinosaurHappy();
        dino.DinosaurAnger();
        Assert.Equal("kaichekaixin", dino._SA.AnimationName);
        Run(2.1f);
        Assert.Equal("kaiche", dino._SA.AnimationName);

        // A hit interrupts any reaction.
        dino.DinosaurAnger();
        dino.DinosaurBeHit();
        Assert.Equal("zhuang", dino._SA.AnimationName);
        Run(1);
        Assert.Equal("kaiche", dino._SA.AnimationName);
    }

    [Fact]
    public void BanditCar_BossOutOnHitNumberthBumpOnly_CaughtOnlyAfterAndOnce()
    {
        var police = PoliceAt(1);
        // The 3 passed here matches the third bump, which throws the boss out.
        var banditCar = Scenes.BanditCarWithBoss<FirstBanditBoss>(6, 0, 3, (b, drive, thrown, fall) =>
        {
            b.childSkeleton = drive;
            b.fallPosition = fall;
        });
        var boss = banditCar.boss;
        Engine.Frame();
        // Each Bump moves the police to x 3 for one frame and back to 1, giving one contact per
        // call.
        void Bump()
        {
            police.transform.position = new Vector3(3, 0, 0);
            Engine.Frame();
            police.transform.position = new Vector3(1, 0, 0);
            Engine.Frame();
        }

        // Taps before the boss is thrown out do not count.
        Tap(boss);
        Assert.Equal(0, App.MgrData.bossNumber);
        Bump();
        Assert.Equal("beizhuang", Anim("BossSkeleton"));
        Bump();
        Assert.Same(banditCar.transform, boss.transform.parent);
        Tap(boss);
        Assert.Equal(0, App.MgrData.bossNumber);

        // On the third bump the boss goes to FallPosition and shows yun2 after 1.2 s. A further
        // bump does not change that animation.
        Bump();
        Assert.Equal("FallPosition", boss.transform.parent.name);
        Run(1.2f);
        Assert.Equal("yun2", Anim("BossSkeleton"));
        Bump();
        Assert.Equal("yun2", Anim("BossSkeleton"));

        // Two taps on the thrown-out boss count only once.
        Tap(boss);
        Tap(boss);
        Assert.Equal(1, App.MgrData.bossNumber);
    }

    [Fact]
    public void Henchman_CountsOnce()
    {
        // The police is placed at x -5, away from the henchman at 5.
        PoliceAt(-5);
        var fry = Scenes.Henchman<FourthBanditFry>(5, 0, (b, sa, tip) =>
        {
            b.childSkeleton = sa;
            b.fingertip = tip;
        });
        Run(0.5f);
        // After 0.5 s the first tap counts at once.
        Tap(fry.gameObject);
        Assert.Equal(1, App.MgrData.fryNumber);
        // The body under it still has its collider; the catch counts once.
        Tap(fry.gameObject);
        Run(0.5f);
        Tap(fry.gameObject);
        Assert.Equal(1, App.MgrData.fryNumber);
    }
}
