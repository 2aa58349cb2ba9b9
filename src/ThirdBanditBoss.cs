/*
 * Runs the boss bandit through driving, a knocked-off fall and capture. Anger and hit clips play
 * once, and DinosaurDrive is invoked again by name to bring back the looping drive clip.
 * BossGetOut swaps to the second skeleton, moves the boss under fallPosition and plays the fall.
 * Only when the fall ends does canClick become true, so a click before then does nothing. The
 * click clears canClick and disables the collider so it counts once, raises bossNumber and runs
 * BeSeized, which lifts the boss, shows handcuffs and starts CollectionMove.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;

public class ThirdBanditBoss : Bandit
{
    public SkeletonAnimation childSkeleton_1;
    public SkeletonAnimation childSkeleton_2;
    bool canClick;
    public Transform fallPosition;
    // Use this for initialization
    void Start()
    {
        BanditStart();
        DinosaurDrive();
        UIEventListener.Get(gameObject).onClick += (go) => {
            if (canClick)
            {
                DinosaurPolice._instance.DinosaurHappy();
                canClick = false;
                GetComponent<Collider2D>().enabled = false;
                App.MgrTool.TweenShake(childObject, 0);
                ++App.MgrData.bossNumber;
                StartCoroutine(BeSeized());
            }
        };
    }

    public void DinosaurDrive()
    {
        childSkeleton_1.state.SetAnimation(0, "kaiche", true);
    }

    public void DinosaurAnger()
    {
        childSkeleton_1.state.SetAnimation(0, "kaicheshengqi", false);

        // The anger clip is not looped, so the drive loop is restarted by name after 2 seconds.
        Invoke("DinosaurDrive", 2f);
    }

    public void DinosaurBeHit()
    {
        childSkeleton_1.state.SetAnimation(0, "beizhuang", false);

        // Same pattern as the anger clip, with a 0.96 second delay before driving resumes.
        Invoke("DinosaurDrive", 0.96f);
    }

    public IEnumerator BossGetOut()
    {
        childSkeleton_1.gameObject.SetActive(false);
        childSkeleton_2.gameObject.SetActive(true);

        transform.SetParent(fallPosition);
        childSkeleton_2.state.SetAnimation(0, "zhuangfei", fallPosition);
        iTween.MoveBy(childObject, iTween.Hash("y", 1f, "time", 0.4f, "easeType", iTween.EaseType.easeOutQuad));

        // After the reparent, local zero is fallPosition itself, so the boss slides there over 0.8
        // s while childObject rises 1 unit for 0.4 s and then drops 1 unit for 0.3 s, a net
        // vertical offset of zero.
        MyTween.PositionPlay(gameObject, 0.8f, Vector3.zero, UITweener.Method.EaseIn, UITweener.Style.Once, 0f);

        yield return new WaitForSeconds(0.4f);

        childSkeleton_2.state.SetAnimation(0, "yun2", true);
        iTween.MoveBy(childObject, iTween.Hash("y", -1f, "time", 0.3f, "easeType", iTween.EaseType.easeInCubic));

        yield return new WaitForSeconds(0.3f);

        MyTween.PositionPlay(childObject, 0.1f, Vector3.zero, UITweener.Method.EaseInOut, UITweener.Style.Once, 0f);
        childSkeleton_2.GetComponent<MeshRenderer>().sortingOrder = 128;

        yield return new WaitForSeconds(0.1f);

        // The waits add up to 0.4 + 0.3 + 0.1 = 0.8 s, the length of the slide, so clicks are
        // accepted only once the boss has landed.
        canClick = true;
    }

    IEnumerator BeSeized()
    {
        // After detaching, localPosition is in world space, so the 1 unit lift is measured in the
        // world.
        transform.SetParent(null);
        TweenPosition.Begin(gameObject, 0.2f, transform.localPosition + new Vector3(0, 1, 0));
        childSkeleton_2.state.SetAnimation(0, "yun1", true);

        yield return new WaitForSeconds(0.2f);

        StartCoroutine(HandcuffsShow());

        yield return new WaitForSeconds(0.6f);

        childSkeleton_2.state.SetAnimation(0, "zhuangfei", true);

        StartCoroutine(CollectionMove(8000));
    }
}
