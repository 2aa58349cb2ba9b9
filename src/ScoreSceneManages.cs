/*
 * Plays the results screen as one timed coroutine. It reads the scene, boss and fry counts from
 * App.MgrData, shows badge 0 and animates one dinosaur plate per caught fry. It then either fades
 * in the boss shadow or shows the caught boss and closes the cage, and finally loads the select
 * scene. Badges are shown in the order they were earned, so the index of the boss badge depends on
 * whether any fry was caught.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 成绩结算场景管理.
/// </summary>
public class ScoreSceneManages : MonoBehaviour
{
    int sceneNum;
    int bossNum;
    int fryNum;

    public GameObject[] badge;
    public DinosaurPlate[] dinosaurPlate;
    public GameObject[] BossBody;
    public GameObject[] BossShadow;
    public GameObject cageDoor;

    IEnumerator Start()
    {
        sceneNum = App.MgrData.sceneNumber;
        bossNum = App.MgrData.bossNumber;
        fryNum = App.MgrData.fryNumber;

        yield return new WaitForSeconds(0.5f);
        // Badge 0 is shown on every result.
        StartCoroutine(BadgeShow(0));

        yield return new WaitForSeconds(1f);
        if (fryNum > 0)
        {
            for (int i = 0; i < fryNum; i++)
            {
                // dinosaurPlate needs at least fryNum entries. sceneNum - 1 selects the per-scene
                // art, so scene 2 uses index 1.
                StartCoroutine(dinosaurPlate[i].PlateTween(sceneNum - 1));
                yield return new WaitForSeconds(0.2f);
            }
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(BadgeShow(1));
            yield return new WaitForSeconds(1f);
        }

        if (bossNum <= 0)
        {
            MyTween.AlphaPlay(BossShadow[sceneNum - 1], 0.5f, 1f, UITweener.Method.EaseInOut, UITweener.Style.Once);
        }
        else
        {
            BossBody[sceneNum - 1].SetActive(true);
            App.MgrAudio.Play("catch_prisoner", false, 1f, 1f);     //自动播放，不需要玩家点击

            yield return new WaitForSeconds(1f);
            MyTween.PositionPlay(cageDoor, 1f, Vector2.zero, UITweener.Method.BounceIn, UITweener.Style.Once);

            yield return new WaitForSeconds(1.5f);
            // If any fry was caught, badge 1 is already used and the boss badge is index 2;
            // otherwise it is index 1.
            if (fryNum > 0)
            {
                StartCoroutine(BadgeShow(2));
            }
            else
            {
                StartCoroutine(BadgeShow(1));
            }
        }

        yield return new WaitForSeconds(2f);
        App.MgrLevel.Load("select", 0f, LoadType.LoadingCacheStreamFadeAsync);
    }

    /// <summary>
    /// Shows a badge, then after 0.65 s tweens it to its local origin while scaling it to 0.235.
    /// </summary>
    IEnumerator BadgeShow(int num)
    {
        App.MgrAudio.MultPlay("star", 1f, 1f);
        badge[num].SetActive(true);
        yield return new WaitForSeconds(0.65f);
        MyTween.PositionPlay(badge[num], 0.6f, Vector2.zero, UITweener.Method.EaseInOut, UITweener.Style.Once);
        MyTween.ScalePlay(badge[num], 0.6f, new Vector2(0.235f, 0.235f), UITweener.Method.EaseInOut, UITweener.Style.Once);

    }
}
