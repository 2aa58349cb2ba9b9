/*
 * Runs the opening of scene 1 as coroutines started together in Start. The bank and robber
 * animations play, the camera pans right and then returns to the police car, which then drives
 * itself, and a timed chain of boss and engine sounds plays. Handlers registered in TriggerEvent
 * hand the car to the player, take it back for scripted driving, then brake it and load the
 * e_score level. The canPlay flag, set by the animation coroutine, decides whether the bank alarm
 * may restart when vr comes back into view.
 */
using System.Collections;
using Spine.Unity;
using UnityEngine;

public class FirstSceneManage : MonoBehaviour {
    public SkeletonAnimation bankAnim;
    public SkeletonAnimation[] robberAnim;
    public GameObject m_Camera;
    private Camera2DFollow camera2DFollow;
    private Vector3 cameraPos;
    public GameObject m_policeCar;
    private PoliceCar _policeCar;
    public GuideButton guideButton;
    public GameObject startFollowTrigger;
    public GameObject systemMoveTrigger;
    public GameObject endFollowTrigger;
    public GameObject limitCollider;
    public GameObject vr;

    private bool canPlay = false;

    private void Awake()
    {
        // Screen point (0,0), taken at the camera's distance from z = 0, gives the world position
        // of the view's lower-left corner, so pos.x is the left edge of what the main camera sees.
        var pos = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, -Camera.main.transform.position.z));
        // The limit collider sits 4 units beyond that edge and keeps its own y; a left edge at x =
        // -9 puts it at x = -13.
        limitCollider.transform.position = new Vector2(pos.x -4, limitCollider.transform.position.y);
    }

    // Use this for initialization
    void Start () {
        App.MgrData.sceneNumber = 1;
        App.MgrData.bossNumber = 0;
        App.MgrData.fryNumber = 0;

        camera2DFollow = m_Camera.GetComponent<Camera2DFollow>();
        cameraPos = m_Camera.transform.position;
        _policeCar = m_policeCar.GetComponent<PoliceCar>();

        StartCoroutine(CameraReport());
        StartCoroutine(BeginAnimationShow());
        TriggerEvent();
        StartCoroutine(BossCarAudioPlay());

        App.MgrAudio.Play("background_level_1", true);
        App.MgrAudio.Play("alarm_bank", true);
    }

    private IEnumerator CameraReport()
    {
        yield return new WaitForSeconds(0.5f);
        // At 0.5 s the camera eases 12 units right over 2 s, then holds there until the 4.5 s
        // mark.
        TweenPosition.Begin(m_Camera, 2.0f, cameraPos + new Vector3(12, 0, 0)).method = UITweener.Method.EaseInOut;
        yield return new WaitForSeconds(4.0f);
        // The camera eases back to its starting x and z, but 2 units above the car; at 5.5 s the
        // car starts driving right under system control while this 2 s tween is still running.
        TweenPosition.Begin(m_Camera, 2.0f, new Vector3(cameraPos.x, m_policeCar.transform.position.y+2, cameraPos.z)).method = UITweener.Method.EaseInOut;
        App.MgrAudio.Play("police_in_game");
        yield return new WaitForSeconds(1);
        _policeCar._ControlState = PoliceCar.ControlState.SystemControl;
        _policeCar._DriveState = PoliceCar.DriveState.RightMove;
    }

    private IEnumerator BeginAnimationShow()
    {
        App.MgrAudio.Play("heavy_bomb");
        bankAnim.enabled = true;
        //in
        bankAnim.state.SetAnimation(0, "baozha", false);
        bankAnim.state.AddAnimation(0, "dengxunhuan2", true, 0);
        for (int i = 0; i < robberAnim.Length; i++)
        {
            robberAnim[i].enabled = true;
            // Each robber is reset to its parent's origin and enabled 0.04 s after the previous
            // one; with 5 robbers, canPlay turns true after 5 × 0.04 + 0.8 = 1.0 s.
            robberAnim[i].transform.localPosition = Vector2.zero;
            yield return new WaitForSeconds(0.04f);
        }

        yield return new WaitForSeconds(0.8f);

        canPlay = true;
    }

    private void TriggerEvent()
    {
        // Until canPlay is set, coming into view does not restart the alarm; leaving view stops it
        // whenever it is playing.
        VisibleEvent.Get(vr).Event_BecameVisible += () =>
        {
            if(canPlay)
            App.MgrAudio.Play("alarm_bank", true);
        };
        VisibleEvent.Get(vr).Event_BecameInvisible += () =>
        {
            if (App.MgrAudio.IsPlaying("alarm_bank"))
                App.MgrAudio.Stop("alarm_bank");
        };
        Collider2DEvent.Get(startFollowTrigger).Event_TriggerEnter2D += (go, other) =>
        {
            // Each handler acts only for colliders tagged Police and deactivates its own trigger
            // first, so later contacts raise no further events.
            if (other.tag == "Police")
            {
                startFollowTrigger.SetActive(false);
                for (int i = 0; i < robberAnim.Length; i++)
                {
                    // Once the chase starts, the robbers are removed, the camera follows the car,
                    // and the player drives it starting from a brake.
                    Destroy(robberAnim[i].gameObject);
                }
                camera2DFollow.isFollow = true;
                _policeCar._ControlState = PoliceCar.ControlState.PlayerControl;
                _policeCar._DriveState = PoliceCar.DriveState.Brake;
                guideButton.GuideButtonShow();
                limitCollider.SetActive(true);
            }
        };
        Collider2DEvent.Get(systemMoveTrigger).Event_TriggerEnter2D += (go, other) =>
        {
            if (other.tag == "Police")
            {
                systemMoveTrigger.SetActive(false);
                _policeCar._ControlState = PoliceCar.ControlState.SystemControl;
                _policeCar._DriveState = PoliceCar.DriveState.RightMove;
                // The cheer plays 0.4 s after the car is handed back to scripted rightward
                // driving.
                App.MgrTool.YieldMethod(0.4f, () =>
                    {
                        App.MgrAudio.Play("yeah");
                    }
                    );
            }
        };
        Collider2DEvent.Get(endFollowTrigger).Event_TriggerEnter2D += (go, other) =>
        {
            if (other.tag == "Police")
            {
                App.MgrAudio.Play("yeah");
                endFollowTrigger.SetActive(false);
                _policeCar._ControlState = PoliceCar.ControlState.LoseControl;
                _policeCar._DriveState = PoliceCar.DriveState.Brake;
                App.MgrLevel.Load("e_score",2, LoadType.StreamFadeAsync);
            }
        };
    }

    /// <summary>
    /// 老板声音处理
    /// </summary>
    /// <returns>The car audio play.</returns>
    private IEnumerator BossCarAudioPlay()
    {
        yield return new WaitForSeconds(0.5f);
        // Integer Random.Range excludes its upper bound, so the clip is dino1_1 or dino1_2.
        App.MgrAudio.MultPlay("dino1_" + Random.Range(1, 3));
        yield return new WaitForSeconds(3.0f);
        // Timeline from Start: voice at 0.5 s, arrest and engine start at 3.5 s, idle loop at 4.5
        // s, and power-up at 5.5 s. The high-speed loop replaces idle at 6.3 s and is stopped at
        // 7.3 s.
        App.MgrAudio.Play("arrest");
        App.MgrAudio.Play("npc_car_engine_start");
        yield return new WaitForSeconds(1.0f);
        App.MgrAudio.Play("npc_car_engine_idle", true);
        yield return new WaitForSeconds(1.0f);
        App.MgrAudio.Play("npc_car_engine_power_up");
        yield return new WaitForSeconds(0.8f);
        App.MgrAudio.Stop("npc_car_engine_idle");
        App.MgrAudio.Play("npc_car_engine_high_speed", true);
        yield return new WaitForSeconds(1.0f);
        App.MgrAudio.Stop("npc_car_engine_high_speed");
    }
}
