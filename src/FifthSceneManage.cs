//实现事件：
//监听开始追逐触发（取消跟随）
//System接管时候触发
//System丢失时候触发

using System.Collections;
using UnityEngine;
using App;


/// <summary>
/// 第五個畫面 管理器
/// </summary>
public class FifthSceneManage : MonoBehaviour {
    /// <summary>
    /// Spine animation of the bank scene; it starts when BeginAnimationShow enables it, so it
    /// presumably begins disabled in the scene.
    /// </summary>
    [Header("銀行動畫")]
    //第一幕動畫
    public Spine.Unity.SkeletonAnimation bankAnim;
    /// <summary>
    /// Robber animations are enabled one at a time during the intro and all destroyed once the
    /// police reach startFollowTrigger.
    /// </summary>
    public Spine.Unity.SkeletonAnimation[] robberAnim;
    //看守所被炸飛水特效
    public ParticleSystem[] animWaterParticles;
    [Header("攝影")]
    //攝像機
    public GameObject m_Camera;
    /// <summary>
    /// Camera follow stays off through the scripted pans and is switched on only when the chase
    /// starts.
    /// </summary>
    private Camera2DFollow camera2DFollow;
    /// <summary>
    /// Starting camera position, captured in Start before any tween; both pans in CameraReport are
    /// measured from it.
    /// </summary>
    private Vector3 cameraPos;
    [Header("警用潛艇")]
    //警用潛艇
    public GameObject m_PoliceSubmarine;
    private PoliceSubmarine _policeSubmarine;

    [Header("GuideUI")]
    //玩家提示
    public GuideButton guideButton;

    [Header("功能觸發")]
    //跟随事件触发 
    public GameObject startFollowTrigger;
    //System移动触发 
    public GameObject systemMoveTrigger;
    //丢失System接管结束跟随触发 
    public GameObject endFollowTrigger;
    //限制边界
    public GameObject limitCollider;
    //终点坐标
    public Transform endPoint;

    [Header("VR資訊")]
    public GameObject vr;


    /// <summary>
    /// Stays false until the intro animation finishes, so the visibility callback does not restart
    /// the alarm during the intro.
    /// </summary>
    private bool canPlay;

