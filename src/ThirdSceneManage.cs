/*
 * Scripts the third level's opening and its checkpoints. Start resets the level counters and
 * caches the camera and police car. It then runs three coroutines side by side: a camera pan that
 * ends by handing the car to system control, a prison-break animation that sets canPlay when it
 * finishes, and a sequence of boss engine sounds. TriggerEvent wires the visibility of vr to
 * starting and stopping the bank alarm. It also wires three trigger zones, each of which
 * deactivates itself on its first Police-tagged entry. The zones switch the car between system,
 * player and lost control, and the last one loads the score scene.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;

public class ThirdSceneManage : MonoBehaviour
{
    public SkeletonAnimation prisonAnim;
    public SkeletonAnimation[] robberAnim;
    public TweenAlpha[] prisonLight;

    public GameObject m_Camera;
    private Camera2DFollow camera2DFollow;
    private Vector3 cameraPos;

    public GameObject m_policeSkiCar;
    private PoliceSkiCar _policeSkiCar;

    public GuideButton guideButton;
    public GameObject startFollowTrigger;
    public GameObject systemMoveTrigger;
    public GameObject endFollowTrigger;
    public GameObject limitCollider;

    public MS_EXP mS_EXP;

    public GameObject vr;

    bool canPlay;

    void Awake()
    {
        // The z given is the distance from the camera. With the camera at z = -10 this is 10, so
        // the screen's bottom-left corner maps onto the z = 0 plane. The limit collider is then
        // placed 4 units left of the visible left edge.
        Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, -Camera.main.transform.position.z));
        limitCollider.transform.position = new Vector2(pos.x - 4, limitCollider.transform.position.y);
    }

    // Use this for initialization
    void Start()
    {
        App.MgrData.sceneNumber = 3;
        // Reset before any bandit click can add to these counts.
        App.MgrData.bossNumber = 0;
        App.MgrData.fryNumber = 0;

        camera2DFollow = m_Camera.GetComponent<Camera2DFollow>();
        cameraPos = m_Camera.transform.position;
        _policeSkiCar = m_policeSkiCar.GetComponent<PoliceSkiCar>();

        StartCoroutine(CameraReport());
        StartCoroutine(BeginAnimationShow());
        TriggerEvent();
        StartCoroutine(BossCarAudioPlay());

        App.MgrAudio.Play("background_level_4", true);
        App.MgrAudio.Play("alarm_bank", true);
    }

    IEnumerator CameraReport()
    {
        yield return new WaitForSeconds(0.5f);

        // Pans 20 units right over 2 s. The 4 s wait includes that tween, so the camera rests 2 s
        // at the far point.
        TweenPosition.Begin(m_Camera, 2f, cameraPos + new Vector3(20, 0, 0)).method = UITweener.Method.EaseInOut;

        yield return new WaitForSeconds(4f);

        // The return keeps the original x and z but sets y to the car's y plus the follow camera's
        // vertical offset.
        TweenPosition.Begin(m_Camera, 2f, new Vector3(cameraPos.x, m_policeSkiCar.transform.position.y + camera2DFollow.offset.y, cameraPos.z)).method = UITweener.Method.EaseInOut;

        yield return new WaitForSeconds(0.5f);

        App.MgrAudio.Play("police_in_game", false);

        yield return new WaitForSeconds(0.5f);
        // Timeline: the pan starts at 0.5 s, the return at 6.5 s, and the car is driven right at
        // 7.5 s, while the return pan is still running.
        _policeSkiCar._ControlState = PoliceSkiCar.ControlState.SystemControl;
        _policeSkiCar._DriveState = PoliceSkiCar.DriveState.RightMove;
    }

    IEnumerator BeginAnimationShow()
    {
        App.MgrAudio.Play("heavy_bomb", false);

        prisonAnim.enabled = true;

        StartCoroutine(PrisonLightShow());

        // Robbers are enabled 0.04 s apart, so five robbers take 0.2 s before the extra 0.8 s wait
        // that sets canPlay.
        for (int i = 0; i < robberAnim.Length; i++)
        {
            robberAnim[i].enabled = true;
            robberAnim[i].transform.localPosition = Vector2.zero;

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
            prisonLight[i].enabled = true;
        }
    }

    void TriggerEvent()
    {
        VisibleEvent.Get(vr).Event_BecameVisible += () => {
            // The alarm already starts in Start. This restart on becoming visible again is held
            // back until the intro animation has finished.
            if (canPlay) {
                App.MgrAudio.Play("alarm_bank", true);
            }
        };

        VisibleEvent.Get(vr).Event_BecameInvisible += () => {
            if (App.MgrAudio.IsPlaying("alarm_bank")) {
                App.MgrAudio.Stop("alarm_bank");
            }
        };

        Collider2DEvent.Get(startFollowTrigger).Event_TriggerEnter2D += (go, other) => {
            if (other.tag == "Police")
            {
                // Deactivating the zone first means this block runs only for the first entry.
                startFollowTrigger.SetActive(false);

                for (int i = 0; i < robberAnim.Length; i++)
                {
                    Destroy(robberAnim[i].gameObject);
                }

                camera2DFollow.isFollow = true;

                // Control goes to the player with the brake state. mS_EXP is locked, the guide
                // button appears, and the limit collider placed in Awake is switched on.
                _policeSkiCar._ControlState = PoliceSkiCar.ControlState.PlayerControl;
                _policeSkiCar._DriveState = PoliceSkiCar.DriveState.Brake;

                mS_EXP.LockEvent();

                guideButton.GuideButtonShow();

                limitCollider.SetActive(true);
            }
        };

        Collider2DEvent.Get(systemMoveTrigger).Event_TriggerEnter2D += (go, other) => {
            if (other.tag == "Police")
            {
                systemMoveTrigger.SetActive(false);
                _policeSkiCar._ControlState = PoliceSkiCar.ControlState.SystemControl;
                _policeSkiCar._DriveState = PoliceSkiCar.DriveState.RightMove;

                // The cheer is delayed 0.4 s after the car is taken over again.
                App.MgrTool.YieldMethod(0.4f, () => {
                    App.MgrAudio.Play("yeah", false);
                });
            }
        };

        Collider2DEvent.Get(endFollowTrigger).Event_TriggerEnter2D += (go, other) => {
            if (other.tag == "Police")
            {
                endFollowTrigger.SetActive(false);

                // The car leaves player control before the score scene loads 2 seconds later.
                _policeSkiCar._ControlState = PoliceSkiCar.ControlState.LoseControl;
                _policeSkiCar._DriveState = PoliceSkiCar.DriveState.Brake;

                App.MgrLevel.Load("e_score", 2f, LoadType.StreamFadeAsync);
            }
        };
    }

    IEnumerator BossCarAudioPlay()
    {
        // Absolute timeline: dinosaur sound at 1 s, arrest and engine start at 3.8 s, power-up at
        // 4.8 s, high-speed loop at 5.6 s, and the loop stops at 6.6 s.
        yield return new WaitForSeconds(1f);

        App.MgrAudio.MultPlay("dino4_" + Random.Range(1, 3));

        yield return new WaitForSeconds(2.8f);

        App.MgrAudio.Play("arrest", false);
        App.MgrAudio.Play("npc_snowmobile_engine_start", false);

        yield return new WaitForSeconds(1f);

        App.MgrAudio.Play("npc_snowmobile_engine_power_up", false);

        yield return new WaitForSeconds(0.8f);

        App.MgrAudio.Play("npc_snowmobile_engine_high_speed", true);

        yield return new WaitForSeconds(1f);

        App.MgrAudio.Stop("npc_snowmobile_engine_high_speed");
    }
}
