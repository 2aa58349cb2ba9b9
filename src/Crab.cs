/*
 * Drives a crab that rises when a Police-tagged collider enters showTrigger and sinks 3.5 down
 * when it leaves. While the collider is inside lookTrigger, the crab turns to watch it. The first
 * Police collider seen is cached in policeT. Update reads policeT only while isLook is set, on
 * every tenth frame, and picks one of three looking animations by horizontal distance;
 * CrabAnimationPlay skips a clip that is already playing.
 */
using UnityEngine;
using Spine.Unity;

public class Crab: MonoBehaviour {

    public GameObject m_Crab;
    public SkeletonAnimation crabAnim;

    public GameObject showTrigger;
    public GameObject lookTrigger;

    bool isLook;

    Transform policeT;

	void Start () {

        Collider2DEvent.Get(showTrigger).Event_TriggerEnter2D += delegate (GameObject go, Collider2D other) {
            if (other.tag == "Police")
            {
                App.MgrAudio.Play("underwater_crab_1", false, 1.0f, 1.0f);
                if (policeT == null)
                {
                    // Only this line sets policeT, which Update reads while isLook is true.
                    policeT = other.transform;
                }
                MyTween.PositionPlay(m_Crab,1,new Vector2(0,0.2f),UITweener.Method.EaseInOut,UITweener.Style.Once,0);
                crabAnim.enabled = true;
                crabAnim.state.SetAnimation(0, "daiji", true);

            }
        };
        Collider2DEvent.Get(showTrigger).Event_TriggerExit2D += delegate (GameObject go,Collider2D other) {
            if (other.tag == "Police")
            {
                App.MgrAudio.Play("underwater_crab_5", false, 1.0f, 1.0f);
                MyTween.PositionPlay(m_Crab, 1, new Vector2(0, -3.5f), UITweener.Method.EaseInOut, UITweener.Style.Once, 0);

            }
        };

        Collider2DEvent.Get(lookTrigger).Event_TriggerEnter2D += delegate (GameObject go, Collider2D other) {
            if (other.tag == "Police")
            {
                isLook = true;
            }
        };
        Collider2DEvent.Get(lookTrigger).Event_TriggerExit2D += delegate (GameObject go, Collider2D other) {
            if (other.tag == "Police")
            {
                isLook = false;
                // Leaving lookTrigger restores the idle loop directly rather than through
                // CrabAnimationPlay, so no crab sound plays here.
                crabAnim.state.SetAnimation(0, "daiji", true);
            }
        };
    }

    void Update()
    {

        if (isLook//不能单用FixedUpdate,Collider事件会在Update里调用，FixedUpdate更新会不同步，手机移动会卡
            && Time.frameCount % 10 == 0)
        {
            // With the crab at x = 10, police at x = 5 plays youkan2 and police at x = 15 plays
            // zuokan2. Anything within 4 on either side plays daiji2.
            if (policeT.position.x < transform.position.x - 4)
            {
                CrabAnimationPlay("youkan2");
            }
            else if (policeT.position.x > transform.position.x + 4)
            {
                CrabAnimationPlay("zuokan2");
            }
            else
            {
                CrabAnimationPlay("daiji2");
            }
        }

    }

    void CrabAnimationPlay(string animName)
    {
        if (crabAnim.AnimationName == animName)//螃蟹动作播放，避免重复赋值
        {
            return;
        }
        crabAnim.state.SetAnimation(0, animName, true);
        // Range(2, 5) on ints picks clip 2, 3 or 4.
        App.MgrAudio.MultPlay("underwater_crab_" + UnityEngine.Random.Range(2, 5), 1f, 1.0f);//螃蟹的音效
    }
}
