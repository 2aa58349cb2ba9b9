/*
 * Runs a clickable fry bandit that walks horizontally to random x targets around its spawn point,
 * plays a random one-shot reaction on arrival, and sets off again 2.5–3 s later. JumpRun and Run
 * differ only in run animation and speed, while Sleepy loops a waiting animation and never walks.
 * The loop runs StartMoveToPoint, FixedUpdate, PlayStateAnimation, the _DinosaurState setter and a
 * delayed StartMoveToPoint, and it ends because StartMoveToPoint checks isClick. A click counts
 * the fry in fryNumber and runs BeSeized.
 */
using System.Collections;
using UnityEngine;

public class FirstBanditFry : Bandit
{
    public enum Character
    {
        JumpRun, Run, Sleepy
    }

    private enum DinosaurState
    {
        Howl, Jump, LookAround
    }

    public Character _Character;

    private DinosaurState m_DinosaurState;

    /// <summary>
    /// Repeating the current state rerolls through PlayStateAnimation, so consecutive reactions
    /// differ; the field starts at Howl, so a first roll of Howl is rerolled. PlayStateAnimation
    /// has no isClick check, but the scheduled StartMoveToPoint does.
    /// </summary>
    private DinosaurState _DinosaurState
    {
        get { return m_DinosaurState; }
        set
        {
            if (value == m_DinosaurState)
            {
                PlayStateAnimation();
                return;
            }
            switch (value)
            {
                case DinosaurState.Howl:
                    childSkeleton.state.SetAnimation(0, "jiaofengnu", false);
                    break;

                case DinosaurState.Jump:
                    childSkeleton.state.SetAnimation(0, "tiaozhangzui", false);
                    break;

                case DinosaurState.LookAround:
                    childSkeleton.state.SetAnimation(0, "changshijiandaiji2", false);
                    break;
            }
            childSkeleton.state.AddAnimation(0, "huxi", true, 0);
            App.MgrTool.YieldMethod(Random.Range(2.5f, 3f), () =>
            {
                StartMoveToPoint();
            });
            m_DinosaurState = value;
        }
    }

    public Spine.Unity.SkeletonAnimation childSkeleton;

    /// <summary>
    /// Offsets from the spawn x that give the walk bounds; the default makes pointRange span
    /// nowPos.x − 20 to nowPos.x + 20. Only x is used.
    /// </summary>
    public Vector2 MoveRange = new Vector2(-20, 20);

    private Rigidbody2D thisRigidbody;
    private Vector2 pointRange;

    private Vector2 nowPos;
    private float pointPosX;
    private string runName;
    private float runSpeed;
    private bool isClick;
    private float distance;
    private bool isMove;
    private Vector2 moveSpeed;
    public FingerTipClick fingertip;
    private bool isShow;

    void Start()
    {
        BanditStart();

        thisRigidbody = GetComponent<Rigidbody2D>();
        nowPos = transform.position;
        pointRange = new Vector2(nowPos.x + MoveRange.x, nowPos.x + MoveRange.y);

        switch (_Character)
        {
            case Character.JumpRun:
                runName = "pao2";
                runSpeed = 4;
                StartMoveToPoint();
                break;

            case Character.Run:
                runName = "paozhangzui";
                runSpeed = 2;
                StartMoveToPoint();
                break;

            case Character.Sleepy:
                childSkeleton.state.SetAnimation(0, "changshijiandengdai", true);
                break;
        }

        UIEventListener.Get(gameObject).onClick += (go) =>
        {
            DinosaurPolice._instance.DinosaurHappy();
            isClick = true;
            isMove = false;
            GetComponent<Collider2D>().enabled = false;
            App.MgrTool.TweenShake(childObject);

            childObject.GetComponent<Collider2D>().enabled = false;
            App.MgrData.fryNumber++;

            StartCoroutine(BeSeized());

            if (fingertip)
            {
                fingertip.FingerTipDisapperar();
            }
        };

        VisibleEvent.Get(gameObject).Event_BecameVisible += () =>
        {
            isShow = true;
        };

        VisibleEvent.Get(gameObject).Event_BecameInvisible += () =>
        {
            isShow = false;
        };

        childSkeleton.state.Event += (Spine.TrackEntry trackEntry, Spine.Event e) =>
        {
            if (e.Data.Name == "step")
            {
                if (isShow)
                    App.MgrAudio.MultPlay("footstep_" + Random.Range(1, 6));
            }
        };
    }

    private void StartMoveToPoint()
    {
        if(isClick)return;

        pointPosX = Random.Range(pointRange.x, pointRange.y);

        // Targets within 2 units of the spawn x are redrawn recursively; with nowPos.x = 5,
        // anything in [3, 7] is redrawn.
        if (pointPosX <= nowPos.x + 2 && pointPosX >= nowPos.x - 2)
        {
            StartMoveToPoint();
            return;
        }

        // The facing flip, the extra unit past the target and the sign of moveSpeed all follow
        // which side of the current position the target lies on.
        if (pointPosX >= transform.position.x)
        {
            transform.localScale = new Vector2(1, 1);
            pointPosX += 1;
            moveSpeed = new Vector2(runSpeed, 0);
        }
        else
        {
            transform.localScale = new Vector2(-1, 1);
            pointPosX -= 1;
            moveSpeed = new Vector2(-runSpeed, 0);
        }

        childSkeleton.state.SetAnimation(0, runName, true);

        isMove = true;
    }

    private void FixedUpdate()
    {
        if (isMove)
        {
            // Only the x gap counts, since the target point takes the current y. At runSpeed 4 and
            // a 0.02 s fixed step, each step moves 0.08 units. That is less than the 0.2-wide
            // arrival window, so the check is not stepped over.
            distance = Vector2.Distance(transform.position, new Vector2(pointPosX, transform.position.y));

            if (distance <= 0.1f)
            {
                isMove = false;
                PlayStateAnimation();
            }
            else
            {
                transform.Translate(moveSpeed * Time.fixedDeltaTime);
            }
        }
    }

    private void PlayStateAnimation()
    {
        int number = Random.Range(0, 3);
        
        if (number == 0)
        {
            _DinosaurState = DinosaurState.Howl;
        }
        else if (number == 1)
        {
            _DinosaurState = DinosaurState.Jump;
        }
        else if (number == 2)
        {
            _DinosaurState = DinosaurState.LookAround;
        }
    }

    IEnumerator BeSeized()
    {
        // Making the body static keeps physics from moving the bandit while it is tweened and
        // carried away.
        GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        transform.SetParent(null);
        TweenPosition.Begin(gameObject, 0.2f, transform.localPosition + new Vector3(0, 1, 0));

        childSkeleton.state.SetAnimation(0, "fei3", true);
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(HandcuffsShow());
        App.MgrAudio.MultPlay("dino1_" + Random.Range(1, 3));
        yield return new WaitForSeconds(0.6f);

        // Picks fei3 or fei2 from both the facing and the side of carPackage. Facing right (scale
        // x > 0) at or right of carPackage gives fei3, and facing left there gives fei2. The two
        // swap on the other side.
        if (transform.localScale.x > 0)
        {
            if (transform.position.x >= carPackage.position.x)
            {
                childSkeleton.state.SetAnimation(0, "fei3", true);
            }
            else
            {
                childSkeleton.state.SetAnimation(0, "fei2", true);
            }
        }
        else
        {
            if (transform.position.x >= carPackage.position.x)
            {
                childSkeleton.state.SetAnimation(0, "fei2", true);
            }
            else
            {
                childSkeleton.state.SetAnimation(0, "fei3", true);
            }
        }

        StartCoroutine(CollectionMove(8000));
    }
}
