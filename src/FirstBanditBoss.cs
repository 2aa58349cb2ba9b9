/*
 * Drives a boss bandit that loops a driving animation and plays brief anger or hit reactions
 * through its public methods. It becomes catchable only once the BossGetOut coroutine has dropped
 * it at fallPosition. Reactions return to driving through a named Invoke, which BossGetOut cancels
 * first. A click then counts the boss in bossNumber and runs BeSeized, which picks a flying
 * animation by the side of carPackage it is on before CollectionMove.
 */
using System.Collections;
using UnityEngine;

public class FirstBanditBoss : Bandit
{

    public Spine.Unity.SkeletonAnimation childSkeleton;

    /// <summary>
    /// Stays false until BossGetOut finishes, so clicks on the driving boss are ignored; the first
    /// accepted click clears it again.
    /// </summary>
    private bool canClick;
    public Transform fallPosition;

    void Start()
    {
        BanditStart();

        DinosaurDrive();

        UIEventListener.Get(gameObject).onClick += (go) =>
        {
            if (canClick)
            {
                DinosaurPolice._instance.DinosaurHappy();
                canClick = false;
                GetComponent<Collider2D>().enabled = false;

                App.MgrTool.TweenShake(childObject);
                App.MgrData.bossNumber++;

                StartCoroutine(BeSeized());
            }
        };
    }

    public void DinosaurDrive()
    {
        childSkeleton.state.SetAnimation(0, "kaiche", true);
    }

    public void DinosaurAnger()
    {
        childSkeleton.state.SetAnimation(0, "kaicheshengqi", false);
        Invoke("DinosaurDrive", 2);
    }

    public void DinosaurBeHit()
    {
        childSkeleton.state.SetAnimation(0, "beizhuang", false);
        Invoke("DinosaurDrive", 0.96f);
    }

    public IEnumerator BossGetOut()
    {
        // A hit or anger still pending would put the fallen boss back to driving.
        CancelInvoke("DinosaurDrive");
        transform.SetParent(fallPosition);
        childSkeleton.state.SetAnimation(0, "fei2", fallPosition ? true : false);
        iTween.MoveBy(childObject, iTween.Hash("y", 1f, "time", 0.4f, "easeType", iTween.EaseType.easeOutQuad));
        // The body eases onto fallPosition over 0.8 s while the child rises 1 unit for 0.4 s and
        // drops 1 unit for 0.3 s. The last 0.1 s settles the child, matching the 0.8 s total.
        MyTween.PositionPlay(gameObject, 0.8f, Vector3.zero, UITweener.Method.EaseIn, UITweener.Style.Once, 0);
        yield return new WaitForSeconds(0.4f);
        childSkeleton.state.SetAnimation(0, "yun2", true);
        iTween.MoveBy(childObject, iTween.Hash("y", -1f, "time", 0.3f, "easeType", iTween.EaseType.easeInCubic));
        yield return new WaitForSeconds(0.3f);
        MyTween.PositionPlay(childObject, 0.1f, Vector3.zero, UITweener.Method.EaseInOut, UITweener.Style.Once, 0);
        childSkeleton.GetComponent<MeshRenderer>().sortingOrder = 150;
        yield return new WaitForSeconds(0.1f);
        canClick = true;
    }
    
    IEnumerator BeSeized()
    {
        transform.SetParent(null);
        TweenPosition.Begin(gameObject, 0.2f, transform.localPosition + new Vector3(0, 1, 0));

        childSkeleton.state.SetAnimation(0, "yundaiji2", true);
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(HandcuffsShow());
        yield return new WaitForSeconds(0.6f);

        if (transform.position.x >= carPackage.position.x)
        {
            childSkeleton.state.SetAnimation(0, "fei", true);
        }
        else
        {
            childSkeleton.state.SetAnimation(0, "fei2", true);
        }

        StartCoroutine(CollectionMove(8000));
    }
}
