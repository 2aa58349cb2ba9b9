/*
 * Controls the stage two boss. It loops a driving animation and plays one-shot angry and hit
 * reactions that fall back to driving. BossGetOut throws the boss out to fallPosition in a short
 * hop, and only after that does a click count the capture and run the seize sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

/// <summary>
/// 第二关强盗Boss控制.
/// </summary>
public class SecondBanditBoss : Bandit
{
    public SkeletonAnimation childSkeleton_1;
    public SkeletonAnimation childSkeleton_2;
    /// <summary>
    /// Set true only at the end of BossGetOut and cleared by the first accepted click, so the boss
    /// can be caught only once and only after landing.
    /// </summary>
    bool canClick = false;//警车是否已经就位

    public Transform fallPosition;

    void Start()
    {
        BanditStart();
        DinosaurDrive();

        UIEventListener.Get(gameObject).onClick += (GameObject go) =>
        {
            if (canClick)
            {
                DinosaurPolice._instance.DinosaurHappy();

                canClick = false;
                // Switching off the collider blocks further clicks, so bossNumber is counted once.
                GetComponent<Collider2D>().enabled = false;
                App.MgrTool.TweenShake(childObject, 0);
                App.MgrData.bossNumber++;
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
        // Returns to the looping drive animation after 2 s; DinosaurBeHit does the same after 0.96
        // s.
        Invoke("DinosaurDrive", 2);
    }

    public void DinosaurBeHit()
    {
        childSkeleton_1.state.SetAnimation(0, "beizhuang", false);
        Invoke("DinosaurDrive", 0.96f);
    }

    public IEnumerator BossGetOut()
    {
        childSkeleton_1.gameObject.SetActive(false);
        childSkeleton_2.gameObject.SetActive(true);

        transform.SetParent(fallPosition);
        childSkeleton_2.state.SetAnimation(0, "zhuangfei", fallPosition);
        iTween.MoveBy(childObject, iTween.Hash("y", 1f, "time", 0.4f, "easeType", iTween.EaseType.easeOutQuad));

        // While parented to fallPosition, the body tweens to its local origin over 0.8 s.
        // Meanwhile the child hops 1 unit up in 0.4 s and back down in 0.3 s, and with the final
        // 0.1 s settle the waits also add up to 0.8 s.
        MyTween.PositionPlay(gameObject, 0.8f, Vector3.zero, UITweener.Method.EaseIn, UITweener.Style.Once);
        yield return new WaitForSeconds(0.4f);


        childSkeleton_2.state.SetAnimation(0, "yun2", true);
        iTween.MoveBy(childObject, iTween.Hash("y", -1f, "time", 0.3f, "easeType", iTween.EaseType.easeInCubic));

        yield return new WaitForSeconds(0.3f);
        MyTween.PositionPlay(childObject, 0.1f, Vector3.zero, UITweener.Method.EaseInOut, UITweener.Style.Once);
        childSkeleton_2.GetComponent<MeshRenderer>().sortingOrder = 150;
        yield return new WaitForSeconds(0.1f);

        canClick = true;
    }

    IEnumerator BeSeized()
    {
        transform.SetParent(null);
        // After unparenting, localPosition equals the world position, and the body rises 1 unit in
        // 0.2 s.
        TweenPosition.Begin(gameObject, 0.2f, transform.localPosition + new Vector3(0, 1, 0));
        childSkeleton_2.state.SetAnimation(0, "yun1", true);

        yield return new WaitForSeconds(0.2f);
        StartCoroutine(HandcuffsShow());

        yield return new WaitForSeconds(0.6f);
        childSkeleton_2.state.SetAnimation(0, "zhuangfei", true);
        StartCoroutine(CollectionMove(8000));
    }
}
