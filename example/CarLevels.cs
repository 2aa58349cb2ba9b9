using UnityEngine;

/// <summary>
/// Levels 1 (bank) and 2 (prison): the police car starts left, the intro pans right over the
/// bank / prison, the car drives itself to the hand-over, then the player drives it on past
/// henchmen and city props to the bandit car, the system move and the end.
/// </summary>
public static partial class Scenes
{
    static void Level1()
    {
        var m = Build.Obj("FirstSceneManage", 0, 0).AddComponent<FirstSceneManage>();
        var car = PoliceCarAt(-10, 0);
        m.m_policeCar = car;
        m.m_Camera = MainCamera(0, 2, car.transform);
        m.guideButton = GuideButtonAt(m.m_Camera, 15, 0);
        RouteTriggers(100, 115, out m.startFollowTrigger, out m.systemMoveTrigger,
            out m.endFollowTrigger, out m.limitCollider);
        m.bankAnim = Skel("Bank", 12, 1, null, false);
        m.robberAnim = Robbers(m.bankAnim.gameObject, 5);
        m.vr = Build.Sprite("BankVR", 12, 1);

        Henchman<FirstBanditFry>(22, 0, (b, sa, tip) =>
        {
            b.childSkeleton = sa;
            b.fingertip = tip;
            b._Character = FirstBanditFry.Character.JumpRun;
            b.MoveRange = new Vector2(-4, 4);
        }, "Henchman1");
        Henchman<FirstBanditFry>(34, 0, (b, sa, tip) =>
        {
            b.childSkeleton = sa;
            b.fingertip = tip;
            b._Character = FirstBanditFry.Character.Sleepy;
        }, "Henchman2");
        BanditCarWithBoss<FirstBanditBoss>(85, 0, 3, (b, drive, thrown, fall) =>
        {
            b.childSkeleton = drive;
            b.fallPosition = fall;
        });

        CoinBoxAt(28, 0);
        MoneyAt(40, 0);
        MoneyAt(42, 0);
        PaperBoxesAt(48, 0);
        BalloonAt(56, 0);
        DropStonesAt(66, 0);
        // A fountain heard while it is on screen.
        Build.Sprite("Fountain", 45, 2).AddComponent<VisibleAudio>().audioName = "fountain";
    }

    static void Level2()
    {
        var m = Build.Obj("SecondSceneManage", 0, 0).AddComponent<SecondSceneManage>();
        var car = PoliceCarAt(-10, 0);
        m.m_policeCar = car;
        m.m_Camera = MainCamera(0, 2, car.transform);
        m.guideButton = GuideButtonAt(m.m_Camera, 15, 0);
        RouteTriggers(115, 130, out m.startFollowTrigger, out m.systemMoveTrigger,
            out m.endFollowTrigger, out m.limitCollider);
        m.prisonAnim = Skel("Prison", 20, 1, null, false);
        m.robberAnim = Robbers(m.prisonAnim.gameObject, 5);
        m.vr = Build.Sprite("PrisonVR", 20, 1);
        m.prisonLight = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            m.prisonLight[i] = Build.Sprite("PrisonLight" + (i + 1), 17 + 2 * i, 5, m.prisonAnim.gameObject);
            m.prisonLight[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        }
        m.prisonLight_1 = m.prisonLight[0];
        m.prisonLight_2 = m.prisonLight[1];
        m.prisonLight_3 = m.prisonLight[2];
        m.prisonLight_4 = m.prisonLight[3];
        m.mS_EXP = Build.Obj("MS_EXP", 0, 0).AddComponent<MS_EXP>();
        m.mS_EXP.sceneNumber = SceneNumber.Two;
        m.mS_EXP.m_Car = car;

        Henchman<SecondBanditFry>(26, 0, (b, sa, tip) => { b.childSkeleton = sa; b.fingertip = tip; }, "Henchman1");
        Henchman<SecondBanditFry>(52, 0, (b, sa, tip) => { b.childSkeleton = sa; b.fingertip = tip; }, "Henchman2");
        BanditCarWithBoss<SecondBanditBoss>(100, 0, 3, (b, drive, thrown, fall) =>
        {
            b.childSkeleton_1 = drive;
            b.childSkeleton_2 = thrown;
            b.fallPosition = fall;
        });

        MetroAt(30);
        WoodAt(40, 0);
        ParachuteAt(50);
        StoneBarrierAt(58, 0);
        WoodBoxAt(70, 0);
        var hover = Build.Box("Hovercraft", 82, -0.5f, 6, 1);
        Build.Body(hover, 100).bodyType = RigidbodyType2D.Kinematic;
        hover.AddComponent<Hovercraft>();
    }

    /// <summary>The police car (tag "Police") with its wheels joined by WheelJoint2D so their spin
    /// rolls it, its centre of mass, the "Package" spot and the police dinosaur.</summary>
    static GameObject PoliceCarAt(float x, float y)
    {
        var car = Build.Box("PoliceCar", x, y, 3, 1.5f, null, "Police", true);
        var body = Build.Body(car, 25);
        body.drag = 8;
        var police = car.AddComponent<PoliceCar>();
        police.carCOM = Build.Obj("COM", x, y - 0.3f, car).transform;
        police.frontWheel = Wheel("FrontWheel", x + 1, y - 0.75f, car);
        police.backWheel = Wheel("BackWheel", x - 1, y - 0.75f, car);
        Build.Obj("Package", x - 0.5f, y + 0.8f, car);
        DinosaurPoliceOn(car);
        return car;
    }

