/*
 * Runs the title screen. It slides the Chinese or English title in according to the system
 * language. Each physics step it drives the police and bandit cars to the right, keeping this
 * object 5 units ahead of the police car at z -10. Every 4 seconds it replays the boss's angry
 * clip and a paper sound, and it loads the select scene when the button is clicked.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;

public class TitleManage : MonoBehaviour
{
    public GameObject m_ChineseTitle;
    public GameObject m_EnglishTitle;
    public GameObject m_Button;

    public Rigidbody2D m_PoliceCar;
    public Transform pCarCOM;
    public Rigidbody2D m_BanditCar;
    public Transform bCarCOM;

    public SkeletonAnimation bossSA;



    float banditCarSpeed;
	// Use this for initialization
	void Start () {
        // The marker transforms' local positions become each body's center of mass.
        m_PoliceCar.centerOfMass = pCarCOM.localPosition;
        m_BanditCar.centerOfMass = bCarCOM.localPosition;

        if (Application.systemLanguage == SystemLanguage.Chinese||Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            MyTween.PositionPlay(m_ChineseTitle, 1, new Vector3(0, 5.3f, 10), UITweener.Method.EaseInOut, UITweener.Style.Once, 0.0f);
        }
        else{
            MyTween.PositionPlay(m_EnglishTitle, 1, new Vector3(0, 5.1f, 10), UITweener.Method.EaseInOut, UITweener.Style.Once, 0.0f);
        }

        InvokeRepeating("BossAnim", 2, 4);

        UIEventListener.Get(m_Button).onClick += (go) =>
        {
            // Disabling the collider stops a second click from starting another load.
            m_Button.GetComponent<Collider2D>().enabled = false;
            App.MgrTool.TweenShake(m_Button, 0);
            App.MgrLevel.Load("select", 1.2f, LoadType.LoadingCacheStreamFadeAsync);
            App.MgrAudio.Play("press", false);
        };

        StartCoroutine(TitleAudiosPlay());

        InvokeRepeating("PaperMoneyAudioPlay", 4, 4);
	}

    void FixedUpdate()
    { 
        transform.position = new Vector3(m_PoliceCar.transform.position.x + 5, 0, -10);

        m_PoliceCar.velocity = Vector2.right * 18f;

        // sin(π/2·t) has a 4 s period, so the bandit's speed swings between 16 and 20. At t = 1 it
        // is 16 and at t = 3 it is 20, so the gap to the police car, fixed at 18, opens and
        // closes.
        banditCarSpeed = 18f - Mathf.Sin(Mathf.PI / 2 * Time.fixedTime) * 2f;
        m_BanditCar.velocity = Vector2.right * banditCarSpeed;
    }

    void BossAnim()
    {
        bossSA.state.SetAnimation(0, "kaicheshengqi", false);

        // The angry clip plays once, then the looping drive clip is queued behind it.
        bossSA.state.AddAnimation(0, "kaiche", true, 0f);
    }

    IEnumerator TitleAudiosPlay()
    {
        App.MgrAudio.Play("bgm_logo", true);
        App.MgrAudio.Play("logo", false);
        App.MgrAudio.Play("home_alarm", false);

        yield return new WaitForSeconds(1.6f);
        App.MgrAudio.Play("play_button", false);
    }

    void PaperMoneyAudioPlay()
    {
        App.MgrAudio.Play("home_paper", false);
    }
}
