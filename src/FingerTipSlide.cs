/*
 * Plays a looping three-finger slide hint that the caller must start with
 * StartCoroutine(SlideTipShow()); Awake hides it at zero scale first. After a 0.5 s grow-in,
 * TipResetting snaps the parts to their start state and starts FingerSlide, which animates one
 * pass and calls TipResetting again, so the loop runs until OnGUI sees any key down. That key
 * fades all child sprites and destroys the object 0.3 s later, which ends the loop.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 手指滑动引导
/// </summary>
public class FingerTipSlide : MonoBehaviour
{
    public GameObject finger1P;
    public GameObject finger2P;
    public GameObject finger3P;
    public GameObject finger1;
    public GameObject fingerPoint1;
    public GameObject finger2;
    public GameObject fingerPoint2;
    public GameObject finger3;
    public GameObject fingerPoint3;
    bool isPress;
    SpriteRenderer[] sprites;//subTip设置渐变

    void Awake()
    {
        transform.localScale = Vector2.zero;//缩放初始化为0
    }
    public IEnumerator SlideTipShow()
    {
        gameObject.GetComponent<TweenScale>().PlayForward();
        isPress = true;
        yield return new WaitForSeconds(0.5f);
        // A key pressed during the grow-in already cleared isPress and began the fade, so the
        // slide loop is never started.
        if (!isPress)
            yield break;
        TipResetting();
    }
    //消失
    void SlidTipDisapperar()
    {
        sprites = transform.GetComponentsInChildren<SpriteRenderer>();//获得所有子物体的SpriteRenderer
        for (int i = 0; i < sprites.Length; i++)
        {
            TweenAlpha.Begin(sprites[i].gameObject, 0.3f, 0f);
        }
        Destroy(gameObject, 0.3f);
    }
    //检测是否点击屏幕
    void OnGUI()
    {
        // OnGUI can run several times in one frame while anyKeyDown stays true, so isPress is
        // cleared before disappearing to fade and destroy only once.
        if (isPress && Input.anyKeyDown)
        {
            isPress = false;
            SlidTipDisapperar();
        }
    }
    void TipResetting()
    {
        // Undoes what the previous pass tweened: parents back to the origin, fingers back to full
        // scale.
        finger1P.transform.localPosition = Vector2.zero;
        finger2P.transform.localPosition = Vector2.zero;
        finger3P.transform.localPosition = Vector2.zero;
        finger1.transform.localScale = Vector2.one;
        finger2.transform.localScale = Vector2.one;
        finger3.transform.localScale = Vector2.one;

        // Points go back to zero scale and fully transparent white so they can reappear in the
        // next pass.
        fingerPoint1.transform.localScale = Vector2.zero;
        fingerPoint1.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        fingerPoint2.transform.localScale = Vector2.zero;
        fingerPoint2.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        fingerPoint3.transform.localScale = Vector2.zero;
        fingerPoint3.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);

        StartCoroutine("FingerSlide");
    }
    IEnumerator FingerSlide()
    {
        yield return new WaitForSeconds(0.2f);
        // Pass timing from the start of this coroutine: fingers shrink to 0.85 at 0.2 s, points
        // show at 0.3 s, finger 1 moves at 0.6 s, finger 2 at 0.8 s, finger 3 at 1.0 s and arrives
        // at 1.6 s, then the reset comes at 2.0 s.
        TweenScale.Begin(finger1, 0.2f, Vector2.one * 0.85f);
        TweenScale.Begin(finger2, 0.2f, Vector2.one * 0.85f);
        TweenScale.Begin(finger3, 0.2f, Vector2.one * 0.85f);
        yield return new WaitForSeconds(0.1f);//手指缩小后显示手指点
        // Point alphas fall 1, 0.3, 0.1 from the first to the third finger.
        TweenAlpha.Begin(fingerPoint1, 0.1f, 1f);
        TweenScale.Begin(fingerPoint1, 0.2f, Vector2.one * 1f);
        TweenAlpha.Begin(fingerPoint2, 0.1f, 0.3f);
        TweenScale.Begin(fingerPoint2, 0.2f, Vector2.one * 1f);
        TweenAlpha.Begin(fingerPoint3, 0.1f, 0.1f);
        TweenScale.Begin(fingerPoint3, 0.2f, Vector2.one * 1f);
        yield return new WaitForSeconds(0.3f);
        TweenPosition.Begin(finger1P, 0.6f, new Vector2(6f, 4f));
        yield return new WaitForSeconds(0.2f);
        TweenPosition.Begin(finger2P, 0.6f, new Vector2(6f, 4f));
        yield return new WaitForSeconds(0.2f);
        TweenPosition.Begin(finger3P, 0.6f, new Vector2(6f, 4f));
        yield return new WaitForSeconds(1f);
        TipResetting();
    }
}
