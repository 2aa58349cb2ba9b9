/*
 * Flies a coin into the object named Package and then removes it, through CoinMove, which CoinBox
 * starts for each coin. The coin is reparented under Package and tweened to its local origin,
 * while iTween moves its child 5 up and back down to form an arc. After about 1.1 s it plays a
 * sound, hides, and spawns an effect at Package; the effect and the coin are destroyed 3 s later.
 */
using UnityEngine;
using System.Collections;

public class Coin : MonoBehaviour {
    GameObject coinChild;
    Transform carPackage;
    public GameObject effect;

    public IEnumerator CoinMove()
    {
        coinChild = transform.GetChild(0).gameObject;
        carPackage = GameObject.Find("Package").transform;
        coinChild.GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(0.1f);
        // Reparenting comes first, so the Vector3.zero target below means Package's own position.
        transform.SetParent(carPackage);
        iTween.MoveBy(coinChild, iTween.Hash("y", 5f, "time", .5f, "easeType", iTween.EaseType.easeOutQuad));
        MyTween.PositionPlay(gameObject, 1f, Vector3.zero, UITweener.Method.EaseIn, UITweener.Style.Once, 0);
        MyTween.ScalePlay(gameObject, 1f, Vector3.one * 0.8f, UITweener.Method.EaseInOut, UITweener.Style.Once, 0);

        yield return new WaitForSeconds(0.5f);
        iTween.MoveBy(coinChild, iTween.Hash("y", -5, "time", .5f, "easeType", iTween.EaseType.easeInCubic));
        yield return new WaitForSeconds(0.5f);
        App.MgrAudio.MultPlay("get_award", 1f, 1.0f);
        gameObject.SetActive(false);
        GameObject m_Effect = Instantiate(effect, carPackage.transform.position, Quaternion.identity);
        m_Effect.transform.SetParent(carPackage);
        yield return new WaitForSeconds(3f);
        Destroy(m_Effect);
        Destroy(gameObject);
    }

}
