/*
 * Flips a plate to reveal a dinosaur. Its x scale shrinks to 0 over 0.2 s; while edge-on, the sign
 * hides and the dinosaur at dinosaurNum shows. The x scale then grows back to 1.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;

public class DinosaurPlate : MonoBehaviour
{
    public GameObject sign;
    public GameObject[] dinosaurs;

    public IEnumerator PlateTween(int dinosaurNum)
    {
        App.MgrAudio.MultPlay("poker", 1f, 1.0f);
        MyTween.ScalePlay(gameObject, 0.2f, new Vector2(0, 1), UITweener.Method.EaseInOut, UITweener.Style.Once, 0);
        yield return new WaitForSeconds(0.2f);
        sign.SetActive(false);
        dinosaurs[dinosaurNum].SetActive(true); 
        MyTween.ScalePlay(gameObject, 0.2f, new Vector2(1, 1), UITweener.Method.EaseInOut, UITweener.Style.Once, 0);
    }
}
