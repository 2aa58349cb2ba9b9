/*
 * Runs stage two from the opening cutscene to the score scene. Start resets the stage counters and
 * starts three coroutines that run side by side: a camera pan across the prison and back, the
 * prison break with sweeping searchlights, and a timed sequence of robber and engine sounds. After
 * the pan the police car drives itself right until startFollowTrigger hands it to the player with
 * a following camera. systemMoveTrigger then takes over to drive right, and endFollowTrigger stops
 * the car and loads the score scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

/// <summary>
/// 第二关场景管理.
/// </summary>
public class SecondSceneManage : MonoBehaviour
{
    public SkeletonAnimation prisonAnim;
    public SkeletonAnimation[] robberAnim;
    public GameObject[] prisonLight;
    public GameObject prisonLight_1;
    public GameObject prisonLight_2;
    public GameObject prisonLight_3;
    public GameObject prisonLight_4;
    public GameObject m_Camera;
    Camera2DFollow camera2DFollow;
    Vector3 cameraPos;
    public GameObject m_policeCar;
    PoliceCar _policeCar;
    public GuideButton guideButton;
    public GameObject startFollowTrigger;
    public GameObject systemMoveTrigger;
    public GameObject endFollowTrigger;
    public GameObject limitCollider;
    public MS_EXP mS_EXP;
    public GameObject vr;//VR背景检测
    /// <summary>
    /// Set 0.8 s after the last robber appears; until then the alarm is not restarted when the
    /// background comes back into view.
    /// </summary>
    bool canPlay = false;

    void Awake()
    {
        // Gets the bottom-left screen corner at a depth equal to the camera's negated z, which is
        // the z = 0 plane for a camera facing +z. The limit collider is then placed 4 units left
        // of that edge.
        Vector3 screenPos = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, -Camera.main.transform.position.z));
        limitCollider.transform.position = new Vector2(screenPos.x - 4, limitCollider.transform.position.y);
    }

    // Use this for initialization
    void Start()
    {
        // The score scene reads these values, so they are cleared at the start of this run.
        App.MgrData.sceneNumber = 2;
        App.MgrData.bossNumber = 0;
        App.MgrData.fryNumber = 0;

        camera2DFollow = m_Camera.GetComponent<Camera2DFollow>();
        cameraPos = m_Camera.transform.position;
        _policeCar = m_policeCar.GetComponent<PoliceCar>();

        StartCoroutine(CameraReport());
        StartCoroutine(BeginAnimationShow());

        TriggerEvent();
        StartCoroutine(BossCarAudioPlay());

        App.MgrAudio.Play("alarm_bank", true, 1f, 1f);
    }

    IEnumerator CameraReport()//相机播报
    {
        yield return new WaitForSeconds(0.5f);//注视恐龙监狱
        // The 2 s pan right falls within the 4 s wait, so the camera holds for 2 s before
        // returning to its start x at the car's height plus the follow offset.
        TweenPosition.Begin(m_Camera, 2f, cameraPos + new Vector3(20, 0, 0)).method = UITweener.Method.EaseInOut;//向右水平移动20个单位
        yield return new WaitForSeconds(4f);
        TweenPosition.Begin(m_Camera, 2f, new Vector3(cameraPos.x, m_policeCar.transform.position.y + camera2DFollow.offset.y, cameraPos.z)).method = UITweener.Method.EaseInOut;//向左水平移动
        App.MgrAudio.Play("police_in_game", false, 1f, 1f);

        yield return new WaitForSeconds(1f);
        // The car starts driving itself 1 s after the return pan begins, 5.5 s after Start.
        _policeCar._ControlState = PoliceCar.ControlState.SystemControl;
        _policeCar._DriveState = PoliceCar.DriveState.RightMove;
    }

    IEnumerator BeginAnimationShow()
    {
        App.MgrAudio.Play("heavy_bomb", false, 1f, 1f);

        prisonAnim.enabled = true;
        StartCoroutine(PrisonLightShow());

        for (int i = 0; i < robberAnim.Length; i++)
        {
            robberAnim[i].enabled = true;
            robberAnim[i].transform.localPosition = Vector2.zero;

            // Robbers appear 0.04 s apart, so with n robbers canPlay becomes true about 0.04n +
            // 0.8 s after this coroutine starts.
            yield return new WaitForSeconds(0.04f);
        }
        yield return new WaitForSeconds(0.8f);
        canPlay = true;
    }

    IEnumerator PrisonLightShow()
    {
        yield return new WaitForSeconds(0.5f);

        for (int i = 0; i < prisonLight.Length; i++)
        {
            TweenAlpha.Begin(prisonLight[i], 0.6f, 1);
        }

        yield return new WaitForSeconds(0.6f);
        // After the 0.6 s fade the lights swing to 70 or 110 degrees, then ping-pong to the other
        // angle every 1.2 s, with lights 1 and 3 moving opposite to lights 2 and 4.
        TweenRotation.Begin(prisonLight_1, 0.6f, Quaternion.Euler(0, 0, 70));
        TweenRotation.Begin(prisonLight_2, 0.6f, Quaternion.Euler(0, 0, 110));
        TweenRotation.Begin(prisonLight_3, 0.6f, Quaternion.Euler(0, 0, 70));
        TweenRotation.Begin(prisonLight_4, 0.6f, Quaternion.Euler(0, 0, 110));

        yield return new WaitForSeconds(0.6f);
        MyTween.RotationPlay(prisonLight_1, 1.2f, Quaternion.Euler(0, 0, 110), UITweener.Method.Linear, UITweener.Style.PingPong);
        MyTween.RotationPlay(prisonLight_2, 1.2f, Quaternion.Euler(0, 0, 70), UITweener.Method.Linear, UITweener.Style.PingPong);
        MyTween.RotationPlay(prisonLight_3, 1.2f, Quaternion.Euler(0, 0, 110), UITweener.Method.Linear, UITweener.Style.PingPong);
        MyTween.RotationPlay(prisonLight_4, 1.2f, Quaternion.Euler(0, 0, 70), UITweener.Method.Linear, UITweener.Style.PingPong);
    }


    void TriggerEvent()
    {
        //进入摄像机监听
        VisibleEvent.Get(vr).Event_BecameVisible += () =>
        {
            if (canPlay)
            {
                App.MgrAudio.Play("alarm_bank", true, 1f, 1f);
            }
        };

        //离开摄像机监听
        VisibleEvent.Get(vr).Event_BecameInvisible += () =>
        {
            // Stopping does not depend on canPlay, so leaving the view silences the alarm even
            // during the cutscene.
            if (App.MgrAudio.IsPlaying("alarm_bank"))
            {
                App.MgrAudio.Stop("alarm_bank");
            }
        };

        Collider2DEvent.Get(startFollowTrigger).Event_TriggerEnter2D += (GameObject go, Collider2D other) =>
        {
            if (other.tag == "Police")
            {
                startFollowTrigger.SetActive(false);

                for (int i = 0; i < robberAnim.Length; i++)
                {
                    // The cutscene robbers are removed once the player takes over.
                    Destroy(robberAnim[i].gameObject);
                }

                // Control passes to the player with the drive state at Brake, and the limit
                // collider placed in Awake is switched on only now.
                camera2DFollow.isFollow = true;
                _policeCar._ControlState = PoliceCar.ControlState.PlayerControl;
                _policeCar._DriveState = PoliceCar.DriveState.Brake;//系统状态
                mS_EXP.LockEvent();
                guideButton.GuideButtonShow();

                limitCollider.SetActive(true);
            }
        };

        Collider2DEvent.Get(systemMoveTrigger).Event_TriggerEnter2D += (GameObject go, Collider2D other) =>
        {
            if (other.tag == "Police")
            {
                systemMoveTrigger.SetActive(false);
                _policeCar._ControlState = PoliceCar.ControlState.SystemControl;//系统控制
                _policeCar._DriveState = PoliceCar.DriveState.RightMove;//系统状态
                // The cheer plays 0.4 s after the car is taken over.
                App.MgrTool.YieldMethod(0.4f, () =>
                {
                    App.MgrAudio.Play("yeah", false, 1f, 1f);
                });
            }
        };

        Collider2DEvent.Get(endFollowTrigger).Event_TriggerEnter2D += (GameObject go, Collider2D other) =>
        {
            if (other.tag == "Police")
            {
                endFollowTrigger.SetActive(false);
                _policeCar._ControlState = PoliceCar.ControlState.LoseControl;
                _policeCar._DriveState = PoliceCar.DriveState.Brake;//系统状态
                // The car is left uncontrolled and braking while the score scene loads, with 2 s
                // passed to the level manager.
                App.MgrLevel.Load("e_score", 2f, LoadType.StreamFadeAsync);
            }
        };
    }

    /// <summary>
    /// Sound timeline from Start: a random dino3_ clip at 0.9 s, arrest and engine start at 3.8 s,
    /// the idle loop from 4.8 s and power-up at 5.8 s. At 6.6 s the idle loop is replaced by the
    /// high-speed loop, which stops at 7.6 s.
    /// </summary>
    IEnumerator BossCarAudioPlay()
    {
        yield return new WaitForSeconds(0.9f);
        App.MgrAudio.MultPlay("dino3_" + Random.Range(1, 3), 1f, 1f);
        yield return new WaitForSeconds(2.9f);
        App.MgrAudio.Play("arrest", false, 1f, 1f);
        App.MgrAudio.Play("npc_car_engine_start", false, 1f, 1f);
        yield return new WaitForSeconds(1f);
        App.MgrAudio.Play("npc_car_engine_idle", true, 1f, 1f);
        yield return new WaitForSeconds(1f);
        App.MgrAudio.Play("npc_car_engine_power_up", false, 1f, 1f);
        yield return new WaitForSeconds(0.8f);
        App.MgrAudio.Stop("npc_car_engine_idle");
        App.MgrAudio.Play("npc_car_engine_high_speed", true, 1f, 1f);
        yield return new WaitForSeconds(1f);
        App.MgrAudio.Stop("npc_car_engine_high_speed");
    }
}