    /// <summary>A wheel (radius 0.6) joined to the car by a WheelJoint2D on the car, anchored at the
    /// wheel's place on the car.</summary>
    static Rigidbody2D Wheel(string name, float x, float y, GameObject car)
    {
        var go = Build.Sprite(name, x, y, car);
        go.AddComponent<CircleCollider2D>().radius = 0.6f;
        var body = Build.Body(go);
        var joint = car.AddComponent<WheelJoint2D>();
        joint.connectedBody = body;
        joint.anchor = car.transform.InverseTransformPoint(go.transform.position);
        return body;
    }

    /// <summary>A body that stays put until a script turns it dynamic; then it falls.</summary>
    static Rigidbody2D Still(GameObject go)
    {
        var body = go.AddComponent<Rigidbody2D>();
        body.bodyType = RigidbodyType2D.Kinematic;
        return body;
    }

    /// <summary>A strip of ground (layer 8, the terrain layer) for props that break on landing.</summary>
    static void Ground(float x, float y, float w)
    {
        Build.Box("Ground", x, y, w, 0.5f, null, null, true).layer = 8;
    }

    /// <summary>Tappable coin box (tag "ClickObject") with its lid and three coins behind it.</summary>
    static void CoinBoxAt(float x, float y)
    {
        var go = Build.Box("CoinBox", x, y, 1.5f, 1.5f, null, "ClickObject");
        go.GetComponent<SpriteRenderer>().sortingOrder = 15;
        var box = go.AddComponent<CoinBox>();
        box.boxHead = Build.Sprite("BoxHead", x, y + 0.8f, go);
        box.boxHead.SetActive(false);
        box.myCoins = new Coin[3];
        for (int i = 0; i < 3; i++)
        {
            var coin = Build.Obj("Coin" + (i + 1), x, y);
            Build.Sprite("CoinSprite", x, y, coin).AddComponent<Animator>().enabled = false;
            box.myCoins[i] = coin.AddComponent<Coin>();
            box.myCoins[i].effect = Build.Obj("Effect", x, y, coin);
        }
    }

    /// <summary>Money popped into the car by driving through it.</summary>
    static void MoneyAt(float x, float y)
    {
        var go = Build.Box("Money", x, y, 1, 2);
        go.AddComponent<Animator>().enabled = false;
        var pop = go.AddComponent<MoneyPOP>();
        pop.money = Build.Sprite("MoneySprite", x, y, go);
        pop.otherRay = Build.Sprite("Ray", x, y, go);
        pop.effect = Build.Obj("Effect", x, y, go);
    }

    /// <summary>Three paper boxes in a row on a pavement (layer 0) that the car knocks flying; they
    /// land on the road (layer 8) beyond it.</summary>
    static void PaperBoxesAt(float x, float y)
    {
        var go = Build.Box("PaperBoxes", x, y, 2, 3);
        var boxes = go.AddComponent<KnockPaperBox>();
        boxes.box_1 = PaperBox("PaperBox1", x - 1, y - 1, go);
        boxes.box_2 = PaperBox("PaperBox2", x, y - 1, go);
        boxes.box_3 = PaperBox("PaperBox3", x + 1, y - 1, go);
        Build.Box("Pavement", x, y - 1.75f, 3, 0.5f, null, null, true);
        Ground(x + 6.5f, y - 2.75f, 10);
    }

    /// <summary>A paper box (under gravity) with the wave effect its knock sets.</summary>
    static Rigidbody2D PaperBox(string name, float x, float y, GameObject parent)
    {
        var go = Build.Box(name, x, y, 1, 1, parent, null, true);
        go.AddComponent<_2dxFX_Wave>();
        var body = Build.Body(go, 2);
        body.gravityScale = 1;
        return body;
    }

    /// <summary>A balloon on its rope: tap bursts it, driving through the line cuts it loose.</summary>
    static void BalloonAt(float x, float y)
    {
        var root = Build.Obj("Balloon", x, y);
        var balloon = root.AddComponent<Balloon>();
        balloon.balloonColor = new Color(1, 0.5f, 0.5f, 1);
        balloon.m_Trigger = Build.Box("BalloonLine", x, y, 1, 3, root);
        var rope = Build.Obj("Rope", x, y, root);
        rope.AddComponent<LineRenderer>();
        rope.AddComponent<MyRope>();
        var knot = Build.Obj("Knot", x, y, rope);
        var knotBody = Still(knot);
        balloon.balloon = Build.Sprite("BalloonBody", x, y + 4, rope, "ClickObject");
        balloon.balloon.AddComponent<CircleCollider2D>().radius = 0.8f;
        balloon.balloon.AddComponent<Animator>().enabled = false;
        // Lighter than air: it rises once nothing holds it.
        Build.Body(balloon.balloon, 0.5f).gravityScale = -0.3f;
        balloon.balloon.AddComponent<HingeJoint2D>().connectedBody = knotBody;
        balloon.balloonSprite = balloon.balloon.GetComponent<SpriteRenderer>();
        balloon.balloonSprite.sortingOrder = 20;
    }

