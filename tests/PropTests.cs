/*
 * Runs the level props in loaded scenes and checks them through sound entries, parents, body
 * types, positions and particle states. Each test loads a scene, then either places a
 * Police-tagged body with Cop, moves the level vehicle with Go, or points the camera with Cam or
 * Follow, and advances time with Run while tapping objects with Tap. Played, Count and Order all
 * read the shared Sounds log, whose entries are strings such as "play name" or "stop name".
 * Several tests clear Sounds right after a Load so that later counts and orders see only that
 * scene's sounds.
 */
using System.Linq;
using Spine.Unity;
using UnityEngine;
using Xunit;

/// <summary>
/// The level props, met in the example's level scenes by a "Police"-tagged body of the
/// test's own (or the level's vehicle where the prop talks to it), or tapped as a player would.
/// </summary>
public class PropTests : GameTest
{
    /// <summary>A "Police"-tagged 2x2 body without gravity at (x, y), moving right at vx.</summary>
    static Rigidbody2D Cop(float x, float vx = 10, float y = 0)
    {
        // The box is 2 by 2, centred at (x, y), and gets the "Police" tag, so the level's triggers
        // react to it as they would to the police vehicle.
        var b = Build.Body(Build.Box("Cop", x, y, 2, 2, null, "Police", true));
        // Only the x velocity is set. With vx 0 the body stays wherever At puts it, which tests
        // use to park it beside a trigger.
        b.velocity = new Vector2(vx, 0);
        return b;
    }

    /// <summary>The level camera follows t (the intro's pan no longer moves it).</summary>
    static void Follow(Component t)
    {
        // Setting both target and isFollow hands the camera to this body. Tests that drive past
        // props off the start screen depend on it.
        var f = Camera.main.GetComponent<Camera2DFollow>();
        f.target = t.transform;
        f.isFollow = true;
    }

    /// <summary>Puts the camera over (x, y); it holds until the intro's pan starts at 0.5 s.</summary>
    static void Cam(float x, float y) => Camera.main.transform.position = new Vector3(x, y, -10);

    /// <summary>
    /// z is forced to 0 to keep the object on the 2D plane. Moving the transform teleports a body
    /// without changing its velocity, so a moving cop keeps moving from the new spot.
    /// </summary>
    static void At(Component c, float x, float y = 0) => c.transform.position = new Vector3(x, y, 0);

    /// <summary>Puts a level vehicle at x moving at vx (the snowmobile with its track).</summary>
    static void Go(GameObject v, float x, float vx)
    {
        // ski is null for vehicles without a PoliceSkiCar, such as the boat. In that case only the
        // root body is moved.
        var ski = v.GetComponent<PoliceSkiCar>();
        // dx comes from the root alone, and the root and the track wheel are shifted by the same
        // amount so they keep their offset. For example, a root at 10 and x 84 give dx 74 for both
        // bodies.
        float dx = x - v.transform.position.x;
        // The if (b) test uses Unity's bool conversion, so the null wheel slot is skipped when the
        // vehicle has no ski component.
        foreach (var b in new[] { v.GetComponent<Rigidbody2D>(), ski ? ski.wheelBody : null })
            if (b)
            {
                b.transform.position += new Vector3(dx, 0, 0);
                b.velocity = new Vector2(vx, 0);
            }
    }

    /// <summary>A sound whose name starts with prefix was played.</summary>
    bool Played(string prefix) => Sounds.Any(s => s.StartsWith("play " + prefix));

    /// <summary>
    /// This is an exact match, unlike Played's prefix match. A numbered variant such as name_1 is
    /// therefore not counted under name.
    /// </summary>
    int Count(string name) => Sounds.Count(s => s == "play " + name);

