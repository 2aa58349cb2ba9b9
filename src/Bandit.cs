/*
 * Shared behaviour for bandits, used by subclasses through protected members. BanditStart caches
 * the Package transform and must run before CollectionMove, or carPackage is null. HandcuffsShow
 * fades the handcuffs in, rotates their child upright, then fades them out. CollectionMove carries
 * the bandit into the package with a hop, then hides it, spawns an effect and pushes the Police
 * car down.
 */
using UnityEngine;
using System.Collections;

public class Bandit : MonoBehaviour {
    public GameObject childObject;
    protected Transform carPackage;
    
    public GameObject handcuffs;
    public GameObject handcuffsChild;
    public GameObject effect;

    protected void BanditStart()
    {
        carPackage = GameObject.Find("Package").transform;
    }
    protected IEnumerator HandcuffsShow()
    {
        // Detaching keeps the handcuffs in place in the world while the bandit moves away; the
        // scale is reset to 1 after detaching.
        handcuffs.transform.SetParent(null);
        handcuffs.transform.localScale = Vector2.one;
       TweenAlpha.Begin(handcuffs, 0.2f, 1);
        TweenAlpha.Begin(handcuffsChild, 0.2f, 1);
        yield return new WaitForSeconds(0.2f);
        // The fade-in lasts 0.2 s, so the rotation starts once the cuffs are fully visible.
        TweenRotation rota = TweenRotation.Begin(handcuffsChild, 0.2f, Quaternion.Euler(0, 0, 0));
        rota.method = UITweener.Method.EaseIn;
        yield return new WaitForSeconds(0.2f);
        TweenAlpha.Begin(handcuffs, 0.2f, 0);
        TweenAlpha.Begin(handcuffsChild, 0.2f, 0);    
    }
    protected IEnumerator CollectionMove(int force=8000)
    {
        transform.SetParent(carPackage);
        // The child rises 5 units in 0.6 s and falls back 5 units in the next 0.6 s, matching the
        // 1.2 s position tween.
        iTween.MoveBy(childObject, iTween.Hash("y", 5f, "time", .6f, "easeType", iTween.EaseType.easeOutQuad));
        MyTween.PositionPlay(gameObject, 1.2f, Vector3.zero, UITweener.Method.EaseIn, UITweener.Style.Once, 0);
        {
            yield return new WaitForSeconds(.6f);
            iTween.MoveBy(childObject, iTween.Hash("y", -5f, "time", .6f, "easeType", iTween.EaseType.easeInCubic));
            // A high sorting order draws the falling bandit above other sprites.
            childObject.GetComponentInChildren<Renderer>().sortingOrder = 100;

            yield return new WaitForSeconds(.6f);
            App.MgrAudio.MultPlay("indextouch");
            childObject.SetActive(false);
            GameObject go = Instantiate(effect, carPackage.transform.position, Quaternion.identity);

            go.transform.SetParent(carPackage);
            // The car body is pushed down by the force parameter, 8000 by default.
            Rigidbody2D carbody = GameObject.FindGameObjectWithTag("Police").GetComponent<Rigidbody2D>();
                carbody.AddForce(Vector2.down * force);
            Destroy(go, 1f);
            Destroy(gameObject, 1f);
        }
    }
}