    /// <summary>A road stretch whose three stones drop away once the car drives onto it.</summary>
    static void DropStonesAt(float x, float y)
    {
        var go = Build.Box("DropStones", x, y - 1, 4, 1);
        var drop = go.AddComponent<DropStone>();
        drop.dropDelay = 0.2f;
        drop.afterSclae = 1.1f;
        drop.stones = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            drop.stones[i] = Build.Box("Stone" + (i + 1), x - 1.5f + 1.5f * i, y - 1, 1.4f, 1, go, null, true);
            Still(drop.stones[i]);
        }
    }

    /// <summary>The metro under the road: driving past its trigger starts its runs.</summary>
    static void MetroAt(float x)
    {
        var go = Build.Obj("Metro", 0, 0);
        var metro = go.AddComponent<Metro>();
        metro.m_Metro = Build.Sprite("Train", 120, -8.3f, go);
        metro.startTrigger = Build.Box("MetroTrigger", x, 0, 1, 20, go);
        metro.vr = Build.Sprite("MetroVR", x + 10, -4, go);
    }

    /// <summary>Wooden rods that break only when the car hits them at 4 or more.</summary>
    static void WoodAt(float x, float y)
    {
        var go = Build.Obj("Wood", x, y);
        var wood = go.AddComponent<KnockWood>();
        wood.Trigger = Build.Box("WoodTrigger", x, y, 1, 3, go);
        wood.woods = new Rigidbody2D[3];
        for (int i = 0; i < 3; i++)
            wood.woods[i] = Still(Build.Box("Rod" + (i + 1), x, y - 1 + i, 0.3f, 1, go, null, true));
    }

    /// <summary>A stone barrier that breaks into rubble only when the car hits it at 6 or more.</summary>
    static void StoneBarrierAt(float x, float y)
    {
        var go = Build.Obj("StoneBarrier", x, y);
        var knock = go.AddComponent<KnockStone>();
        knock.barrier = Build.Box("Barrier", x, y, 1, 3, go);
        knock.stone = new Stone[2];
        for (int i = 0; i < 2; i++)
        {
            knock.stone[i] = new Stone { rubble = new Rigidbody2D[2] };
            for (int k = 0; k < 2; k++)
                knock.stone[i].rubble[k] = Still(Build.Box("Rubble", x, y - 1 + i + 0.5f * k, 0.5f, 0.5f, go, null, true));
        }
    }

    /// <summary>A box on a parachute, falling once on screen: tap it in the air to cut it loose,
    /// or tap the box once it has landed (on a layer-8 ground), to get one of its two items.</summary>
    static void ParachuteAt(float x)
    {
        var go = Build.Box("Parachute", x, 8, 2, 2, null, "ClickObject");
        go.GetComponent<SpriteRenderer>().sortingOrder = 20;
        Still(go).drag = 3;
        var chute = go.AddComponent<Parachute>();
        chute.parachute = Build.Sprite("Canopy", x, 8, go);
        chute.box = Build.Sprite("ParachuteBox", x, 6.5f, go);
        Still(chute.box).gravityScale = 0.3f;
        chute.boxTrigger = Build.Box("BoxTrigger", x, 6.5f, 1.5f, 1.5f, chute.box, "ClickObject");
        chute.boxTrigger.GetComponent<SpriteRenderer>().sortingOrder = 20;
        chute.boxCap = Build.Sprite("BoxCap", x, 7.2f, chute.box);
        Still(chute.boxCap);
        chute.parachuteTop = Build.Obj("Items", x, 6.5f, chute.box);
        for (int i = 0; i < 2; i++)
        {
            var item = Build.Obj("Item" + (i + 1), x, 6.5f, chute.parachuteTop);
            Build.Sprite("ItemSprite", x, 6.5f, item);
            item.AddComponent<Collection>().effect = Build.Obj("Effect", x, 6.5f, item);
        }
        Ground(x, -2, 8);
    }

    /// <summary>A big and a small wooden box that the car knocks over.</summary>
    static void WoodBoxAt(float x, float y)
    {
        var go = Build.Obj("WoodBoxes", x, y);
        var knock = go.AddComponent<KnockWoodBox>();
        knock.box = WoodBox("WoodBox", x, y, 2, go);
        knock.boxSmall = WoodBox("WoodBoxSmall", x + 0.5f, y + 1.5f, 1, go);
        Ground(x + 2, y - 2, 8);
    }

    static GameObject WoodBox(string name, float x, float y, float size, GameObject parent)
    {
        var go = Build.Box(name, x, y, size, size, parent, null, true);
        Still(go);
        for (int i = 0; i < 2; i++)
            Still(Build.Box("Plank", x, y - size / 4 + size / 2 * i, size, size / 2, go, null, true));
        return go;
    }
}