    /// <summary>Each sound was played, in this order.</summary>
    void Order(params string[] names)
    {
        // at starts at -1 so the first search begins at index 0, and each later search starts just
        // after the previous match. Other sounds may fall between the names, and a repeated name
        // needs two entries. For example, Sounds [play a, play c, play b] passes Order("a","b")
        // with matches at 0 and 2, but fails Order("b","c") because no c follows index 2.
        int at = -1;
        foreach (var n in names)
        {
            at = Sounds.IndexOf("play " + n, at + 1);
            Assert.True(at >= 0, "no 'play " + n + "' in order in " + string.Join(",", Sounds));
        }
    }

    /// <summary>
    /// Reads the sprite's alpha, which shows which sky sprite has faded in or out.
    /// </summary>
    static float Alpha(string name) => Find(name).GetComponent<SpriteRenderer>().color.a;

    [Fact]
    public void CollectByTapping_CoinBoxParachutePearlFlotsam()
    {
        // Tapping the coin box opens it. After 1.5 s its head is shown, each coin sits under
        // Package, and get_award has played three times, after the box sound.
        Load("e_01");
        Cam(28, 2);
        var box = Find("CoinBox").GetComponent<CoinBox>();
        Tap(box.gameObject);
        Run(1.5f);
        Assert.True(box.boxHead.activeSelf);
        Assert.All(box.myCoins, c => Assert.Equal("Package", c.transform.parent.name));
        Assert.Equal(3, Count("get_award"));
        Order("wood_metal_box", "get_award");

        // A tap cuts the parachute, and within 4 s the box falls hard, opens and awards, with the
        // sounds in that order.
        Load("e_02");
        Sounds.Clear();
        Cam(50, 3);
        Tap(Find("Parachute"));
        Run(4);
        Order("break_parachute", "fall_box_hard", "open_box", "get_award");

        Load("e_05");
        Sounds.Clear();
        // A still cop at 54 keeps the conch open. The pearl is spawned at runtime as a clone, so
        // it is looked up only after 0.5 s.
        Follow(Cop(54, 0, -1));
        Run(0.5f);
        var pearl = Find("Pearl(Clone)");
        Tap(pearl);
        Run(1.2f);
        Assert.Equal("Package", pearl.transform.parent.name);
        Order("shell_open", "perle", "get_award");

        Load("e_04");
        Sounds.Clear();
        Cam(33, 1);
        // Both props are tapped in the same frame, so the bottle and the wood run side by side.
        GameObject bottle = Find("Bottle"), wood = Find("Wood");
        Tap(bottle);
        Tap(wood);
        Run(0.5f);
        // The wood's first child is the visible log. A local y above 3 after 0.5 s means it
        // hopped, and 2.5 s later it has settled near 0 with the root near the surface.
        var log = wood.transform.GetChild(0);
        Assert.True(log.localPosition.y > 3, "wood hops up");
        Run(2.5f);
        Assert.InRange(log.localPosition.y, -0.2f, 0.2f);
        Assert.InRange(wood.transform.position.y, -0.15f, 0.05f);
        Assert.Equal("Package", bottle.transform.parent.name);
        // A second tap on the floating wood makes it hop again, so the wood prop reacts to more
        // than one tap.
        Tap(wood);
        Run(0.5f);
        Assert.True(log.localPosition.y > 3, "floating wood hops again");
        // The two Order calls each start again from the beginning of Sounds. drop_wood_into_water
        // and get_award must each follow water_battle, but their order relative to each other is
        // left open.
        Order("water_battle", "drop_wood_into_water");
        Order("water_battle", "get_award");
    }

