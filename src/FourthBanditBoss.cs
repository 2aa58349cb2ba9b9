//boss
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
/// <summary>
/// Boss bandit that drives, gets knocked loose and can only be seized after landing.
/// </summary>
public class FourthBanditBoss : Bandit
{
    public SkeletonAnimation childSkeleton;    //skeleton
    /// <summary>
    /// Starts false and is set only at the end of BossGetOut, so taps are ignored until the boss
    /// has landed.
    /// </summary>
    bool canClick;              //whether or not to click property

    public Transform fallPosition;                  //Parent object for falling status
    private void Start()
    {
        BanditStart();
        //init
        DinosaurDrive();
        UIEventListener.Get(gameObject).onClick += delegate (GameObject go)
        {
            if (canClick)
            {
                //police dinosaur is happy
                DinosaurPolice._instance.DinosaurHappy();
                // Cleared together with the collider so one seizure counts only once in
                // bossNumber.
                canClick = false;
                GetComponent<Collider2D>().enabled = false;
                App.MgrTool.TweenShake(childObject);
                //BE SEIZED
                App.MgrData.bossNumber++;
                StartCoroutine(BeSeized());
            }
        };
    }
    public void DinosaurDrive()
    {
        childSkeleton.state.SetAnimation(0, "kaiche", true);
    }
    //Anger
    public void DinosaurAnger()
    {
        childSkeleton.state.SetAnimation(0, "kaicheshengqi", false);
        // After the 2 s anger clip, the looping drive animation is restored.
        Invoke("DinosaurDrive", 2);
    }
    //Be hit
    public void DinosaurBeHit()
    {
        childSkeleton.state.SetAnimation(0, "beizhuang", false);
        // The delay of 0.96 s matches the length of the hit clip before driving resumes.
        Invoke("DinosaurDrive", 0.96f);
    }
    /// <summary>
    /// ///////////////////////////Basic method//////////////////////////////
    /// </summary>
    //The boss bounces off the position and moves down to the initial position
    public IEnumerator BossGetOut()
    {
        // A hit or anger still pending would put the fallen boss back to driving.
        CancelInvoke("DinosaurDrive");
        // Reparenting first means the zero-position tween below moves the boss onto fallPosition.
        transform.SetParent(fallPosition);
        childSkeleton.state.SetAnimation(0, "fei2", fallPosition);
        iTween.MoveBy(childObject, iTween.Hash("y", 1f, "time", 0.4f, "easeType", iTween.EaseType.easeOutQuad));
        MyTween.PositionPlay(gameObject, 0.8f, Vector3.zero, UITweener.Method.EaseIn);                                //sinking
        yield return new WaitForSeconds(0.4f);
        childSkeleton.state.SetAnimation(0, "yun", true);
        iTween.MoveBy(childObject, iTween.Hash("y", -1f, "time", 0.3f, "easeType", iTween.EaseType.easeInCubic));
        yield return new WaitForSeconds(0.3f);
        MyTween.PositionPlay(childObject, 0.1f, Vector3.zero, UITweener.Method.EaseInOut);
        // Lifted above the water layers so the landed boss draws on top before it becomes
        // clickable.
        childSkeleton.GetComponent<MeshRenderer>().sortingOrder = 150;
        yield return new WaitForSeconds(0.1f);
        canClick = true;
    }
    //been seized
    private IEnumerator BeSeized()
    {
        // Detached from fallPosition so the lift tween and the later carry are not moved by a
        // parent.
        transform.SetParent(null);                                                                                        //unparent
        TweenPosition.Begin(gameObject, 0.2f, transform.localPosition + new Vector3(0, 1f, 0));         //move a bit
        childSkeleton.state.SetAnimation(0, "yun", true);                        //play state

        yield return new WaitForSeconds(0.2f);                                  //wait a bit
        StartCoroutine(HandcuffsShow());                                        //handcuff
        yield return new WaitForSeconds(0.6f);                                  //wait a bit
        // The flying pose is chosen by which side of the car the boss is on, so it faces the
        // direction it travels.
        if (transform.position.x >= carPackage.position.x) { childSkeleton.state.SetAnimation(0, "fei", true); } else { childSkeleton.state.SetAnimation(0, "fei2", true); }
        StartCoroutine(CollectionMove(4000));                                   //start moving
    }
}
