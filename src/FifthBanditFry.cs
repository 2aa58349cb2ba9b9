/*
 * Runs a clickable fry bandit that, by its Character setting, either idles on the spot cycling
 * random one-shot Spine animations or swims between random points around where it spawned. The
 * idle loop runs RandomState, then the _DinosaurState setter, then RandomState again after a
 * delay. The swim loop runs StartMoveToPoint, then FixedUpdate stepping toward the target, then
 * StartMoveToPoint again after a 2–3 s rest. A click sets isClick, which both loops check before
 * doing more, and BeSeized then lifts the bandit, shows the handcuffs and hands it to
 * CollectionMove.
 */
using System.Collections;
using UnityEngine;

public class FifthBanditFry : Bandit
{
    public enum Character
    {
        Stand, Swimming
    }

    private enum DinosaurState
    {
        Blink, LookAround, Howl
    }

    public Character _Character;

    private DinosaurState m_DinosaurState;

    /// <summary>
    /// Setting the state that is already current does not replay it but rerolls through
    /// RandomState, so two accepted states in a row differ. The field starts at Blink, so a first
    /// roll of Blink is rerolled too. Each accepted state plays its one-shot, queues the breathing
    /// loop and schedules the next pick 2.8–3.3 s later.
    /// </summary>
    private DinosaurState _DinosaurState
    {
        get { return m_DinosaurState; }
        set
        {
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
            childSkeleton.state.AddAnimation(0, "huxi", true, 0);
            // The scheduled call still fires after a click, but RandomState returns at once when
            // isClick is set, which ends the idle loop.
            App.MgrTool.YieldMethod(Random.Range(2.8f, 3.3f), () =>
            {
                RandomState();
            });
            m_DinosaurState = value;
        }
    }

    public Spine.Unity.SkeletonAnimation childSkeleton;

    private Rigidbody2D thisRigidbody;
    private Vector2 nowPos;
    private Vector2 pointPos;
    private bool isClick;
    private float distance;
    private bool isMove;
    public FingerTipClick fingertip;
    private bool isShow;

    void Start()
    {
        BanditStart();
        thisRigidbody = GetComponent<Rigidbody2D>();
        nowPos = transform.position;

        // Clearing isMove stops FixedUpdate from moving the fry further, and disabling the
        // collider takes it out of later clicks so fryNumber counts it once.
        UIEventListener.Get(gameObject).onClick += (go) =>
        {
            DinosaurPolice._instance.DinosaurHappy();
            isClick = true;
            isMove = false;
            GetComponent<Collider2D>().enabled = false;
            App.MgrTool.TweenShake(childObject);
            App.MgrData.fryNumber++;

            StartCoroutine(BeSeized());

            if (fingertip)
            {
                fingertip.FingerTipDisapperar();
            }
        };

        if (_Character == Character.Stand)
        {
            childSkeleton.state.AddAnimation(0, "huxi", true, 0);
            TweenPosition.Begin(childObject, 0.2f, new Vector3(0, 0, 0));
            RandomState();
        }
        else
        {
            StartMoveToPoint();
        }

        VisibleEvent.Get(gameObject).Event_BecameVisible += () =>
        {
            isShow = true;
        };

        VisibleEvent.Get(gameObject).Event_BecameInvisible += () =>
        {
            isShow = false;
        };

        // Integer Random.Range excludes its upper bound, so one of six swim sounds (1–6) plays,
        // and only while the bandit is on screen.
        childSkeleton.state.Event += (Spine.TrackEntry trackEntry, Spine.Event e) =>
        {
            if (e.Data.Name == "swim")
            {
                if (isShow)
                    App.MgrAudio.MultPlay("underwater_dinosaur_swimming_" + Random.Range(1, 7));
            }
        };
    }

    public Vector2 moveRange = new Vector2(-18, 18);
    private float moveSpeed = 1;

    private void StartMoveToPoint()
    {
        if (isClick) return;

        // With the default moveRange of (-18, 18), x is drawn between nowPos.x + 18 and nowPos.x −
        // 18, and y between nowPos.y − 18 and nowPos.y + 18. Both are measured from the spawn
        // point, not the current position.
        pointPos = new Vector2(Random.Range(nowPos.x - moveRange.x, nowPos.x + moveRange.x), Random.Range(nowPos.y - moveRange.y, nowPos.y + moveRange.y));

        // Targets whose x lies within 2 units of the spawn x are redrawn recursively; with
        // nowPos.x = 0, any x in [-2, 2] is redrawn.
        if (pointPos.x <= nowPos.x + 2 && pointPos.x >= nowPos.x - 2)
        {
            StartMoveToPoint();
            return;
        }

        if (pointPos.x >= transform.position.x)
        {
            transform.localScale = new Vector2(1, 1);
            pointPos.x += 1;
        }
        else
        {
            transform.localScale = new Vector2(-1, 1);
            pointPos.x -= 1;
        }

        childSkeleton.state.SetAnimation(0, "youyong", true);



        isMove = true;
    }

    private void FixedUpdate()
    {
        if (isMove)
        {
            // MoveTowards never overshoots. At moveSpeed 1 and a 0.02 s fixed step the bandit
            // advances 0.02 units per step, so it reliably gets within the 0.1 arrival distance.
            distance = Vector2.Distance(transform.position, pointPos);
            if (distance <= 0.1f)
            {
                isMove = false;
                childSkeleton.state.SetAnimation(0, "fudaiji", true);
                App.MgrTool.YieldMethod(Random.Range(2f, 3f), () =>
                {
                    StartMoveToPoint();
                });
            }
            else
            {
                transform.position = Vector2.MoveTowards(transform.position, pointPos, moveSpeed * Time.fixedDeltaTime);
            }
        }
    }

    private void RandomState()
    {
        if (isClick) return;

        int number = Random.Range(0, 3);

        if (number == 0)
        {
            _DinosaurState = DinosaurState.Blink;
        }
        else if (number == 1)
        {
            _DinosaurState = DinosaurState.LookAround;
        }
        else if (number == 2)
        {
            _DinosaurState = DinosaurState.Howl;
        }
    }

    IEnumerator BeSeized()
    {
        // After detaching, localPosition equals the world position, so the tween lifts the bandit
        // 1 unit over 0.2 s.
        transform.SetParent(null);
        TweenPosition.Begin(childObject, 0.2f, new Vector3(0, 0, 0));
        TweenPosition.Begin(gameObject, 0.2f, transform.localPosition + new Vector3(0, 1, 0));

        childSkeleton.state.SetAnimation(0, "zhuangfei2", true);
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(HandcuffsShow());

        App.MgrAudio.MultPlay("dino2_" + Random.Range(1, 3));
        yield return new WaitForSeconds(0.6f);
        childSkeleton.state.SetAnimation(0, "zhuangfei2", true);
        StartCoroutine(CollectionMove(1000));
    }
}