    [Fact]
    public void TapRules_CoinBoxAndParachuteOnce_PearlOnlyWhileTheConchIsOpen()
    {
        // Two taps on the parachute with no frame between them still give a single
        // break_parachute.
        Load("e_02");
        Cam(50, 3);
        Tap(Find("Parachute"));
        Tap(Find("Parachute"));
        Assert.Equal(1, Count("break_parachute"));

        Load("e_01");
        Cam(28, 2);
        var box = Find("CoinBox");
        // The second tap on the coin box comes 0.3 s in, while the box is already opening. It adds
        // no box sound and no extra awards.
        Tap(box);
        Run(0.3f);
        Tap(box);
        Run(1.5f);
        Assert.Equal(1, Count("wood_metal_box"));
        Assert.Equal(3, Count("get_award"));

        Load("e_05");
        Sounds.Clear();
        // A still cop at 40 leaves the conch shut. The pearl tap then neither plays perle nor
        // moves the pearl out of ClonePoint.
        var cop = Cop(40, 0, -1);
        Follow(cop);
        Run(0.2f);
        var pearl = Find("Pearl(Clone)");
        Tap(pearl);
        Run(1.2f);
        Assert.False(Played("perle"));
        Assert.Equal("ClonePoint", pearl.transform.parent.name);
        // Moving the cop to 54 and back to 40 opens the conch and shuts it again. The failed tap
        // that follows shows the open state is not latched.
        At(cop, 54, -1);
        Run(0.2f);
        At(cop, 40, -1);
        Run(0.2f);
        Tap(pearl);
        Assert.False(Played("perle"), "shut again when the police left");
        // Back at 54 the conch opens again, and the same pearl now answers a tap in the same
        // frame.
        At(cop, 54, -1);
        Run(0.2f);
        Tap(pearl);
        Assert.True(Played("perle"));
    }

    [Fact]
    public void ParachuteLandedUncutOpensOnlyOnATap()
    {
        // The camera follows a cop parked above the drop zone, and nothing is tapped. The box
        // comes down soft on its own, and only a later tap on BoxTrigger breaks the chute and
        // opens the box.
        Load("e_02");
        Follow(Cop(46, 0, 1));
        var trigger = Find("BoxTrigger");
        Run(3);
        Assert.True(trigger.transform.position.y < 0, "falls while on screen");
        Order("fall_box_soft");
        Assert.False(Played("break_parachute") || Played("open_box"));
        Tap(trigger);
        Run(1.5f);
        Order("fall_box_soft", "break_parachute", "open_box", "get_award");
    }

    [Fact]
    public void CollectByDrivingThrough_MoneyPop()
    {
        // A cop starting at 38 at the default speed of 10 drives through the MoneyPOP props in 2
        // s. Each prop is moved under Package and hides its money, and coin_money and indextouch
        // each play once per prop.
        Load("e_01");
        Cop(38);
        Run(2);
        var money = Object.FindObjectsOfType<MoneyPOP>();
        Assert.Equal(2, money.Length);
        Assert.All(money, m => Assert.Equal("Package", m.transform.parent.name));
        Assert.All(money, m => Assert.False(m.money.activeSelf));
        Assert.Equal(2, Count("coin_money"));
        Assert.Equal(2, Count("indextouch"));
    }

    [Fact]
    public void BreakObstacles_PaperBoxesDropStonesWoodStoneWoodBox()
    {
        // A cop from 45 knocks the paper boxes past x 49 and drops the road stones below y -2,
        // with Stone3 left at x scale 1.1.
        Load("e_01");
        Cop(45);
        var stone = Find("Stone3").transform;
        Run(3.5f);
        Assert.True(Find("PaperBox1").transform.position.x > 49, "paper boxes knocked away");
        Assert.True(stone.position.y < -2, "road stones drop");
        Assert.Equal(1.1f, stone.localScale.x, 3);
        Order("crash_paper_box", "break_road");
        // FindIndex with a prefix returns the first fall_paper_box_ variant. If there is none, it
        // returns -1, which is below the crash index that Order has just proven to be at least 0,
        // so the check fails.
        Assert.True(Sounds.IndexOf("play crash_paper_box") < Sounds.FindIndex(s => s.StartsWith("play fall_paper_box_")), "a box lands after the crash");

        Load("e_02");
        var wood = Find("Wood").GetComponent<KnockWood>();
        var barrier = Find("StoneBarrier").GetComponent<KnockStone>();
        var boxes = Find("WoodBoxes").GetComponent<KnockWoodBox>();
        Cop(38);
        Run(4);
        // Broken pieces switch to dynamic bodies. The slow-hit test below shows them staying
        // kinematic when no break happens.
        Assert.All(wood.woods, w => Assert.Equal(RigidbodyType2D.Dynamic, w.bodyType));
        Assert.False(barrier.barrier.activeSelf);
        Assert.Equal(RigidbodyType2D.Dynamic, barrier.stone[0].rubble[0].bodyType);
        // Unity's overloaded == makes a destroyed Rigidbody2D compare equal to null. The box's own
        // body is gone and each piece left in it is dynamic.
        Assert.True(boxes.box.GetComponent<Rigidbody2D>() == null, "box broke on landing");
        Assert.All(boxes.box.GetComponentsInChildren<Rigidbody2D>(), p => Assert.Equal(RigidbodyType2D.Dynamic, p.bodyType));
        Assert.True(Played("crash_wood_rod_"));
        Order("crush_stone", "crush_wood");
    }

