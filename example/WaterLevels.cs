using UnityEngine;

/// <summary>
/// Levels 3 (snowmobile, prison in the snow), 4 (boat, bank by the water) and 5 (submarine, bank
/// under the sea): the vehicle starts left, the intro pans right, the vehicle drives itself to the
/// hand-over, then the player drives on past henchmen and the level's props to the bandit car, the
/// system move and the end. Snow props lie on a layer-8 snow ground; level 4 runs on one body of
/// water that floats the boat; the submarine swims freely.
/// </summary>
public static partial class Scenes
{
    static void Level3()
    {
        var m = Build.Obj("ThirdSceneManage", 0, 0).AddComponent<ThirdSceneManage>();
        var car = PoliceSkiCarAt(-10, 0);
        m.m_policeSkiCar = car;
        m.m_Camera = MainCamera(0, 2, car.transform);
        m.guideButton = GuideButtonAt(m.m_Camera, 15, 0);
        RouteTriggers(138, 145, out m.startFollowTrigger, out m.systemMoveTrigger,
            out m.endFollowTrigger, out m.limitCollider);
        m.prisonAnim = Skel("Prison", 20, 1, null, false);
        m.robberAnim = Robbers(m.prisonAnim.gameObject, 5);
        m.vr = Build.Sprite("PrisonVR", 20, 1);
        m.prisonLight = new TweenAlpha[4];
        for (int i = 0; i < 4; i++)
            m.prisonLight[i] = FadeTween(Build.Sprite("PrisonLight" + (i + 1), 17 + 2 * i, 5, m.prisonAnim.gameObject), 0, 1, UITweener.Style.PingPong);
        m.mS_EXP = Build.Obj("MS_EXP", 0, 0).AddComponent<MS_EXP>();
        m.mS_EXP.sceneNumber = SceneNumber.Three;
        m.mS_EXP.m_Car = car;

        // The snow the car runs on: layer 8 (where snowballs burst), tag Terrain (snow spray).
        Build.Box("SnowGround", 65, -1.5f, 170, 1, null, "Terrain", true).layer = 8;

        Henchman<ThirdBanditFry>(22, 0, (b, sa, tip) => { b.childSkeleton = sa; b.fingertip = tip; b.MoveRange = new Vector2(-4, 4); }, "Henchman1");
        Henchman<ThirdBanditFry>(56, 0, (b, sa, tip) => { b.childSkeleton = sa; b.fingertip = tip; b.MoveRange = new Vector2(-4, 4); }, "Henchman2");
        BanditCarWithBoss<ThirdBanditBoss>(76, 0, 3, (b, drive, thrown, fall) =>
        {
            b.childSkeleton_1 = drive;
            b.childSkeleton_2 = thrown;
            b.fallPosition = fall;
        });

        var prefabs = Prefabs();
        Build.Box("SnowParticles", 8, 0, 6, 20).AddComponent<SnowParticleEvent>().myPS = ParticlesAt("Snow", 8, 5, null);
        SnowTraceAt(16);
        SnowBallFallAt(26, 34, prefabs);
        SmallSnowBallsAt(44);
        Build.Box("IceTerrain", 52, -1.2f, 1, 0.6f, null, "IceTerrain", true);
        SnowmanAt(62);
        ShootingStarAt(68);
        TelpherAt(86);
        // Last before the system move: its end trigger gives the snowmobile its weight back
        // (CarHaveWeight), and with no terrain it sinks from there to the end.
        RingRoadAt(128);
    }

