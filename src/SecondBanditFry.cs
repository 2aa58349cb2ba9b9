/*
 * Makes a stage two bandit fry wander and idle until the player clicks it. Setting _Character
 * picks a walk animation and speed and starts a walk to a random x within MoveRange of the start
 * position. FixedUpdate moves the fry until it is within 0.1 of the target, then RandomState sets
 * _DinosaurState to play an idle clip. 2.8 to 3.3 s later RandomCharacter starts the next walk,
 * and a click records the capture, stops the loop and runs the seize sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

/// <summary>
/// 第二关强盗伙计控制.
/// </summary>
public class SecondBanditFry : Bandit
{
    enum Character
    {
        Run,
        Walk
    }
    Character m_Character;
    Character _Character
    {
        get
        {
            return m_Character;
        }
        set
        {
            switch (value)
            {
                case Character.Run:
                    runName = "pao";
                    runSpeed = 3.6f;
                    break;
                case Character.Walk:
                    runName = "zou";
                    runSpeed = 1.6f;
                    break;
            }

            // Movement starts before m_Character is stored, and StartMoveToPoint reads the runName
            // and runSpeed set just above.
            StartMoveToPoint();
            m_Character = value;
        }
    }

    enum DinosaurState
    {
        Blink,
        LookAround,
        Howl,
    }
    DinosaurState m_DinosaurState;
    DinosaurState _DinosaurState
    {
        get
        {
            return m_DinosaurState;
        }

        set
        {
            // Picking the same idle as last time rerolls, so consecutive idles differ. Because the
            // backing field starts at Blink, a first roll of Blink is also rerolled.
            if (value == m_DinosaurState)
            {
                RandomState();
                return;
            }

            switch (value)
            {
                case DinosaurState.Blink:
                    childSkeleton.state.SetAnimation(0, "huxizhayan", false);
                    break;
                case DinosaurState.LookAround:
                    childSkeleton.state.SetAnimation(0, "huxizhayanzichukan", false);
                    break;
                case DinosaurState.Howl:
                    childSkeleton.state.SetAnimation(0, "jiaoshengqi2", false);
                    break;
            }
            // Queues the breathing loop to play after the one-shot idle clip.
            childSkeleton.state.AddAnimation(0, "huxi", true, 0);
            App.MgrTool.YieldMethod(Random.Range(2.8f, 3.3f), () =>
            {
                RandomCharacter();
            });

            m_DinosaurState = value;
        }
    }

    public SkeletonAnimation childSkeleton;
    public Vector2 MoveRange = new Vector2(-18, 18);
    Rigidbody2D thisRigidbody;

    Vector2 pointRange;
    Vector2 nowPos;
    float pointPosX;
    string runName;
    float runSpeed;
    bool isClick = false;

    float distance;
    bool isMove = false;

    Vector2 moveSpeed;

    public FingerTipClick fingertip;
    bool isShow;

    void Start()
    {
        BanditStart();

        thisRigidbody = GetComponent<Rigidbody2D>();

        nowPos = transform.position;
        // These are absolute x bounds: with the default MoveRange and a start at x = 5, targets
        // fall between -13 and 23.
        pointRange = new Vector2(nowPos.x + MoveRange.x, nowPos.x + MoveRange.y);
        RandomCharacter();

        UIEventListener.Get(gameObject).onClick += (GameObject go) =>
        {
            DinosaurPolice._instance.DinosaurHappy();

            // isClick stops the pending idle timer's RandomCharacter call from starting a new
            // walk, and clearing isMove halts FixedUpdate immediately.
            isClick = true;
            isMove = false;

            GetComponent<Collider2D>().enabled = false;
            App.MgrTool.TweenShake(childObject, 0);
            // Both colliders are switched off so the fry cannot be clicked again and fryNumber is
            // counted once.
            childObject.GetComponent<Collider2D>().enabled = false;
            App.MgrData.fryNumber++;
            StartCoroutine(BeSeized());

            if (fingertip)
            {
                fingertip.FingerTipDisapperar();
            }
        };

        //进入摄像机监听
        VisibleEvent.Get(gameObject).Event_BecameVisible += () =>
        {
            isShow = true;
        };

        //离开摄像机监听
        VisibleEvent.Get(gameObject).Event_BecameInvisible += () =>
        {
            isShow = false;
        };

        childSkeleton.state.Event += (trackEntry, e) =>
        {
            // Footsteps from the animation's step events play only while the fry is on camera,
            // choosing footstep_1 to footstep_5 at random.
            if (e.Data.Name == "step" && isShow)
            {
                App.MgrAudio.MultPlay("footstep_" + UnityEngine.Random.Range(1, 6), 1, 1);
            }
        };
    }

    void StartMoveToPoint()
    {
        if (isClick)
            return;

        pointPosX = Random.Range(pointRange.x, pointRange.y);

        if (pointPosX >= transform.position.x)
        {
            transform.localScale = new Vector2(1, 1);

            // The target is pushed 1 unit further in the direction of travel, and the sign of
            // localScale.x turns the sprite to face it.
            pointPosX += 1f;
            moveSpeed = new Vector2(runSpeed, 0);
        }
        else
        {
            transform.localScale = new Vector2(-1, 1);

            pointPosX -= 1f;
            moveSpeed = new Vector2(-runSpeed, 0);
        }

        childSkeleton.state.SetAnimation(0, runName, true);
        isMove = true;
    }

    void FixedUpdate()
    {
        if (isMove)
        {
            // Only x counts here. The stop window is 0.2 wide, and at Run speed with a 0.02 s
            // fixed step each move is 0.072, so the fry cannot step over the window.
            distance = Vector2.Distance(transform.position, new Vector2(pointPosX, transform.position.y));

            if (distance <= 0.1f)
            {
                isMove = false;
                RandomState();
            }
            else
            {
                transform.Translate(moveSpeed * Time.fixedDeltaTime);
            }
        }
    }

    void RandomCharacter()
    {
        _Character = Character.Run;
    }

    void RandomState()
    {
        int ran = Random.Range(0, 3);
        if (ran == 0)
        {
            _DinosaurState = DinosaurState.Blink;
        }
        else if (ran == 1)
        {
            _DinosaurState = DinosaurState.LookAround;
        }
        else if (ran == 2)
        {
            _DinosaurState = DinosaurState.Howl;
        }
    }

    IEnumerator BeSeized()
    {
        // A static body keeps physics from moving the fry during the seize tweens.
        GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;

        transform.SetParent(null);
        TweenPosition.Begin(gameObject, 0.2f, transform.localPosition + new Vector3(0, 1, 0));
        childSkeleton.state.SetAnimation(0, "zhuangfei", true);

        yield return new WaitForSeconds(0.2f);
        StartCoroutine(HandcuffsShow());

        App.MgrAudio.MultPlay("dino3_" + UnityEngine.Random.Range(1, 3), 1, 1);
        yield return new WaitForSeconds(0.6f);
        StartCoroutine(CollectionMove(8000));
    }
}