    [Fact]
    public void StoneBarrierAndWoodBreakOnlyWhenHitFastEnough()
    {
        // At speed 3 the wood stays kinematic and its trigger stays active. Moving the cop back to
        // 36 at speed 5 then breaks it, so the break speed lies above 3 and at most 5.
        Load("e_02");
        var wood = Find("Wood").GetComponent<KnockWood>();
        var barrier = Find("StoneBarrier").GetComponent<KnockStone>();
        var cop = Cop(37, 3);
        Run(1.5f);
        Assert.Equal(RigidbodyType2D.Kinematic, wood.woods[0].bodyType);
        Assert.True(wood.Trigger.activeSelf);
        At(cop, 36);
        cop.velocity = new Vector2(5, 0);
        Run(0.8f);
        Assert.Equal(RigidbodyType2D.Dynamic, wood.woods[0].bodyType);

        // At 55, after a run at speed 5, the stone barrier only plays squeezing_wood. Its barrier
        // stays active and its rubble stays kinematic.
        At(cop, 55);
        Run(0.6f);
        Assert.True(Played("squeezing_wood"));
        Assert.False(Played("crush_stone"));
        Assert.True(barrier.barrier.activeSelf);
        Assert.Equal(RigidbodyType2D.Kinematic, barrier.stone[0].rubble[0].bodyType);
    }

    [Fact]
    public void Balloons_TapBurstsPoliceCutsTheLine()
    {
        // Tapping the balloon body plays the burst sound in the same frame.
        Load("e_01");
        Cam(56, 3);
        Tap(Find("BalloonBody"));
        Assert.True(Played("burst_balloon_"));
        Run(0.5f);
        // GameObject.Find returns only active objects, so null means the balloon was destroyed or
        // deactivated.
        Assert.True(GameObject.Find("Balloon") == null, "burst balloon is gone");

        // The level is reloaded so this case starts from an intact balloon. A cop driving through
        // cuts the line, which disables the hinge, removes BalloonLine and clears the balloon
        // within 5 s.
        Load("e_01");
        var hinge = Find("BalloonBody").GetComponent<HingeJoint2D>();
        Cop(54);
        Run(0.3f);
        Assert.False(hinge.enabled);
        Assert.True(GameObject.Find("BalloonLine") == null, "line trigger off");
        Order("break_balloon_line");
        Run(5);
        Assert.True(GameObject.Find("Balloon") == null, "cut balloon is gone after 5 s");
    }

