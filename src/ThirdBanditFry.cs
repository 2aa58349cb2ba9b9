/*
 * Runs a small bandit dinosaur that roams around its start x until it is clicked. Setting
 * _Character picks a clip and a speed and calls StartMoveToPoint, which chooses a target x and
 * sets isMove. FixedUpdate then moves toward that target and calls RandomState on arrival. Setting
 * _DinosaurState plays a one-shot idle clip followed by looping breathing, then calls
 * RandomCharacter 2.8 to 3.3 seconds later, which closes the cycle. A click sets isClick, which
 * makes StartMoveToPoint return at once, clears isMove, adds to fryNumber and runs BeSeized.
 * Footstep sounds come from Spine "step" events and play only while the object is visible.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;

public class ThirdBanditFry : Bandit
{
    /// <summary>
    /// Offsets added to the start x. With a start at x = 10, targets fall between -8 and 28.
    /// </summary>
    public Vector2 MoveRange = new Vector2(-18, 18);

    private enum DinosaurState { Blink, LookAround, Howl }

    DinosaurState m_DinosaurState;
    DinosaurState _DinosaurState
    {
        get{ return m_DinosaurState; }
        set{
            // Asking for the current state again replays nothing and rerolls through RandomState
            // instead, which can recurse until a different state is drawn. m_DinosaurState starts
            // as Blink, so a first draw of Blink is rerolled.
            if (value == m_DinosaurState) {
                RandomState();

                return;
            }

            switch (value)
            {
                case DinosaurState.Blink:
                    childSkeleton.state.SetAnimation(0, "huxizhayan", false);

                    break;
                case DinosaurState.LookAround:
                    childSkeleton.state.SetAnimation(0, "huxizhayanzichukan1", false);

                    break;
                case DinosaurState.Howl:
                    childSkeleton.state.SetAnimation(0, "jiaoshengqi2", false);

                    break;
            }

            // Queued with zero delay behind the one-shot clip, so breathing starts as soon as it
            // ends.
            childSkeleton.state.AddAnimation(0, "huxi", true, 0f);

            App.MgrTool.YieldMethod(Random.Range(2.8f, 3.3f), () => {
                RandomCharacter();
            });

            m_DinosaurState = value;
        }
    }

    private enum Character { Run, Walk }

    Character m_Character;
    Character _Character{
        get{ return m_Character; }
        set{            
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

            // StartMoveToPoint reads runName and runSpeed, so they are set above before this call.
            StartMoveToPoint();

            m_Character = value;
        }
    }

    public SkeletonAnimation childSkeleton;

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

    // Use this for initialization
    void Start()
    {
        BanditStart();

        thisRigidbody = GetComponent<Rigidbody2D>();

        nowPos = transform.position;
        // The absolute x bounds are computed once from the start position, so the roaming range
        // does not drift as the dinosaur moves.
        pointRange = new Vector2(nowPos.x + MoveRange.x, nowPos.x + MoveRange.y);

        RandomCharacter();

        UIEventListener.Get(gameObject).onClick += (go) => {
            DinosaurPolice._instance.DinosaurHappy();

            isClick = true;
            isMove = false;
            GetComponent<Collider2D>().enabled = false;

            App.MgrTool.TweenShake(childObject, 0);

            // The child's collider is disabled as well, so neither object takes further clicks.
            childObject.GetComponent<Collider2D>().enabled = false;

            ++App.MgrData.fryNumber;

            StartCoroutine(BeSeized());

            if (fingertip) {
                fingertip.FingerTipDisapperar();
            }
        };

        VisibleEvent.Get(gameObject).Event_BecameVisible += () => {
            isShow = true;
        };

        VisibleEvent.Get(gameObject).Event_BecameInvisible += () => {
            isShow = false;
        };

        childSkeleton.state.Event += (trackEntry, e) => {
            if (e.Data.Name == "step" && isShow) {
                // Integer Random.Range excludes the max, so clips footstep_1 to footstep_5 are
                // chosen.
                App.MgrAudio.MultPlay("footstep_" + Random.Range(1, 6));
            }
        };
    }

    void StartMoveToPoint()
    {
		if (isClick) {
			return;
		}

        pointPosX = Random.Range(pointRange.x, pointRange.y);

        // Targets within 2 units of the start x (nowPos is never updated) are redrawn recursively.
        // Note that the test uses the start x, not the current position.
        if (pointPosX <= nowPos.x + 2 && pointPosX >= nowPos.x - 2)
        {
            StartMoveToPoint();

            return;
        }

        // The x scale sign faces the sprite along the travel direction, and the target is pushed 1
        // unit further along that direction. Example: standing at x = 3 and drawing 7 makes the
        // target 8 and the velocity +runSpeed.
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

    void FixedUpdate()
    {
        if (isMove)
        {
            // y is copied from the current position, so only the x gap counts. At 3.6 units per
            // second with a 0.02 s fixed step, each step moves 0.072, less than the 0.2 wide
            // arrival window, so the target cannot be stepped over.
            distance = Vector2.Distance(transform.position, new Vector2(pointPosX, transform.position.y));

            if (distance <= 0.1f)
            {
                isMove = false;
                RandomState();
            }
            else{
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
        // Random.Range with ints excludes the max, so number is 0, 1 or 2.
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
        // Making the body static keeps physics from moving it while the capture tween runs.
        GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;

        transform.SetParent(null);
        TweenPosition.Begin(gameObject, 0.2f, transform.localPosition + new Vector3(0, 1, 0));
        childSkeleton.state.SetAnimation(0, "fei", true);

        yield return new WaitForSeconds(0.2f);

        StartCoroutine(HandcuffsShow());

        App.MgrAudio.MultPlay("dino4_" + Random.Range(1, 3));

        yield return new WaitForSeconds(0.6f);

        StartCoroutine(CollectionMove(8000));
        yield return new WaitForSeconds(0.6f);
    }
}