    static void Level4()
    {
        var m = Build.Obj("FourthSceneManage", 0, 0).AddComponent<FourthSceneManage>();
        var boat = PoliceBoatAt(-10, 0);
        m.m_policeBoat = boat;
        m.m_Camera = MainCamera(0, 2, boat.transform);
        m.guideButton = GuideButtonAt(m.m_Camera, 15, 0);
        RouteTriggers(125, 140, out m.startFollowTrigger, out m.systemMoveTrigger,
            out m.endFollowTrigger, out m.limitCollider);
        m.bankAnim = Skel("Bank", 20, 1, null, false);
        m.robberAnim = Robbers(m.bankAnim.gameObject, 5);
        m.animWaterParticles = new ParticleSystem[4];
        for (int i = 0; i < 4; i++)
            m.animWaterParticles[i] = ParticlesAt("AnimWater" + (i + 1), 17 + 2 * i, 0, m.bankAnim.gameObject);
        m.vr = Build.Sprite("BankVR", 20, 1);
        m.mS_EXP = Build.Obj("MS_EXP", 0, 0).AddComponent<MS_EXP>();
        m.mS_EXP.sceneNumber = SceneNumber.Four;
        m.mS_EXP.m_Car = boat;

        // One body of water under the whole route, its surface at y = 0.
        var water = Build.Box("Water", 65, -5, 190, 10, null, "Water");
        water.AddComponent<Water2D>();

        var rain = Build.Obj("Rain", 0, 0).AddComponent<RainParticle>();
        rain.rainTransform = ParticlesAt("RainParticle", 16, 13, rain.gameObject).transform;
        rain.m_Boat = boat.transform;
        rain.followTrigger = Build.Box("RainFollowTrigger", 16, 0, 1, 20, rain.gameObject);
        rain.stopFollowTrigger = Build.Box("RainStopTrigger", 100, 0, 1, 20, rain.gameObject);
        rain.stopFollowTrigger.SetActive(false);
        m._rainParticle = rain;

        Henchman<FourthBanditFry>(22, 0, (b, sa, tip) => { b.childSkeleton = sa; b.fingertip = tip; b._Character = FourthBanditFry.Character.Idle; }, "Henchman1");
        Henchman<FourthBanditFry>(62, 0, (b, sa, tip) =>
        {
            b.childSkeleton = sa;
            b.fingertip = tip;
            b._Character = FourthBanditFry.Character.Swimming;
            b.MoveRange = new Vector2(-4, 4);
        }, "Henchman2");
        BanditCarWithBoss<FourthBanditBoss>(70, 0, 3, (b, drive, thrown, fall) =>
        {
            b.childSkeleton = drive;
            b.fallPosition = fall;
        });

        // The sky rides on the camera; zones colour it, a pair of triggers swaps sky sets.
        var sky = Build.Sprite("Sky", 0, 2, m.m_Camera);
        sky.GetComponent<SpriteRenderer>().sortingOrder = -100;
        SkyColorAt(2, sky, new Color(0.55f, 0.6f, 0.7f, 1));
        SkyColorAt(112, sky, new Color(0.5f, 0.8f, 1, 1));
        SkySwapAt(76, 116, m.m_Camera);

        FlotsamAt("Bottle", 30, FlotsamType.Bottle);
        FlotsamAt("Wood", 36, FlotsamType.Wood);
        CloudRoadAt(44);
        CloudBarrierAt(52);
        RainbowRoadAt(80);
        Build.Box("IntoWaterTrigger", 108, 0, 1, 20);
    }

    static void Level5()
    {
        var m = Build.Obj("FifthSceneManage", 0, 0).AddComponent<FifthSceneManage>();
        var sub = Build.Box("PoliceSubmarine", -10, 0, 3, 1.5f, null, "Police", true);
        Build.Body(sub, 100);
        sub.AddComponent<PoliceSubmarine>();
        Build.Obj("Package", -10.5f, 0.8f, sub);
        DinosaurPoliceOn(sub);
        m.m_PoliceSubmarine = sub;
        m.m_Camera = MainCamera(0, 2, sub.transform);
        m.guideButton = GuideButtonAt(m.m_Camera, 15, 0);
        RouteTriggers(100, 115, out m.startFollowTrigger, out m.systemMoveTrigger,
            out m.endFollowTrigger, out m.limitCollider);
        m.endPoint = Build.Obj("EndPoint", 125, 0).transform;
        m.bankAnim = Skel("Bank", 20, 1, null, false);
        m.robberAnim = Robbers(m.bankAnim.gameObject, 5);
        m.animWaterParticles = new ParticleSystem[5];
        for (int i = 0; i < 5; i++)
            m.animWaterParticles[i] = ParticlesAt("AnimWater" + (i + 1), 16 + 2 * i, 0, m.bankAnim.gameObject);
        m.vr = Build.Sprite("BankVR", 20, 1);

        Henchman<FifthBanditFry>(22, 0, (b, sa, tip) => { b.childSkeleton = sa; b.fingertip = tip; b._Character = FifthBanditFry.Character.Stand; }, "Henchman1");
        Henchman<FifthBanditFry>(40, -1, (b, sa, tip) =>
        {
            b.childSkeleton = sa;
            b.fingertip = tip;
            b._Character = FifthBanditFry.Character.Swimming;
            b.moveRange = new Vector2(4, 1.5f);
        }, "Henchman2");
        BanditCarWithBoss<FifthBanditBoss>(80, 0, 3, (b, drive, thrown, fall) =>
        {
            b.childSkeleton_1 = drive;
            b.childSkeleton_2 = thrown;
            // Thrown out, the boss sinks to the sea floor here, then rises to (1, 8.1) above it.
            fall.position = new Vector3(75, -6, 0);
            b.fallPosition = fall;
        });

        var prefabs = Prefabs();
        SmallFishAt(14, 3);
        SmallFishAt(32, -3);
        CrabAt(28);
        CuttlefishAt(46, 1);
        ConchAt(54, prefabs);
        TortoiseAt(62, -3);
        SmallBoatAt(30, sub.transform);
        var eye = Build.Box("SmallEye", 68, 0, 2, 20);
        eye.AddComponent<Animator>();
        eye.AddComponent<SmallEye>();
    }