    [Fact]
    public void Snow_ParticlesTraceSnowballsSnowman()
    {
        // Seeding Random and giving the Spine animation a 1 s length with a jump event at 0.3 s
        // make the snowball and snowman timing repeat from run to run. Both are set before the
        // scene loads.
        Random.InitState(3);
        Spine.SkeletonDataHost.SetDuration("animation", 1);
        Spine.SkeletonDataHost.AddEvent("animation", 0.3f, "jump");
        Load("e_03");
        // The snowmobile starts at x 4 moving at 10. Go moves its track body with it.
        Go(Find("PoliceSkiCar"), 4, 10);
        var snow = Find("Snow").GetComponent<ParticleSystem>();
        var pool = Find("SmallSnowBall").GetComponent<SmallSnowBall>().snowBalls;
        Run(0.3f);
        Assert.True(snow.isPlaying);
        Run(1.1f);
        // By 1.4 s the car has left the snow patch and the spray has stopped, with the trace back
        // at y scale 1.
        Assert.False(snow.isPlaying, "stops once the car is out");
        Assert.Equal(1, Find("TraceBack").transform.localScale.y);
        Run(2);
        Assert.True(Played("snow_slide") && Played("crash_snowball_metal_"), "snowball bursts on the car");
        Run(2.5f);
        // At least 3 distinct x positions among the pooled snowballs show that they fall at varied
        // spots rather than from one point.
        Assert.True(pool.Select(b => b.transform.position.x).Distinct().Count() >= 3, "snowballs fall across the zone");
        Assert.True(Played("crash_snowball_floor_"));
        Run(1.5f);
        Assert.Equal("animation", Find("SnowmanSkeleton").GetComponent<SkeletonAnimation>().AnimationName);
        Assert.True(Played("snowman_"));
    }

    [Fact]
    public void Rides_RingRoadCableCarRainbowCloudRoadCloudBarrier()
    {
        // Placed at 84 moving at 8, the snowmobile boards the cable car and is parented under
        // TelpherBox within 0.5 s. Two seconds later it is released with player control and the
        // camera following, the box is turned to about 55.5 degrees, and the front obstacle is
        // gone.
        Load("e_03");
        var car = Find("PoliceSkiCar");
        var ski = car.GetComponent<PoliceSkiCar>();
        var box = Find("TelpherBox").transform;
        Go(car, 84, 8);
        Run(0.5f);
        Assert.Equal(box, car.transform.parent);
        Run(2);
        Assert.Null(car.transform.parent);
        Assert.Equal(PoliceSkiCar.ControlState.PlayerControl, ski._ControlState);
        Assert.True(Camera.main.GetComponent<Camera2DFollow>().isFollow);
        Assert.Equal(55.5f, box.eulerAngles.z, 1);
        Assert.True(GameObject.Find("TelpherFrontObstacle") == null);
        Order("cable_car");

        // At 125 the car enters the ring road, and the system takes control within 0.3 s. Then the
        // front ring becomes a trigger drawn at sorting order 200, the back ring stays solid, and
        // the wheel's gravity scale is 2.
        Go(car, 125, 10);
        Run(0.3f);
        Assert.Equal(PoliceSkiCar.ControlState.SystemControl, ski._ControlState);
        Run(0.9f);
        Assert.True(Find("RingFrontTerrain").GetComponent<Collider2D>().isTrigger);
        Assert.Equal(200, Find("RingFrontTerrain").GetComponent<Renderer>().sortingOrder);
        Assert.False(Find("RingBackTerrain").GetComponent<Collider2D>().isTrigger);
        Assert.Equal(2, ski.wheelBody.gravityScale);
        Order("montagne_russe");

        Load("e_04");
        // In e_04 a still cop at 42 rests on the cloud road, and within 0.5 s the road's local y
        // and the cloud front both dip.
        var cop = Cop(42, 0);
        var road = Find("CloudRoadCollision").transform;
        var front = Find("CloudFront").transform;
        Run(0.5f);
        Assert.True(road.localPosition.y < -0.05f, "cloud road bobs");
        Assert.True(front.position.y < 0.9f, "cloud dips under the boat");
        // At 51 the barriers stand at local y 0, -1 and -2 for Barrier1 to Barrier3. At 55.5
        // Barrier3 rises to 1.2 and the cloud burst plays.
        At(cop, 51);
        Run(0.7f);
        for (int i = 0; i < 3; i++)
            Assert.Equal(-i, Find("Barrier" + (i + 1)).transform.localPosition.y, 2);
        At(cop, 55.5f);
        Run(0.1f);
        Assert.Equal(1.2f, Find("Barrier3").transform.localPosition.y, 2);
        Assert.True(Find("CloudBurst").GetComponent<ParticleSystem>().isPlaying);
        At(cop, 59.5f);
        Run(0.1f);
        Find("BarrierShowTrigger");
        Order("cloud_crush_door");
        // The cop is removed before the boat's part of the test.
        Object.Destroy(cop.gameObject);

        var boat = Find("PoliceBoat").GetComponent<PoliceBoat>();
        var lead = Find("LeadPoint1");
        // Placed at 79.5 moving at 8, the boat switches to rainbow mode within 0.5 s while
        // LeadPoint1 paints ahead past x 85. After 2 s more it is back on water with player
        // control.
        Go(boat.gameObject, 79.5f, 8);
        Run(0.5f);
        Assert.Equal(PoliceBoat.DriveMode.OnRainbow, boat._DriveMode);
        Assert.True(lead.transform.position.x > 85, "rainbow painted ahead");
        Run(2);
        Assert.Equal(PoliceBoat.ControlState.PlayerControl, boat._ControlState);
        Assert.Equal(PoliceBoat.DriveMode.OnWater, boat._DriveMode);
        Run(1);
        // One second later the cloud front is back at y 1, the lead point is reset to its parent's
        // origin with trail time 0, and rainbow has played only once.
        Assert.Equal(1, front.position.y, 2);
        Assert.Equal(Vector3.zero, lead.transform.localPosition);
        Assert.Equal(0, lead.GetComponent<TrailRenderer>().time);
        Find("RainbowStartTrigger");
        Assert.Equal(1, Count("rainbow"));
    }