    void Awake()
    {
        // Screen point (0,0) at a depth equal to the camera's distance from z = 0 gives the world
        // position of the screen's bottom-left corner on that plane.
        Vector3 newPos = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, -Camera.main.transform.position.z));
        // Puts the limit collider 4 units left of the visible left edge and keeps its y; it is
        // activated only when the chase starts.
        limitCollider.transform.position = new Vector2(newPos.x - 4.0f, limitCollider.transform.position.y);
    }
    

    void Start()
    {
        // Scene number and both counters are reset here, before any trigger can fire.
        App.MgrData.sceneNumber = 5;
        App.MgrData.bossNumber = 0;
        App.MgrData.fryNumber = 0;

        camera2DFollow = m_Camera.GetComponent<Camera2DFollow>();
        cameraPos = m_Camera.transform.position;
        _policeSubmarine = m_PoliceSubmarine.GetComponent<PoliceSubmarine>();

        // These coroutines run side by side, each counting time from Start.
        StartCoroutine(CameraReport());
        StartCoroutine(BeginAnimationShow());

        TriggerEvent();
        StartCoroutine(BossCarAudioPlay());

        // The alarm starts looping at once; the vr visibility callbacks then stop it or restart
        // it.
        MgrAudio.Play("alarm_bank", true);

    }
    /// <summary>
    /// 镜头拉动启动
    /// </summary>
    /// <returns></returns>
    IEnumerator CameraReport()
    {
        yield return new WaitForSeconds(.5f);
        // Pans 20 units right over 2 s; the second pan begins at 7.5 s, after the first ends at
        // 2.5 s.
        TweenPosition.Begin(m_Camera, 2.0f, cameraPos + new Vector3(20f, 0, 0)).method = UITweener.Method.EaseInOut;
        yield return new WaitForSeconds(7f);
        // Returns to the starting x and lines up with the submarine's height plus the follow
        // offset, so follow mode later begins without a jump.
        TweenPosition.Begin(m_Camera, 2.0f, new Vector3(cameraPos.x, m_PoliceSubmarine.transform.position.y + camera2DFollow.offset.y, cameraPos.z)).method = UITweener.Method.EaseInOut;
        yield return new WaitForSeconds(1.0f);
        MgrAudio.Play("police_in_game", false);
        // At 8.5 s the submarine drives itself until it enters startFollowTrigger.
        _policeSubmarine._ControlState = PoliceSubmarine.ControlState.SystemControl;
        _policeSubmarine._DriveState = PoliceSubmarine.DriveState.Move;
    }

    /// <summary>
    /// 动画开始播放
    /// </summary>
    /// <returns></returns>
    IEnumerator BeginAnimationShow()
    {
        MgrAudio.Play("heavy_bomb", false);
        bankAnim.enabled = true;
        StartCoroutine(AnimWaterParticleShow());
        // Robbers start 0.04 s apart; with five robbers canPlay turns true after 0.2 + 0.8 = 1.0
        // s.
        for (int i = 0; i < robberAnim.Length; i++)
        {
            robberAnim[i].enabled = true;
            robberAnim[i].transform.localPosition = Vector2.zero;
            yield return new WaitForSeconds(0.04f);
        }
        yield return new WaitForSeconds(0.8f);
        canPlay = true;
    }

    IEnumerator AnimWaterParticleShow()
    {
        // Drops fire at 3.9, 4.4, 4.9, 5.1 and 6.4 s after the intro starts.
        yield return new WaitForSeconds(3.9f);
        animWaterParticles[0].Play();
        MgrAudio.MultPlay("drop_water_soft");
        yield return new WaitForSeconds(.5f);
        animWaterParticles[1].Play();
        MgrAudio.MultPlay("drop_water_soft");
        yield return new WaitForSeconds(.5f);
        animWaterParticles[2].Play();
        MgrAudio.MultPlay("drop_water_soft");
        yield return new WaitForSeconds(.2f);
        animWaterParticles[3].Play();
        MgrAudio.MultPlay("drop_water_soft");
        yield return new WaitForSeconds(1.3f);
        animWaterParticles[4].Play();
        MgrAudio.MultPlay("drop_water_soft");
    }

    void TriggerEvent()
    {
        //vr显示触发
        VisibleEvent.Get(vr).Event_BecameVisible += delegate ()
        {
            if (canPlay)
            {
                MgrAudio.Play("alarm_bank", true);
            }
        };
        VisibleEvent.Get(vr).Event_BecameInvisible += delegate ()
        {
            if (MgrAudio.IsPlaying("alarm_bank"))
            {
                MgrAudio.Stop("alarm_bank");
            }

        };

        //触发开始追逐
        Collider2DEvent.Get(startFollowTrigger).Event_TriggerEnter2D += delegate (GameObject go, Collider2D other)
        {
            // Each trigger reacts only to colliders tagged Police and deactivates itself, so it
            // fires once.
            if (other.tag == "Police")
            {
                startFollowTrigger.SetActive(false);
                for (int i = 0; i < robberAnim.Length; i++)
                {
                    Destroy(robberAnim[i].gameObject);
                }
                camera2DFollow.isFollow = true;
                // Control passes to the player with the submarine braked, so it stops until the
                // player acts.
                _policeSubmarine._ControlState = PoliceSubmarine.ControlState.PlayerControl;
                _policeSubmarine._DriveState = PoliceSubmarine.DriveState.Brake;


                guideButton.GuideButtonShow();

                //碰撞器开启
                limitCollider.SetActive(true);
            }
        };

        //触发System移动
        Collider2DEvent.Get(systemMoveTrigger).Event_TriggerEnter2D += delegate (GameObject go, Collider2D other)
        {
            if (other.tag == "Police")
            {
                systemMoveTrigger.SetActive(false);
                _policeSubmarine._ControlState = PoliceSubmarine.ControlState.SystemControl;
                _policeSubmarine._DriveState = PoliceSubmarine.DriveState.Move;
                // The endpoint is set together with SystemControl and Move, so the submarine
                // drives on its own toward it.
                _policeSubmarine.systemTarget = endPoint;
                MgrTool.YieldMethod(0.4f, () => {                                    
                    MgrAudio.Play("yeah", false);
                });
            }
        };

        //触发结束
        Collider2DEvent.Get(endFollowTrigger).Event_TriggerEnter2D += delegate (GameObject go, Collider2D other)
        {
            if (other.tag == "Police")
            {
                //警察失去控制
                endFollowTrigger.SetActive(false);
                // Control is taken away and the rotation tween runs, so the submarine stays put
                // while the e_score load is started with a 2.0 value and StreamFadeAsync.
                _policeSubmarine._ControlState = PoliceSubmarine.ControlState.LoseControl;
                _policeSubmarine._DriveState = PoliceSubmarine.DriveState.Brake;
                _policeSubmarine.TweenRotationCorrect();
                MgrLevel.Load("e_score", 2.0f, LoadType.StreamFadeAsync);
            }
        };
    }

    /// <summary>
    /// 怪兽追车音效
    /// </summary>
    /// <returns></returns>
    IEnumerator BossCarAudioPlay()
    {
        yield return new WaitForSeconds(.9f);
        // Unity's integer Random.Range excludes the maximum, so this picks dino2_1 or dino2_2.
        MgrAudio.MultPlay("dino2_" + Random.Range(1, 3));
        yield return new WaitForSeconds(5.4f);
        // These three clips play at 6.3 s.
        MgrAudio.Play("arrest", false);
        MgrAudio.Play("npc_submarine_start", false);
        MgrAudio.Play("npc_diving", false);
    }
}
