/*drifting object*/
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// On press, the collider is switched off so the object ignores further presses while it animates.
/// A bottle then flies into the package and is destroyed, and a wood piece jumps, splashes and bobs
/// before its collider comes back on.
/// </summary>
public class Flotsam : MonoBehaviour
{
    public FlotsamType _FlotsamType;                             //Lost item category
    public GameObject childObject;
    /// <summary>
    /// Set only in the bottle branch of the press handler, just before CollectionMove starts.
    /// CollectionMove reads it to reparent the object and to place the effect.
    /// </summary>
    private Transform carPackage;
    public GameObject effect;                                    //bling bling
    public ParticleSystem _PS;                                    //ripple

    private void Start()
    {
        // onPress fires on both press and release, so only the press-down call acts. Disabling the
        // collider before either coroutine starts keeps a second press from starting the animation
        // again.
        UIEventListener.Get(gameObject).onPress += delegate (GameObject go, bool isDown)
        {
            if (isDown)
            {
                gameObject.GetComponent<Collider2D>().enabled = false;
                if (_FlotsamType == FlotsamType.Bottle)             //bottle
                {
                    App.MgrAudio.MultPlay("water_battle", 1f);
                    // Looked up by name on each press. It must be assigned before StartCoroutine,
                    // because CollectionMove uses it.
                    carPackage = GameObject.Find("Package").transform;
                    StartCoroutine(CollectionMove());
                }
                else if (_FlotsamType == FlotsamType.Wood)          //wood
                {
                    StartCoroutine(UpMove());
                }
            }
        };
    }


    IEnumerator CollectionMove()
    {
        TweenPosition.Begin(childObject, 0.1f, new Vector2(0, 0));             //initialization
        yield return new WaitForSeconds(0.2f);                                 //wait for a moment
        _PS.Play();                                                             //ripple
        // Reparenting comes before the tween so the move toward Vector3.zero ends at the package,
        // as the final-position comment expects.
        transform.SetParent(carPackage);
        // The child rises 5 and then drops 4.5, ending 0.5 above its start relative to the parent
        // while the parent itself moves. This gives the arc.
        iTween.MoveBy(childObject, iTween.Hash("y", 5f, "time", 0.5f, "easeType", iTween.EaseType.easeOutQuad));
        MyTween.PositionPlay(gameObject, 1f, Vector3.zero, UITweener.Method.EaseIn);                                        //final position
        yield return new WaitForSeconds(0.5f);
        iTween.MoveBy(childObject, iTween.Hash("y", -4.5f, "time", 0.5f, "easeType", iTween.EaseType.easeInCubic));
        // Order 100 draws the sprite above renderers with lower sorting orders while it drops into
        // the package.
        childObject.GetComponent<SpriteRenderer>().sortingOrder = 100;                                                                    //frame sorting
        yield return new WaitForSeconds(0.5f);
        App.MgrAudio.MultPlay("get_award", 1f);                                     //bling bling
        // The effect is parented to the package so it follows it. Three seconds later it is
        // destroyed along with this object, about 4.2 s after the press.
        GameObject m_Effect = Instantiate(effect, carPackage.position, Quaternion.identity);
        m_Effect.transform.SetParent(carPackage);
        yield return new WaitForSeconds(3);                         //destroy object       
        Destroy(m_Effect);
        Destroy(gameObject);
    }
    //wood
    IEnumerator UpMove()
    {
        TweenPosition.Begin(childObject, 0.1f, new Vector2(0, 0));                  //initialization
        yield return new WaitForSeconds(0.1f);                                                              //wait for a moment
        MyTween.PositionPlay(childObject, 0.5f, new Vector2(0, 4), UITweener.Method.EaseOut);      //upward movement
        yield return new WaitForSeconds(0.5f);
        MyTween.PositionPlay(childObject, 0.7f, new Vector2(0, -0.5f), UITweener.Method.EaseInOut);           //Downward movement
        yield return new WaitForSeconds(0.5f);
        _PS.Play();                                                                                                                 //ripple
        App.MgrAudio.MultPlay("drop_wood_into_water", 1f);                                                                          //splash
        yield return new WaitForSeconds(0.2f);                                                                                      //float
        MyTween.PositionPlay(childObject, 0.2f, new Vector2(0, -0.1f), UITweener.Method.Linear);
        yield return new WaitForSeconds(0.4f);
        MyTween.PositionPlay(childObject, 1f, new Vector2(0, 0.1f), UITweener.Method.EaseInOut, UITweener.Style.PingPong);
        // Re-enabled about 1.7 s after the press (0.1+0.5+0.5+0.2+0.4). This lets the wood be
        // pressed again and repeat the jump while the ping-pong bob continues.
        gameObject.GetComponent<Collider2D>().enabled = true;
    }
}