    [Fact]
    public void CableCarRidesBackFromTheRight()
    {
        // The car first rides right as in the rides test. It is then held still at 122 for 0.1 s
        // and placed at 117 moving left at -8.
        Load("e_03");
        var car = Find("PoliceSkiCar");
        var ski = car.GetComponent<PoliceSkiCar>();
        var box = Find("TelpherBox").transform;
        Go(car, 84, 8);
        Run(2.5f);
        Go(car, 122, 0);
        Run(0.1f);
        Go(car, 117, -8);
        Run(0.5f);
        // Riding back from the right, the car boards the box, loses control and has the front
        // obstacle shown.
        Assert.Equal(box, car.transform.parent);
        Assert.Equal(PoliceSkiCar.ControlState.LoseControl, ski._ControlState);
        Assert.True(Find("TelpherFrontObstacle").activeSelf);
        Run(2);
        // After 2 s it is free with player control, the box has turned back to about 0.5 degrees,
        // the back obstacle is gone, and cable_car has played twice in total.
        Assert.Null(car.transform.parent);
        Assert.Equal(PoliceSkiCar.ControlState.PlayerControl, ski._ControlState);
        Assert.Equal(0.5f, box.eulerAngles.z, 1);
        Assert.True(GameObject.Find("TelpherBackObstacle") == null);
        Find("TelpherLeftTrigger");
        Assert.Equal(2, Count("cable_car"));
    }

