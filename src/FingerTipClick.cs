/*
 * Shows a finger guide that starts at zero scale, pops in through its own TweenScale, and half a
 * second later plays the scale and alpha tweens on the finger, its point and both circles. Every
 * frame it sits at followTarget plus offset until FingerTipDisapperar stops the tracking, fades
 * every child sprite and destroys the object.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 手指引导
/// </summary>
public class FingerTipClick : MonoBehaviour
{
    public Transform followTarget;//将跟随的目标设置
    public Vector3 offset;//保证是在其上方的偏移
    SpriteRenderer[] sprites;//subTip设置渐变
    public GameObject finger;
    public GameObject fingerPoint;
    public GameObject circular1;
    public GameObject circular2;
    bool isfollow = true;

    void Start()
    {
        transform.localScale = Vector2.zero;//初始化缩放为0
        StartCoroutine(FingerTipShow(0f));
    }
    public IEnumerator FingerTipShow(float delay= 0f)
    {
        yield return new WaitForSeconds(delay);
        gameObject.GetComponent<TweenScale>().PlayForward();//手指缩放
        yield return new WaitForSeconds(0.5f);
        finger.GetComponent<TweenScale>().PlayForward();
        fingerPoint.GetComponent<TweenScale>().PlayForward();
        circular1.GetComponent<TweenScale>().PlayForward();
        circular2.GetComponent<TweenScale>().PlayForward();
        fingerPoint.GetComponent<TweenAlpha>().PlayForward();
        circular1.GetComponent<TweenAlpha>().PlayForward();
        circular2.GetComponent<TweenAlpha>().PlayForward();
    }
    //消失
    public void FingerTipDisapperar()
    {
        // Cleared first so the tip stays where it is while it fades instead of still chasing the
        // target.
        isfollow = false;   //停止跟随
        sprites = transform.GetComponentsInChildren<SpriteRenderer>();//获得所有子物体的SpriteRenderer
        for (int i = 0; i < sprites.Length; i++)
        {
            TweenAlpha.Begin(sprites[i].gameObject, 0.3f, 0f);//所有子物体颜色淡化，销毁
        }
        // The 0.3 s delay equals the fade duration, so the object is removed as the fade ends.
        Destroy(gameObject, 0.3f);
    }
    void Update()
    {
        if (isfollow)
        {
            // followTarget must be assigned before the first Update while following is on.
            transform.position = followTarget.position + offset;
        }

    }
}