    // ---------------- vehicles ----------------

    /// <summary>The snowmobile (tag "Police") riding on its track: the track (wheelBody, with the
    /// Animator it reads) takes the drive force and the car hangs on it by a HingeJoint2D; with
    /// skis, snow spray and the triggers that meet snow and tracks.</summary>
    static GameObject PoliceSkiCarAt(float x, float y)
    {
        var car = Build.Box("PoliceSkiCar", x, y, 3, 1.5f, null, "Police", true);
        Build.Body(car, 100);
        var track = Build.Obj("SkiTrack", x, y - 0.6f);
        track.AddComponent<Animator>();
        var ski = car.AddComponent<PoliceSkiCar>();
        ski.wheelBody = Build.Body(track, 100);
        car.AddComponent<HingeJoint2D>().connectedBody = ski.wheelBody;
        ski.carCOM = Build.Obj("COM", x, y - 0.3f, car).transform;
        ski.frontWheel = Build.Sprite("FrontSki", x + 1, y - 0.75f, car);
        ski.backWheel = Build.Sprite("BackSki", x - 1, y - 0.75f, car);
        // Plays from the start (on wake); the script only sets its rate.
        ski.snowPs = Build.Obj("SnowSpray", x - 1.5f, y - 0.75f, car).AddComponent<ParticleSystem>();
        ski.snowTrigger = Build.Box("SnowTrigger", x, y - 0.9f, 3, 0.4f, car);
        Build.Box("SnowTraceTrigger", x - 1, y - 0.9f, 1, 0.4f, car);
        Build.Obj("Package", x - 0.5f, y + 0.8f, car);
        DinosaurPoliceOn(car);
        return car;
    }

    /// <summary>The boat (tag "Police"): a body under gravity that the water floats half under, its
    /// propeller, centre of mass, water and cloud effects, the "Package" spot and the dinosaur.</summary>
    static GameObject PoliceBoatAt(float x, float y)
    {
        var go = Build.Box("PoliceBoat", x, y, 3, 1, null, "Police", true);
        Build.Body(go, 50).gravityScale = 1;
        var floating = go.AddComponent<FloatingObject2D>();
        floating.m_Size = new Vector2(3, 1);
        var boat = go.AddComponent<PoliceBoat>();
        boat.boatCOM = Build.Obj("COM", x, y - 0.3f, go).transform;
        boat.propellerAnim = Build.Sprite("Propeller", x - 1.6f, y - 0.3f, go).AddComponent<Animator>();
        boat.propellerAnim.enabled = false;
        boat.tailWaterPS = ParticlesAt("TailWater", x - 1.6f, y - 0.3f, go);
        boat.tailCloudPS = ParticlesAt("TailCloud", x - 1.6f, y - 0.3f, go);
        boat.bodyWaterPS = ParticlesAt("BodyWater", x, y - 0.5f, go);
        boat.bodyCloudPS = ParticlesAt("BodyCloud", x, y - 0.5f, go);
        boat.dropWaterPS = ParticlesAt("DropWater", x, y, go);
        boat.dropCloudPS = ParticlesAt("DropCloud", x, y, go);
        Build.Obj("Package", x - 0.5f, y + 0.8f, go);
        DinosaurPoliceOn(go);
        return go;
    }