    [Fact]
    public void SeaLife_CrabCuttlefishSmallFishTortoiseSmallBoat()
    {
        // Seed 1 fixes the random swims. Fish start positions are taken before anything moves, so
        // each fish can later be shown to have moved more than 0.3.
        Random.InitState(1);
        Load("e_05");
        var fishes = Object.FindObjectsOfType<SmallFish>();
        var starts = fishes.Select(f => f.transform.position).ToArray();
        var crab = Find("CrabSkeleton").GetComponent<SkeletonAnimation>();
        GameObject ink = Find("Cuttlefish"), tortoise = Find("Tortoise"), boat = Find("SmallBoat");
        // A cop moving right at 5 from 18, with the camera following, sees the crab go through
        // youkan2, daiji2 and daiji while rising above y -4.5. Over the same time the tortoise
        // leaves x 62 and the small boat passes 30.5.
        var cop = Cop(18, 5, -2);
        Follow(cop);
        Run(1);
        Assert.Equal("youkan2", crab.AnimationName);
        Run(1.5f);
        Assert.Equal("daiji2", crab.AnimationName);
        Assert.True(Find("CrabBody").transform.position.y > -4.5f, "crab came up");
        Run(2);
        Assert.Equal("daiji", crab.AnimationName);
        Order("underwater_crab_1", "underwater_crab_5");
        for (int i = 0; i < fishes.Length; i++)
            Assert.True((starts[i] - fishes[i].transform.position).magnitude > 0.3f, "fish swim");
        Assert.NotEqual(62f, tortoise.transform.position.x);
        Assert.True(boat.transform.position.x > 30.5f, "boat rows");

        // The cop is parked on the cuttlefish with zero velocity. Within 1 s the cuttlefish flees
        // more than 3 right, disables its collider, plays the ink particles and switches to its
        // animation.
        float x = ink.transform.position.x;
        At(cop, x, ink.transform.position.y);
        cop.velocity = Vector2.zero;
        Run(1);
        Assert.True(ink.transform.position.x > x + 3, "cuttlefish flees");
        Assert.False(ink.GetComponent<Collider2D>().enabled);
        Assert.True(Find("Ink").GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal("animation", Find("CuttlefishSkeleton").GetComponent<SkeletonAnimation>().AnimationName);
        // The cop is then placed above the small boat at y 5 so the boat's sound follows the ink
        // sound.
        At(cop, boat.transform.position.x, 5);
        Run(1.2f);
        Order("underwater_inkfish_gush", "underwater_small_boat");
    }

    [Fact]
    public void TortoiseOnScreenUnderAMovedParentGoesTwoToFourUnits()
    {
        // The scene is built by hand: the tortoise sits under a Reef parent at x 50, so its local
        // and world positions differ.
        Random.InitState(1);
        Scenes.MainCamera(62, -3);
        var tortoise = Build.Obj("Tortoise", 62, -3, Build.Obj("Reef", 50, 0));
        tortoise.AddComponent<Tortoise>().m_View = Build.Sprite("TortoiseView", 62, -3, tortoise);
        Engine.Frame();
        var tween = tortoise.GetComponent<TweenPosition>();
        // The first tween target is kept, and frames run, at most 750, until a new target appears.
        // Its x distance from the tween start must be between 2 and 4.
        Vector3 first = tween.to;
        for (int i = 0; i < 750 && tween.to == first; i++)
            Engine.Frame();
        Assert.InRange(Mathf.Abs(tween.to.x - tween.from.x), 2, 4);
    }

    [Fact]
    public void SkyAndAmbience_SkyZonesSwapStarEyeMetroSoundsRain()
    {
        // A cop moving right from 1, followed by the camera, gives the sky its rain tint within
        // 1.5 s. Rain plays at height 13 above the boat's x.
        Load("e_04");
        var cop = Cop(1);
        Follow(cop);
        var sky = Find("Sky").GetComponent<SpriteRenderer>();
        var rain = Find("RainParticle");
        var sun = Find("Sunshine").GetComponent<ParticleSystem>();
        Run(1.5f);
        Assert.Equal(new Color(0.55f, 0.6f, 0.7f, 1), sky.color);
        Assert.True(rain.GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(new Vector3(Find("PoliceBoat").transform.position.x, 13, 0), rain.transform.position);
        // Stopped past the swap trigger, short of the rainbow road (a ride for the boat only).
        At(cop, 75);
        Run(0.2f);
        cop.velocity = Vector2.zero;
        Run(1.5f);
        // Once the cop stops past the swap trigger, the rainbow sky is fully shown, the day sky is
        // hidden and the sunshine stops.
        Assert.Equal(1, Alpha("RainbowSky"));
        Assert.Equal(0, Alpha("DaySky"));
        Assert.False(sun.isPlaying);
        // From 99 moving at 10 for 3.5 s, the cop leaves the rain zone. The rain stops, the sky
        // colour and sky sprites swap back, and the sunshine plays again.
        At(cop, 99);
        cop.velocity = new Vector2(10, 0);
        Run(3.5f);
        Assert.False(rain.GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(new Color(0.5f, 0.8f, 1, 1), sky.color);
        Assert.Equal(0, Alpha("RainbowSky"));
        Assert.Equal(1, Alpha("DaySky"));
        Assert.True(sun.isPlaying);

        Load("e_03");
        Cop(66);
        Run(0.3f);
        Assert.True(Find("Star").activeSelf);

        Load("e_05");
        // A still cop at 68 opens the eye, and moving it to 75 closes the eye again.
        cop = Cop(68, 0);
        var eye = Find("SmallEye").GetComponent<Animator>();
        Run(0.1f);
        Assert.True(eye.GetBool("isOpen"));
        At(cop, 75);
        Run(0.1f);
        Assert.False(eye.GetBool("isOpen"));

        Load("e_02");
        // A still cop at 29.5, followed by the camera, sets the metro running left of x 119 with
        // its train sound.
        Follow(Cop(29.5f, 0));
        Run(1);
        Assert.True(Find("Train").transform.position.x < 119, "metro runs");
        Assert.True(Played("train"));

        Load("e_01");
        Sounds.Clear();
        // Moving the cop from 35 to 65 starts the fountain sound and then stops it. Last with
        // EndsWith finds the latest play or stop entry for the fountain, and that entry must be
        // the stop.
        cop = Cop(35, 0);
        Follow(cop);
        Run(0.1f);
        At(cop, 65);
        Run(0.1f);
        Order("fountain");
        Assert.Equal("stop fountain", Sounds.Last(s => s.EndsWith(" fountain")));
    }

    [Fact]
    public void SkyZoneLeavesItsOwnColourAlone()
    {
        // Entering the sky zone from x 1 and then crossing back to -1 leaves the Sky's TweenColor
        // disabled both times.
        Load("e_04");
        var cop = Cop(1);
        Run(1.5f);
        var tween = Find("Sky").GetComponent<TweenColor>();
        Assert.False(tween.enabled);
        At(cop, -1);
        Run(0.5f);
        Assert.False(tween.enabled, "second pass starts no tween");
    }

    [Fact]
    public void FloatingOnWater_RisesToTheSurfaceAndRightsItself()
    {
        // The log starts above the water at y 3, tilted 40 degrees and moving right at 4. After 3
        // s it floats within 0.15 of y 0, has drifted to x 2 to 4.5, is upright within a degree
        // and is nearly still.
        Build.Box("Water", 0, -5, 20, 10, null, "Water").AddComponent<Water2D>();
        var log = Build.Box("Log", 0, 3, 2, 1);
        var body = Build.Body(log, 5);
        body.gravityScale = 1;
        var floating = log.AddComponent<FloatingObject2D>();
        floating.m_Size = new Vector2(2, 1);
        floating.m_FixRotation = true;
        log.transform.rotation = Quaternion.Euler(0, 0, 40);
        body.velocity = new Vector2(4, 0);
        Run(3);
        Assert.InRange(log.transform.position.y, -0.15f, 0.15f);
        Assert.InRange(log.transform.position.x, 2, 4.5f);
        Assert.InRange(log.transform.eulerAngles.z, 0, 1);
        Assert.InRange(body.velocity.magnitude, 0, 0.1f);
    }

    [Fact]
    public void RopeDrawnThroughItsLinks()
    {
        // The rope's line has 2 points. After Knot moves to (57, 1), the first point follows it
        // there and the second point is at (57, 5).
        Load("e_01");
        var line = Find("Rope").GetComponent<LineRenderer>();
        var knot = Find("Knot");
        Run(0.1f);
        Assert.Equal(2, line.positionCount);
        At(knot.transform, 57, 1);
        Run(0.1f);
        Assert.Equal(new Vector3(57, 1, 0), line.GetPosition(0));
        Assert.Equal(new Vector3(57, 5, 0), line.GetPosition(1));
    }
}
