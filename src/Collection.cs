/*
 * Flies a collectible into the object named Package along a 1.2 s timeline split into halves. In
 * the first half, the child rises 5 while the root tweens to Package's origin and scales to 1. At
 * the midpoint, the child's sorting order becomes afterOrde so it draws on top as it drops. At the
 * end the child hides, an effect spawns, and both are destroyed 1 s later.
 */
using UnityEngine;
using System.Collections;

public class Collection : MonoBehaviour {

    GameObject childObject;
     SpriteRenderer  childSprite;

    public GameObject effect;

    public int afterOrde=100;

    void Start()
    {
        childObject = transform.GetChild(0).gameObject;
         childSprite = childObject.GetComponent<SpriteRenderer>();
}

    /// <summary>
    /// Needs Start to have run first, since it uses the cached child and its sprite.
    /// </summary>
    public IEnumerator CollectionMove()
    {
        float duration = 1.2f;
        Transform carPackage = GameObject.Find("Package").transform;
        yield return new WaitForSeconds(0.1f);
        transform.SetParent(carPackage);
        iTween.MoveBy(childObject, iTween.Hash("y", 5f, "time", duration*0.5f, "easeType", iTween.EaseType.easeOutQuad));

        MyTween.PositionPlay(gameObject, duration, Vector3.zero, UITweener.Method.EaseIn, UITweener.Style.Once, 0);
        TweenScale.Begin(gameObject, duration * 0.5f, Vector3.one);
        yield return new WaitForSeconds(duration * 0.5f);
        childSprite.sortingOrder = afterOrde;
        iTween.MoveBy(childObject, iTween.Hash("y", -5, "time", duration * 0.5f, "easeType", iTween.EaseType.easeInCubic));

        yield return new WaitForSeconds(duration*0.5f);
        App.MgrAudio.MultPlay("get_award", 1f, 1.0f);
        childObject.SetActive(false);
        GameObject m_Effect = Instantiate(effect, carPackage.transform.position, Quaternion.identity);
        m_Effect.transform.SetParent(carPackage);
        Destroy(m_Effect,1f);
        Destroy(gameObject, 1f);
    }
}
