using System;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// One builder per scene name the game loads, and the pieces the level builders share. The menus
/// are in MenuScenes.cs, the car levels (city props: coin box, paper boxes, balloon on its rope,
/// money, drop stones, fountain sound, metro, wood, stone barrier, parachute box, wood box,
/// hovercraft) in CarLevels.cs, levels 3 to 5 in WaterLevels.cs. Levels run right along y = 0 and
/// the vehicles float (gravity scale 0); only props that fall onto a layer-8 ground keep gravity.
/// </summary>
public static partial class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("logo", LogoScene);
        Engine.RegisterScene("title", TitleScene);
        Engine.RegisterScene("select", SelectScene);
        Engine.RegisterScene("e_01", Level1);
        Engine.RegisterScene("e_02", Level2);
        Engine.RegisterScene("e_03", Level3);
        Engine.RegisterScene("e_04", Level4);
        Engine.RegisterScene("e_05", Level5);
        Engine.RegisterScene("e_score", ScoreScene);
    }

    /// <summary>The level camera at (x, y, -10): tag MainCamera, Camera, UICamera and a
    /// Camera2DFollow on target (offset 4 ahead, 2 up; the manager turns following on).</summary>
    public static GameObject MainCamera(float x, float y, Transform target = null)
    {
        var cam = UiCamera(x, y);
        var follow = cam.AddComponent<Camera2DFollow>();
        follow.target = target;
        follow.offset = new Vector3(4, 2, 0);
        return cam;
    }

    /// <summary>A menu camera at (x, y, -10): tag MainCamera, orthographic Camera, UICamera.</summary>
    public static GameObject UiCamera(float x, float y)
    {
        var cam = Build.Obj("Main Camera", x, y, null, "MainCamera");
        cam.transform.position = new Vector3(x, y, -10);
        var camera = cam.AddComponent<Camera>();
        camera.orthographic = true;
        camera.orthographicSize = 7;
        cam.AddComponent<UICamera>();
        return cam;
    }

    /// <summary>A Spine skeleton (MeshRenderer + SkeletonAnimation) at a point; disabled unless on.</summary>
    public static SkeletonAnimation Skel(string name, float x, float y, GameObject parent = null, bool on = true)
    {
        var go = Build.Obj(name, x, y, parent);
        go.AddComponent<MeshRenderer>();
        var sa = go.AddComponent<SkeletonAnimation>();
        sa.enabled = on;
        return sa;
    }

    /// <summary>n robbers (disabled skeletons) beside parent; the intro moves each to its origin.</summary>
    public static SkeletonAnimation[] Robbers(GameObject parent, int n)
    {
        var robbers = new SkeletonAnimation[n];
        var at = parent.transform.position;
        for (int i = 0; i < n; i++)
            robbers[i] = Skel("Robber" + (i + 1), at.x - 1 - i, at.y, parent, false);
        return robbers;
    }

    /// <summary>The police dinosaur riding on the vehicle (DinosaurPolice with its skeleton).</summary>
    public static DinosaurPolice DinosaurPoliceOn(GameObject vehicle)
    {
        var at = vehicle.transform.position;
        var sa = Skel("DinosaurPolice", at.x, at.y + 1, vehicle);
        var police = sa.gameObject.AddComponent<DinosaurPolice>();
        police._SA = sa;
        return police;
    }

    /// <summary>The guide button (tag "UI", hidden, collider off) under the camera, and the
    /// trigger at (triggerX, y) where driving past it fades the button out.</summary>
    public static GuideButton GuideButtonAt(GameObject camera, float triggerX, float y)
    {
        var go = Build.Box("GuideButton", 0, 0, 2, 2, camera, "UI");
        go.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        go.GetComponent<SpriteRenderer>().sortingOrder = 50;
        go.GetComponent<Collider2D>().enabled = false;
        var button = go.AddComponent<GuideButton>();
        button.disappearTrigger = Build.Box("GuideTrigger", triggerX, y, 1, 20, go);
        return button;
    }

    /// <summary>Tall triggers at -2.5 (hand-over), moveX (system move) and endX (end) on y = 0, and
    /// the limit collider (a solid wall, inactive until the hand-over; the manager's Awake puts it
    /// left of the screen).</summary>
    public static void RouteTriggers(float moveX, float endX, out GameObject start, out GameObject systemMove,
        out GameObject end, out GameObject limit)
    {
        start = Build.Box("StartFollowTrigger", -2.5f, 0, 1, 20);
        systemMove = Build.Box("SystemMoveTrigger", moveX, 0, 1, 20);
        end = Build.Box("EndFollowTrigger", endX, 0, 1, 20);
        limit = Build.Box("LimitCollider", -22.5f, 0, 1, 20, null, null, true);
        limit.SetActive(false);
    }

    /// <summary>A henchman of class T at (x, y): a tappable trigger (tag "ClickObject") with its
    /// body, childObject with a collider and the skeleton, handcuffs, effect and a finger tip over
    /// it. wire sets the class's own fields (childSkeleton, fingertip ...).</summary>
    public static T Henchman<T>(float x, float y, Action<T, SkeletonAnimation, FingerTipClick> wire,
        string name = "Henchman") where T : Bandit
    {
        var go = Build.Box(name, x, y, 1.5f, 2, null, "ClickObject");
        go.GetComponent<SpriteRenderer>().sortingOrder = 20;
        Build.Body(go);
        var child = Build.Box("HenchmanBody", x, y, 1.5f, 2, go, "ClickObject");
        var sa = Skel("HenchmanSkeleton", x, y, child);
        var bandit = go.AddComponent<T>();
        BanditParts(bandit, child);
        wire(bandit, sa, FingerTip(go.transform, new Vector3(0, 2.5f, 0)));
        return bandit;
    }

    /// <summary>A BanditCar (solid, with a wider trigger) at (x, y) that takes hits bumps, with its
    /// boss of class T riding in it (tag "ClickObject"), and the fall position behind the car.
    /// wire gets the boss, its driving skeleton, a second (inactive) skeleton for the bosses that
    /// swap skeletons when thrown out, and the fall position.</summary>
    public static BanditCar BanditCarWithBoss<T>(float x, float y, int hits,
        Action<T, SkeletonAnimation, SkeletonAnimation, Transform> wire) where T : Bandit
    {
        var car = Build.Box("BanditCar", x, y, 4, 4, null, null, true);
        Build.Body(car, 50).bodyType = RigidbodyType2D.Kinematic;
        var near = car.AddComponent<BoxCollider2D>();
        near.size = new Vector2(10, 6);
        near.isTrigger = true;
        var go = Build.Box("Boss", x, y + 1, 2, 2, car, "ClickObject");
        go.GetComponent<SpriteRenderer>().sortingOrder = 30;
        var child = Build.Sprite("BossBody", x, y + 1, go);
        var drive = Skel("BossSkeleton", x, y + 1, child);
        var thrown = Skel("BossThrown", x, y + 1, child);
        thrown.gameObject.SetActive(false);
        var fall = Build.Obj("FallPosition", x - 5, y);
        var boss = go.AddComponent<T>();
        BanditParts(boss, child);
        wire(boss, drive, thrown, fall.transform);
        var banditCar = car.AddComponent<BanditCar>();
        banditCar.boss = go;
        banditCar.hitNumber = hits;
        return banditCar;
    }

    /// <summary>Bandit's shared fields: childObject, hidden handcuffs and the effect it leaves.</summary>
    static void BanditParts(Bandit bandit, GameObject child)
    {
        var at = bandit.transform.position;
        bandit.childObject = child;
        bandit.handcuffs = Build.Sprite("Handcuffs", at.x, at.y + 1, bandit.gameObject);
        bandit.handcuffs.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        bandit.handcuffsChild = Build.Sprite("HandcuffsChild", at.x, at.y + 1, bandit.handcuffs);
        bandit.handcuffsChild.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        bandit.handcuffsChild.transform.rotation = Quaternion.Euler(0, 0, 45);
        bandit.effect = Build.Obj("Effect", at.x, at.y, bandit.gameObject);
    }

    /// <summary>A finger tip following target (scale tweens ready, played by the tip itself).</summary>
    public static FingerTipClick FingerTip(Transform target, Vector3 offset)
    {
        var go = Build.Obj("FingerTip", target.position.x, target.position.y);
        ScaleTween(go);
        var tip = go.AddComponent<FingerTipClick>();
        tip.followTarget = target;
        tip.offset = offset;
        tip.finger = TipPart("Finger", go, false);
        tip.fingerPoint = TipPart("FingerPoint", go, true);
        tip.circular1 = TipPart("Circular1", go, true);
        tip.circular2 = TipPart("Circular2", go, true);
        return tip;
    }

    static GameObject TipPart(string name, GameObject parent, bool fades)
    {
        var go = Build.Sprite(name, parent.transform.position.x, parent.transform.position.y, parent);
        ScaleTween(go);
        if (fades)
        {
            var alpha = go.AddComponent<TweenAlpha>();
            alpha.from = 1;
            alpha.to = 0;
            alpha.duration = 1;
            alpha.style = UITweener.Style.Loop;
            alpha.enabled = false;
        }
        return go;
    }

    /// <summary>A scale tween from 0 to 1 in 0.5 s, off until played (as set in the inspector).</summary>
    static void ScaleTween(GameObject go)
    {
        var tw = go.AddComponent<TweenScale>();
        tw.from = Vector3.zero;
        tw.to = Vector3.one;
        tw.duration = 0.5f;
        tw.enabled = false;
    }
}
