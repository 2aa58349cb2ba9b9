/*
 * Runs the opening of scene 4 for a police boat. The bank and robber animations start, water
 * particles burst with drip sounds, and the camera pans 20 units right and back to the boat, which
 * then drives itself. Boss and boat engine sounds play on a timer. Handlers registered in
 * TriggerEvent give the boat to the player, take it back for scripted driving, then brake it and
 * load the e_score level. The canPlay flag, set once the robbers have appeared, gates restarting
 * the bank alarm when vr becomes visible.
 */
using System.Collections;
using Spine.Unity;
using UnityEngine;

public class FourthSceneManage : MonoBehaviour
{
    public SkeletonAnimation bankAnim;
    public SkeletonAnimation[] robberAnim;
    public ParticleSystem[] animWaterParticles;
    public GameObject m_Camera;
    private Camera2DFollow camera2DFollow;
    private Vector3 cameraPos;
    public RainParticle _rainParticle;
    public GameObject m_policeBoat;
    private PoliceBoat _policeBoat;
    public GuideButton guideButton;
    public GameObject startFollowTrigger;
    public GameObject systemMoveTrigger;
    public GameObject endFollowTrigger;
    public GameObject limitCollider;
    public MS_EXP mS_EXP;
    public GameObject vr;

    private bool canPlay = false;

    private void Awake()
    {
        var pos = Camera.main.ScreenToWorldPoint(new Vector3(0,0, -Camera.main.transform.position.z));
        // Screen point (0,0) at the camera's depth is the view's lower-left corner in world space,
        // so the limit collider lands 4 units left of the visible edge, at its own height.
        limitCollider.transform.position = new Vector2(pos.x - 4, limitCollider.transform.position.y);
    }

    // Use this for initialization
    void Start () {
        App.MgrData.sceneNumber = 4;
        App.MgrData.bossNumber = 0;
        App.MgrData.fryNumber = 0;
        camera2DFollow = m_Camera.GetComponent<Camera2DFollow>();
        cameraPos = m_Camera.transform.position;
        _policeBoat = m_policeBoat.GetComponent<PoliceBoat>();

        StartCoroutine(CameraReport());
        StartCoroutine(BeginAnimationShow());
        TriggerEvent();
        StartCoroutine(BossCarAudioPlay());

        App.MgrAudio.Play("background_level_2_up", true);
        App.MgrAudio.Play("alarm_bank", true);
    }

    private IEnumerator CameraReport()
    {
        yield return new WaitForSeconds(0.5f);
        // At 0.5 s the camera eases 20 units right over 2 s and holds there until 7.5 s, which
        // overlaps the water bursts running from 6.3 to 8.1 s.
        TweenPosition.Begin(m_Camera, 2.0f, cameraPos + new Vector3(20, 0, 0)).method = UITweener.Method.EaseInOut;
        yield return new WaitForSeconds(7.0f);
        // The return height is the boat's y plus the follow script's y offset; at 8.5 s the boat
        // begins scripted rightward driving.
        TweenPosition.Begin(m_Camera, 2.0f, new Vector3(cameraPos.x, m_policeBoat.transform.position.y + camera2DFollow.offset.y, cameraPos.z)).method = UITweener.Method.EaseInOut;
        App.MgrAudio.Play("police_in_game");
        yield return new WaitForSeconds(1);
        _policeBoat._ControlState = PoliceBoat.ControlState.SystemControl;
        _policeBoat._DriveState = PoliceBoat.DriveState.RightMove;
    }

    private IEnumerator BeginAnimationShow()
    {
        App.MgrAudio.Play("heavy_bomb");
        bankAnim.enabled = true;
        // This coroutine is started here but runs on its own, so its 6.3 s wait does not delay
        // canPlay.
        StartCoroutine(AnimWaterParticleShow());
        //in
        for (int i = 0; i < robberAnim.Length; i++)
        {
            robberAnim[i].enabled = true;
            // Robbers are enabled 0.04 s apart with no position reset; with 4 robbers, canPlay
            // becomes true after 4 × 0.04 + 0.8 = 0.96 s.
            yield return new WaitForSeconds(0.04f);
        }

        yield return new WaitForSeconds(0.8f);

        canPlay = true;
    }

    private IEnumerator AnimWaterParticleShow()
    {
        yield return new WaitForSeconds(6.3f);
        // Indexes 0 to 3 are used directly, so the array needs at least four particle systems;
        // bursts come at 6.3, 6.8, 7.3 and 8.1 s after Start.
        animWaterParticles[0].Play();
        App.MgrAudio.MultPlay("drop_water_soft");
        yield return new WaitForSeconds(0.5f);
        animWaterParticles[1].Play();
        App.MgrAudio.MultPlay("drop_water_soft");
        yield return new WaitForSeconds(0.5f);
        animWaterParticles[2].Play();
        App.MgrAudio.MultPlay("drop_water_soft");
        yield return new WaitForSeconds(0.8f);
        animWaterParticles[3].Play();
        App.MgrAudio.MultPlay("drop_water_soft");
    }

    private void TriggerEvent()
    {
        // Coming into view restarts the alarm only once canPlay is set; leaving view stops it if
        // it is playing.
        VisibleEvent.Get(vr).Event_BecameVisible += () =>
        {
            if (canPlay)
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
                    Destroy(robberAnim[i].gameObject);
                }
                camera2DFollow.isFollow = true;
                // Along with the camera, the rain particles start following, and mS_EXP.LockEvent
                // runs before the guide button shows and the limit collider turns on.
                _rainParticle.isFollow = true;
                _policeBoat._ControlState = PoliceBoat.ControlState.PlayerControl;
                _policeBoat._DriveState = PoliceBoat.DriveState.Brake;
                mS_EXP.LockEvent();
                guideButton.GuideButtonShow();
                limitCollider.SetActive(true);
            }
        };
        Collider2DEvent.Get(systemMoveTrigger).Event_TriggerEnter2D += (go, other) =>
        {
            if (other.tag == "Police")
            {
                systemMoveTrigger.SetActive(false);
                _policeBoat._ControlState = PoliceBoat.ControlState.SystemControl;
                _policeBoat._DriveState = PoliceBoat.DriveState.RightMove;
                // The cheer is delayed 0.4 s after scripted rightward driving resumes.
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
                endFollowTrigger.SetActive(false);
                // Unlike the car scene, no cheer plays here: control is removed, the boat brakes
                // and the score level loads.
                _policeBoat._ControlState = PoliceBoat.ControlState.LoseControl;
                _policeBoat._DriveState = PoliceBoat.DriveState.Brake;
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
        yield return new WaitForSeconds(0.6f);
        // Integer Random.Range excludes its upper bound, so the clip is dino5_1 or dino5_2.
        App.MgrAudio.MultPlay("dino5_" + Random.Range(1, 3));
        yield return new WaitForSeconds(5.0f);
        // Timeline from Start: voice at 0.6 s, arrest at 5.6 s, engine start at 6.0 s, and
        // power-up at 6.6 s. No engine loop is started or stopped here.
        App.MgrAudio.Play("arrest");
        yield return new WaitForSeconds(0.4f);
        App.MgrAudio.Play("npc_boat_engine_start");
        yield return new WaitForSeconds(0.6f);
        App.MgrAudio.Play("npc_boat_engine_power_up");
    }
}
