/*
 * Plays the fifth bandit boss, a Bandit with two Spine children: childSkeleton_1 while driving and
 * childSkeleton_2 after falling out. BossGetOut swaps the skeletons, moves the boss under
 * fallPosition with a hop, raises its draw order, floats it to (1, 8.1) and bobs it, then sets
 * canClick. A click while canClick holds blocks further clicks, cheers the dinosaur, increments
 * App.MgrData.bossNumber and runs BeSeized.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;

public class FifthBanditBoss : Bandit {


    public SkeletonAnimation childSkeleton_1;
    public SkeletonAnimation childSkeleton_2;

    bool canClick;

    public Transform fallPosition;
    void Start()
    {
        BanditStart();
        DinosaurDrive();
        UIEventListener.Get(gameObject).onClick += delegate (GameObject go) {
            if (canClick)
            {
                DinosaurPolice._instance.DinosaurHappy();
                canClick = false;
                GetComponent<Collider2D>().enabled = false;
                App.MgrTool.TweenShake(childObject, 0 );
                App.MgrData.bossNumber++;
                StartCoroutine(BeSeized());
            }
        };
    }

    /// <summary>
    /// These methods share names with the DinosaurPolice methods but act only on this boss's
    /// driving skeleton. Anger and BeHit return to the driving loop after 2 s and 0.96 s.
    /// </summary>
    public void DinosaurDrive()//恐龙警监动作的额方法重写
    {
        childSkeleton_1.state.SetAnimation(0, "kaiche", true);

    }

    public void DinosaurAnger()
    {
        childSkeleton_1.state.SetAnimation(0, "kaicheshengqi", false);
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
        transform.SetParent(fallPosition);//小偷从车上掉下来
        // fallPosition is passed as the loop flag. A Unity object converts to bool as true when it
        // is present, so this clip loops.
        childSkeleton_2.state.SetAnimation(0, "fudaiji", fallPosition);

        iTween.MoveBy(childObject, iTween.Hash("y", 1f, "time", .4f, "easeType", iTween.EaseType.easeOutQuad));
        // After reparenting, a zero target tweens the boss onto fallPosition over 0.8 s.
        MyTween.PositionPlay(gameObject, 0.8f, Vector3.zero, UITweener.Method.EaseIn, UITweener.Style.Once, 0);

        yield return new WaitForSeconds(0.4f);
        childSkeleton_2.state.SetAnimation(0, "fudaiji",true);
        iTween.MoveBy(childObject, iTween.Hash("y", -1f, "time", .3f, "easeType", iTween.EaseType.easeInCubic));
        yield return new WaitForSeconds(0.3f);
        MyTween.PositionPlay(childObject, 0.1f, Vector3.zero, UITweener.Method.EaseInOut, UITweener.Style.Once, 0);
        // Order 128 draws the fallen boss above lower-ordered sprites.
        childSkeleton_2.GetComponent<MeshRenderer>().sortingOrder = 128;
        yield return new WaitForSeconds(0.1f);
        MyTween.PositionPlay(gameObject, 2f, new Vector2(1,8.1f), UITweener.Method.EaseInOut, UITweener.Style.Once, 0);
        

        // The 2 s wait lets the rise finish before the bob starts and clicks are accepted.
        yield return new WaitForSeconds(2f);
        MyTween.PositionPlay(gameObject, 1f, new Vector2(1, 7.9f), UITweener.Method.EaseInOut, UITweener.Style.PingPong, 0);
        canClick = true;


    }

    IEnumerator BeSeized()
    {
        transform.SetParent(null);
        // With no parent, localPosition is the world position, so this lifts the boss 1 unit over
        // 0.2 s.
        TweenPosition.Begin(gameObject, 0.2f, transform.localPosition + new Vector3(0, 1f, 0));
        childSkeleton_2.state.SetAnimation(0, "fudaiji",true);
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(HandcuffsShow());
        yield return new WaitForSeconds(0.6f);
        childSkeleton_2.state.SetAnimation(0, "fudaiji",true);
        StartCoroutine(CollectionMove(1000));
    }
    
}