    // ---------------- small parts ----------------

    /// <summary>A particle system started by script (not on wake).</summary>
    static ParticleSystem ParticlesAt(string name, float x, float y, GameObject parent)
    {
        var ps = Build.Obj(name, x, y, parent).AddComponent<ParticleSystem>();
        var main = ps.main;
        main.playOnAwake = false;
        return ps;
    }

    /// <summary>An alpha tween set in the inspector and off until a script enables it.</summary>
    static TweenAlpha FadeTween(GameObject go, float from, float to, UITweener.Style style)
    {
        go.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, from);
        var tw = go.AddComponent<TweenAlpha>();
        tw.from = from;
        tw.to = to;
        tw.style = style;
        tw.duration = 0.5f;
        tw.enabled = false;
        return tw;
    }

    /// <summary>An inactive holder for the prefabs the level's scripts copy (copies come out active).</summary>
    static GameObject Prefabs()
    {
        var holder = Build.Obj("Prefabs", 0, -100);
        holder.SetActive(false);
        return holder;
    }

    // ---------------- level 3: snow ----------------

    /// <summary>Tracks in the snow that show when the car's SnowTraceTrigger runs over them.</summary>
    static void SnowTraceAt(float x)
    {
        var go = Build.Box("SnowTrace", x, -1, 4, 2);
        var trace = go.AddComponent<SnowTrace>();
        trace.traceBack = Build.Sprite("TraceBack", x, -0.8f, go);
        trace.traceFront = Build.Sprite("TraceFront", x, -0.8f, go);
        trace.traceFace = Build.Sprite("TraceFace", x, -0.8f, go);
        foreach (var part in new[] { trace.traceBack, trace.traceFront, trace.traceFace })
        {
            part.transform.localScale = new Vector3(1, 0, 1);
            part.SetActive(false);
        }
        trace.traceFace.transform.localScale = Vector3.one;
    }

    /// <summary>A snowball that rolls out at spawnX once the car passes triggerX.</summary>
    static void SnowBallFallAt(float triggerX, float spawnX, GameObject prefabs)
    {
        var go = Build.Obj("SnowBallFall", spawnX, -0.4f);
        var fall = go.AddComponent<SnowBallFall>();
        fall.delay = 0.3f;
        fall.m_Trigger = Build.Box("SnowBallTrigger", triggerX, 0, 1, 20, go);
        var ball = Build.Sprite("SnowBall", 0, -100, prefabs);
        ball.AddComponent<CircleCollider2D>().radius = 0.6f;
        Build.Body(ball, 40);
        ParticlesAt("SnowBurst", 0, -100, ball);
        fall.cloneBall = ball;
    }

    /// <summary>Five small snowballs that drop from above while the car is inside the zone.</summary>
    static void SmallSnowBallsAt(float x)
    {
        var go = Build.Obj("SmallSnowBall", x, 6);
        var pool = go.AddComponent<SmallSnowBall>();
        pool.fallTrigger = Build.Box("SnowFallTrigger", x, 0, 12, 20, go);
        pool.snowBalls = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            var ball = Build.Sprite("SmallSnowBall" + (i + 1), x, 6, go);
            ball.AddComponent<CircleCollider2D>().radius = 0.3f;
            Build.Body(ball).gravityScale = 1;
            ball.AddComponent<SmallSnowBallItem>().snowPS = ParticlesAt("SnowBurst", x, 6, ball);
            ball.SetActive(false);
            pool.snowBalls[i] = ball;
        }
    }

    static void SnowmanAt(float x)
    {
        var go = Build.Box("Snowman", x, 0, 2, 20);
        go.AddComponent<Snowman>()._SA = Skel("SnowmanSkeleton", x, 0.5f, go, false);
    }

    static void ShootingStarAt(float x)
    {
        var go = Build.Box("ShootingStar", x, 0, 1, 20);
        var star = go.AddComponent<ShootingStar>();
        star.star = Build.Sprite("Star", x + 4, 6, go);
        star.starTrailRenderer = star.star.AddComponent<TrailRenderer>();
        star.star.SetActive(false);
    }

    /// <summary>The cable car: left and front triggers at the left station, back and right at the
    /// right one, the box on its cable above. The car hangs on its track, so here the box swings
    /// alone while the car coasts through the ride.</summary>
    static void TelpherAt(float x)
    {
        var go = Build.Obj("Telpher", x, 0);
        var telpher = go.AddComponent<Telpher>();
        telpher.telpherBox = Build.Sprite("TelpherBox", x + 10, 10, go);
        telpher.leftTrigger = Build.Box("TelpherLeftTrigger", x, 0, 1, 20, go);
        telpher.frontTrigger = Build.Box("TelpherFrontTrigger", x + 3, 0, 1, 20, go);
        telpher.backTriger = Build.Box("TelpherBackTrigger", x + 28, 0, 1, 20, go);
        telpher.rightTrigger = Build.Box("TelpherRightTrigger", x + 36, 0, 1, 20, go);
        telpher.frontTrigger.SetActive(false);
        telpher.backTriger.SetActive(false);
        telpher.rightTrigger.SetActive(false);
        telpher.frontObstacle = Build.Box("TelpherFrontObstacle", x + 6, 3, 1, 2, go, null, true);
        telpher.backObstacle = Build.Box("TelpherBackObstacle", x + 26, 3, 1, 2, go, null, true);
        telpher.backObstacle.SetActive(false);
        telpher.cameraPoint = Build.Obj("TelpherCameraPoint", x + 10, 5, go).transform;
    }

    /// <summary>The loop: start, inside (trigger_1 arms trigger_2) and end triggers in a row, the
    /// loop's front piece (solid) and back piece (passable) above the road.</summary>
    static void RingRoadAt(float x)
    {
        var go = Build.Obj("RingRoad", x, 0);
        var ring = go.AddComponent<RingRoad>();
        ring.startTrigger = Build.Box("RingStartTrigger", x, 0, 1, 20, go);
        ring.trigger_1 = Build.Box("RingTrigger1", x + 3, 0, 1, 20, go);
        ring.trigger_2 = Build.Box("RingTrigger2", x + 6, 0, 1, 20, go);
        ring.trigger_2.SetActive(false);
        ring.endTrigger = Build.Box("RingEndTrigger", x + 9, 0, 1, 20, go);
        ring.frontTerrain = Build.Box("RingFrontTerrain", x + 6, 5, 4, 1, go, null, true);
        ring.backTerrain = Build.Box("RingBackTerrain", x + 3, 5, 4, 1, go);
    }

    // ---------------- level 4: water, clouds, rainbow ----------------

    static void SkyColorAt(float x, GameObject sky, Color color)
    {
        var zone = Build.Box("SkyColor", x, 0, 1, 20).AddComponent<SkyColorEvent>();
        zone.m_Sky = sky;
        zone.m_Color = color;
    }

    /// <summary>Passing x1 fades the rainbow sky in and the day sky out (and stops the sunshine);
    /// passing x2 swaps them back.</summary>
    static void SkySwapAt(float x1, float x2, GameObject camera)
    {
        var go = Build.Obj("SkySwap", x1, 0);
        var swap = go.AddComponent<SkyColorEventTwo>();
        swap.Trigger_1 = Build.Box("SkySwapTrigger1", x1, 0, 1, 20, go);
        swap.Trigger_2 = Build.Box("SkySwapTrigger2", x2, 0, 1, 20, go);
        swap.Trigger_2.SetActive(false);
        var rainbowSky = Build.Sprite("RainbowSky", 0, 6, camera);
        rainbowSky.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        swap.sky_1 = new[] { rainbowSky };
        swap.sky_2 = new[] { Build.Sprite("DaySky", 0, 6, camera) };
        // Sunshine plays from the start (on wake) until the rainbow sky comes.
        swap.m_Particle = Build.Obj("Sunshine", 0, 6, camera).AddComponent<ParticleSystem>();
    }

    /// <summary>A tappable bottle or log (tag "ClickObject") on a float of its own (the body and
    /// float box that the water holds up), so a tap that switches off the item's collider leaves
    /// it floating, and the bottle taken into the car leaves the float behind.</summary>
    static void FlotsamAt(string name, float x, FlotsamType type)
    {
        var raft = Build.Box(name + "Float", x, 0, 1, 1);
        Build.Body(raft).gravityScale = 1;
        var floating = raft.AddComponent<FloatingObject2D>();
        floating.m_Size = Vector2.one;
        floating.isSway = true;
        var go = Build.Box(name, x, 0, 1, 1, raft, "ClickObject");
        go.GetComponent<SpriteRenderer>().sortingOrder = 20;
        var flotsam = go.AddComponent<Flotsam>();
        flotsam._FlotsamType = type;
        flotsam.childObject = Build.Sprite(name + "Sprite", x, 0, go);
        flotsam.effect = Build.Obj("Effect", x, 0, go);
        flotsam._PS = ParticlesAt("Ripple", x, 0, go);
    }

    /// <summary>A bobbing cloud road (the boat's "CloudRoadCollision"), a cloud that dips as the
    /// boat passes and a cloud puff ("CloudPSCollision").</summary>
    static void CloudRoadAt(float x)
    {
        var go = Build.Obj("CloudRoad", x, 0);
        go.AddComponent<CloudRoad>().m_Road = Build.Box("CloudRoadCollision", x, 0, 10, 1.5f, go);
        var front = Build.Box("CloudFront", x, 1, 4, 2, go);
        Build.Sprite("CloudBack", x, 1.5f, front);
        front.AddComponent<CloudRoadEvent>();
        Build.Box("CloudPSCollision", x + 4, 0, 1, 3, go);
    }

    /// <summary>Cloud barriers that drop in front of the boat (show) and burst as it reaches them.</summary>
    static void CloudBarrierAt(float x)
    {
        var go = Build.Obj("CloudBarrier", x, 0);
        var barrier = go.AddComponent<CloudBarrier>();
        barrier.showTrigger = Build.Box("BarrierShowTrigger", x, 0, 1, 20, go);
        barrier.disapperaTrigger = Build.Box("BarrierDisappearTrigger", x + 4, 0, 1, 20, go);
        barrier.recoverTrigger = Build.Box("BarrierRecoverTrigger", x + 8, 0, 1, 20, go);
        barrier.recoverTrigger.SetActive(false);
        barrier.barriers = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            var slot = Build.Obj("BarrierSlot" + (i + 1), x + 4, 1 + i, go);
            barrier.barriers[i] = Build.Sprite("Barrier" + (i + 1), x + 4, 2.2f + i, slot);
        }
        barrier.cloudPS = ParticlesAt("CloudBurst", x + 4, 1, go);
    }

    /// <summary>The rainbow ride: start, trigger_1, trigger_2 and end (armed by start) in a row,
    /// two lead points painting trails along their paths, the terrain pieces and the recover
    /// trigger after it.</summary>
    static void RainbowRoadAt(float x)
    {
        var go = Build.Obj("RainbowRoad", x, 0);
        var road = go.AddComponent<RainbowRoad>();
        road.leadPoint_1 = Build.Obj("LeadPoint1", x, 0, go);
        road.leadPoint_1.AddComponent<TrailRenderer>();
        road.leadPoint_2 = Build.Obj("LeadPoint2", x, 0, go);
        road.leadPoint_2.AddComponent<TrailRenderer>();
        road.starPS_1 = ParticlesAt("Stars1", x, 0, road.leadPoint_1);
        road.starPS_2 = ParticlesAt("Stars2", x, 0, road.leadPoint_2);
        road.paths_1 = new[] { Build.Obj("Path1a", x, 0, go).transform, Build.Obj("Path1b", x + 8, 4, go).transform, Build.Obj("Path1c", x + 17, 0, go).transform };
        road.paths_2 = new[] { Build.Obj("Path2a", x + 8, 4, go).transform, Build.Obj("Path2b", x + 17, 0, go).transform };
        road.startTrigger = Build.Box("RainbowStartTrigger", x, 0, 1, 20, go);
        road.trigger_1 = Build.Box("RainbowTrigger1", x + 5, 0, 1, 20, go);
        road.trigger_2 = Build.Box("RainbowTrigger2", x + 10, 0, 1, 20, go);
        road.endTrigger = Build.Box("RainbowEndTrigger", x + 17, 0, 1, 20, go);
        road.endTrigger.SetActive(false);
        road.rainbowRecoverTrigger = Build.Box("RainbowRecoverTrigger", x + 22, 0, 1, 20, go);
        road.frontTerrain = Build.Box("RainbowFrontTerrain", x + 12, 5, 4, 1, go, null, true);
        road.backTerrain = Build.Box("RainbowBackTerrain", x + 5, 5, 4, 1, go);
    }

    // ---------------- level 5: sea life ----------------

    static void SmallFishAt(float x, float y)
    {
        Build.Sprite("SmallFish", x, y).AddComponent<SmallFish>();
    }

    /// <summary>A crab in the sand that comes up as the submarine nears and watches it pass.</summary>
    static void CrabAt(float x)
    {
        var go = Build.Obj("Crab", x, -4);
        var crab = go.AddComponent<Crab>();
        crab.m_Crab = Build.Obj("CrabBody", x, -7.5f, go);
        crab.crabAnim = Skel("CrabSkeleton", x, -7.5f, crab.m_Crab, false);
        crab.showTrigger = Build.Box("CrabShowTrigger", x, 0, 12, 20, go);
        crab.lookTrigger = Build.Box("CrabLookTrigger", x, 0, 8, 20, go);
    }

    /// <summary>A cuttlefish that inks and flees when the submarine touches it.</summary>
    static void CuttlefishAt(float x, float y)
    {
        var go = Build.Box("Cuttlefish", x, y, 2, 1.5f);
        var fish = go.AddComponent<Cuttlefish>();
        fish._SA = Skel("CuttlefishSkeleton", x, y, go);
        fish.inkPS = ParticlesAt("Ink", x, y, go);
        fish.vr = Build.Sprite("CuttlefishVR", x, y, go);
    }

    /// <summary>A conch on the sea floor that opens over the submarine and shows a tappable pearl.</summary>
    static void ConchAt(float x, GameObject prefabs)
    {
        var go = Build.Box("Conch", x, -3, 4, 8);
        var conch = go.AddComponent<Conch>();
        conch._sa = Skel("ConchSkeleton", x, -3, go);
        conch.clonePoint = Build.Obj("ClonePoint", x, -1.5f, go).transform;

        var pearl = Build.Box("Pearl", 0, -100, 1, 1, prefabs, "ClickObject");
        pearl.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        pearl.GetComponent<SpriteRenderer>().sortingOrder = 40;
        var p = pearl.AddComponent<Pearl>();
        p.childObject = Build.Sprite("PearlSprite", 0, -100, pearl);
        p.childObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        p.effect = Build.Obj("Effect", 0, -100, pearl);
        p._PS = ParticlesAt("PearlShine", 0, -100, pearl);
        conch.pearl = pearl;
    }

    static void TortoiseAt(float x, float y)
    {
        var go = Build.Obj("Tortoise", x, y);
        var tortoise = go.AddComponent<Tortoise>();
        tortoise.m_View = Build.Sprite("TortoiseView", x, y, go);
    }

    /// <summary>A rowing boat on the surface (y = 10, seen when the submarine swims up), rowing
    /// 80 units out and back.</summary>
    static void SmallBoatAt(float x, Transform player)
    {
        var go = Build.Obj("SmallBoat", x, 10);
        var row = go.AddComponent<TweenPosition>();
        row.duration = 60;
        row.enabled = false;
        var oar = Build.Sprite("Oar", x - 1, 9.5f, go).AddComponent<TweenRotation>();
        oar.style = UITweener.Style.Loop;
        oar.enabled = false;
        var boat = go.AddComponent<SmallBoat>();
        boat.oarTween = oar;
        boat.waterPS = ParticlesAt("OarWater", x - 1, 9.5f, go);
        boat.vr = Build.Sprite("SmallBoatVR", x, 10, go);
        boat.vr.GetComponent<SpriteRenderer>().size = new Vector2(4, 1);
        boat.player = player;
    }
}
