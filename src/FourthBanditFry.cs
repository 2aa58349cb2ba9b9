/*
 * A fry bandit either idles in place or swims between random X targets near its start, until a
 * click seizes it. The _DinosaurState setter drives the idle loop: it plays a one-shot animation,
 * queues breathing, and after 2.8–3.3 s calls RandomState again when idle or StartMoveToPoint when
 * swimming. FixedUpdate moves the swimmer and calls RandomState on arrival, so swimming and one
 * idle animation alternate. A click sets isClick, which makes RandomState and StartMoveToPoint
 * return at once, ending the loop while BeSeized carries the fry to the package.
 */
using Spine.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class FourthBanditFry : Bandit
{
    public Character _Character;
    DinosaurState m_DinosaurState;
    DinosaurState _DinosaurState
    {
        get
        {
            return m_DinosaurState;
        }
        set
        {
            // Picking the current state again triggers a re-roll instead of a replay.
            // m_DinosaurState starts as Blink, the enum default, so a first draw of Blink is
            // rolled again too.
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
                    childSkeleton.state.SetAnimation(0, "huxizhayanyanzhuan", false);
                    break;
                case DinosaurState.Howl:
                    childSkeleton.state.SetAnimation(0, "jiaofengnu", false);
                    break;
            }
            childSkeleton.state.AddAnimation(0, "huxi", true, 0);
            // The callback reads _Character when it fires, not when it is scheduled. After a
            // click, both calls it can make return immediately.
            App.MgrTool.YieldMethod(UnityEngine.Random.Range(2.8f, 3.3f), () => { if (_Character == Character.Idle) { RandomState(); } else { StartMoveToPoint(); } });
            m_DinosaurState = value;
        }
    }
    public enum Character
    {
        Idle,
        Swimming
    }
    private enum DinosaurState
    {
        Blink,
        LookAround,
        Howl
    }


    public SkeletonAnimation childSkeleton;
    private Rigidbody2D thisRigidbody;
    private Vector2 pointRange;                     //movement range
    /// <summary>
    /// Added to the starting X. A start of 10 with (-18, 18) allows targets from -8 to 28.
    /// </summary>
    public Vector2 MoveRange = new Vector2(-18, 18);    //movement range offsets
    private Vector2 nowPos;             //start position
    private float pointPosX;            //target X
    private bool isClick;               //clicked
    private float distance;         //distance to target
    private bool isMove;            //moving
    private string runName = "youyong";     //swim animation
    private Vector2 moveSpeed;          //move velocity
    private float runSpeed = 3.5f;          //move speed
    public FingerTipClick fingertip;        //finger hint
    private int eventNum;           //swim event counter
    private bool isShow;            //visible

    private void Start()
    {
        BanditStart();
        thisRigidbody = GetComponent<Rigidbody2D>();
        nowPos = transform.position;
        // Computed once from the starting position, so the range never shifts as the fry swims.
        pointRange = new Vector2(nowPos.x + MoveRange.x, nowPos.x + MoveRange.y);
        UIEventListener.Get(gameObject).onClick += delegate (GameObject go)
        {
            DinosaurPolice._instance.DinosaurHappy();
            isClick = true;
            isMove = false;
            GetComponent<Collider2D>().enabled = false;
            App.MgrTool.TweenShake(childObject);
            App.MgrData.fryNumber++;
            StartCoroutine(BeSeized());
            // The finger hint is optional, so it is checked before it is hidden.
            if (fingertip)
            {
                fingertip.FingerTipDisapperar();
            }
        };
        //init
        if (_Character == Character.Idle)
        {
            // The idle fry queues its breathing loop, recentres the child and starts the
            // random-state loop.
            childSkeleton.state.AddAnimation(0, "huxi", true, 0);
            TweenPosition.Begin(childObject, 0.2f, new Vector3(0, 0, 0));
            RandomState();
        }
        else
        {
            StartMoveToPoint();
        }
        //visibility
        VisibleEvent.Get(gameObject).Event_BecameVisible += delegate
        {
            isShow = true;
        };
        VisibleEvent.Get(gameObject).Event_BecameInvisible += delegate
        {
            isShow = false;
        };
        //swim sound
        childSkeleton.state.Event += (trackEntry, e) =>
        {
            if (e.Data.Name == "swim" && isShow)
            {
                eventNum++;
                if (eventNum % 2 == 0)
                {
                    App.MgrAudio.MultPlay("dinosaur_swimming_" + UnityEngine.Random.Range(1, 7), 1f);
                }
            }
        };
    }
    //pick a target and start moving
    private void StartMoveToPoint()
    {
        if (isClick) { return; }
        pointPosX = UnityEngine.Random.Range(pointRange.x, pointRange.y);       //random target
        // Targets within 2 units of the starting X, not the current X, are redrawn recursively.
        // With a start of 10, a draw of 11.5 is rejected.
        if (pointPosX <= nowPos.x + 2f && pointPosX >= nowPos.x - 2f)
        {
            StartMoveToPoint();
            return;
        }
        // Direction is chosen from the current position. The target is pushed 1 unit further in
        // that direction, so a draw of 20 while moving right becomes 21.
        if (pointPosX >= transform.position.x)
        {
            //face right
            transform.localScale = new Vector2(1, 1);
            pointPosX += 1;
            moveSpeed = new Vector2(runSpeed, 0);
        }
        else
        {
            //face left
            transform.localScale = new Vector2(-1, 1);
            pointPosX -= 1;
            moveSpeed = new Vector2(-runSpeed, 0);
        }
        childSkeleton.state.SetAnimation(0, runName, true);
        isMove = true;
    }
    void FixedUpdate()
    {
        if (isMove)
        {
            // Only horizontal distance counts, because the target uses the fry's own Y.
            distance = Vector2.Distance(transform.position, new Vector2(pointPosX, transform.position.y));
            //arrived
            if (distance <= 0.1f)
            {
                isMove = false;
                RandomState();
            }
            else
            {
                // Translate applies rotation but not the flipped scale, so moveSpeed carries the
                // sign itself.
                transform.Translate(moveSpeed * Time.fixedDeltaTime);
            }
        }
    }
    //random idle state
    void RandomState()
    {
        if (isClick) { return; }
        // Integer Range excludes 3, giving 0, 1 or 2 for the three states.
        int random = UnityEngine.Random.Range(0, 3);
        if (random == 0)
        { _DinosaurState = DinosaurState.Blink; }
        else if (random == 1)
        { _DinosaurState = DinosaurState.LookAround; }
        else if (random == 2)
        { _DinosaurState = DinosaurState.Howl; }
    }
    private IEnumerator BeSeized()
    {
        transform.SetParent(null);                                                                                        //unparent
        TweenPosition.Begin(childObject, 0.2f, new Vector3(0, 0, 0));
        // After unparenting, localPosition equals world position, so this lifts the fry 1 unit in
        // world space.
        TweenPosition.Begin(gameObject, 0.2f, transform.localPosition + new Vector3(0, 1f, 0));         //move a bit
        childSkeleton.state.SetAnimation(0, "fei", true);

        yield return new WaitForSeconds(0.2f);                                  //wait a bit
        StartCoroutine(HandcuffsShow());                                        //handcuff
        App.MgrAudio.MultPlay("dino5_" + UnityEngine.Random.Range(1,3), 1f);
        yield return new WaitForSeconds(0.6f);                                  //wait a bit
        // The skeleton is mirrored when scale X is negative, so the fei/fei2 choice against the
        // inherited carPackage X is swapped to keep the same on-screen facing.
        if (transform.localScale.x > 0)
        {
            if (transform.position.x >= carPackage.position.x) { childSkeleton.state.SetAnimation(0, "fei", true); } else { childSkeleton.state.SetAnimation(0, "fei2", true); }
        }
        else
        {
            if (transform.position.x >= carPackage.position.x) { childSkeleton.state.SetAnimation(0, "fei2", true); } else { childSkeleton.state.SetAnimation(0, "fei", true); }
        }
        StartCoroutine(CollectionMove(3000));                                   //start moving
    }
}
