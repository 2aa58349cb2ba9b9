/*
 * Drives a 2D physics boat through several terrain modes from touch input or scripted control. The
 * finger handlers pick a DriveState by comparing the touch with the boat's screen x. The
 * DriveState setter then runs a transition routine that toggles the propeller animation, tail
 * particles, drag, dinosaur animation and engine sounds, and schedules a delayed switch between
 * the high-speed and idle engine loops. FixedUpdate applies force each physics step according to
 * ControlState and DriveState, and scales splash emission by horizontal speed while inside water
 * or cloud. Trigger callbacks registered in Start track entering and leaving water and cloud
 * areas, and hand control back after the into-water trigger.
 */
using UnityEngine;
using System.Collections;

public class PoliceBoat : MonoBehaviour
{
    public enum DriveMode
    {
        OnWater,
        UnderWater,
        OnCloud,
        OnRainbow
    }

    public enum ControlState
    {
        PlayerControl,
        SystemControl,
        LoseControl
    }

    public enum DriveState
    {
        Inertia,
        LeftMove,
        RightMove,
        Brake,
    }

    ControlState m_ControlState = ControlState.LoseControl;
    /// <summary>
    /// Every case in the setter's switch is empty, so only the stored value matters;
    /// CarControlState and the finger handlers read it. It starts at LoseControl, so no force is
    /// applied until something sets PlayerControl or SystemControl.
    /// </summary>
    public ControlState _ControlState
    {
        get
        {
            return this.m_ControlState;
        }

        set
        {
            if (value == this.m_ControlState)
                return;

            switch (value)
            {
                case ControlState.PlayerControl: break;
                case ControlState.SystemControl: break;
                case ControlState.LoseControl: break;
            }

            this.m_ControlState = value;
        }
    }

    DriveMode m_DriveMode;
    /// <summary>
    /// m_DriveMode starts at OnWater, the enum's first value, and an equal value returns early, so
    /// assigning OnWater first runs none of this. Entering OnWater stops the underwater engine
    /// loops and entering UnderWater stops the surface ones, so only one family keeps sounding.
    /// OnRainbow turns gravity off and resets the rainbow speed to 10 for the SystemControl ramp.
    /// </summary>
    public DriveMode _DriveMode
    {
        get
        {
            return this.m_DriveMode;
        }

        set
        {
            if (value == this.m_DriveMode)
                return;

            switch (value)
            {
                case DriveMode.OnWater:
                    boatBody.gravityScale = 1;
                    App.MgrAudio.Stop("underwater_player_boat_engine_power_up");
                    App.MgrAudio.Stop("underwater_player_boat_engine_power_down");
                    App.MgrAudio.Stop("underwater_player_boat_engine_idle");
                    App.MgrAudio.Stop("underwater_player_boat_engine_high_speed");
                    break;
                case DriveMode.UnderWater:
                    boatBody.gravityScale = 1;
                    App.MgrAudio.Stop("player_boat_engine_power_up");
                    App.MgrAudio.Stop("player_boat_engine_power_down");
                    App.MgrAudio.Stop("player_boat_engine_idle");
                    App.MgrAudio.Stop("player_boat_engine_high_speed");
                    break;
                case DriveMode.OnCloud:
                    boatBody.gravityScale = 1;
                    break;
                case DriveMode.OnRainbow:
                    onRainbowSpeed = 10;
                    boatBody.gravityScale = 0;
                    break;
            }

            this.m_DriveMode = value;
        }
    }

    DriveState m_DriveState = DriveState.Brake;
    /// <summary>
    /// The early return means transition routines run only on a real change, so repeated direction
    /// decisions on the same side do not restart sounds or tweens. On water, RightMove tilts the
    /// boat to 7 degrees over 1 second and Inertia or Brake ease it back to 0.1; LeftMove leaves
    /// the rotation as it is.
    /// </summary>
    public DriveState _DriveState
    {
        get
        {
            return this.m_DriveState;
        }

        set
        {
            if (value == this.m_DriveState)
                return;
            switch (value)
            {
                case DriveState.Inertia:
                    CarStateInertia();
                    if (_DriveMode == DriveMode.OnWater)
                        MyTween.RotationPlay(gameObject, 1, Quaternion.Euler(0, 0, 0.1f), UITweener.Method.EaseInOut, UITweener.Style.Once, 0);
                    break;
                case DriveState.LeftMove:
                    CarStateMove();
                    break;
                case DriveState.RightMove:
                    CarStateMove();
                    if (_DriveMode == DriveMode.OnWater)
                        MyTween.RotationPlay(gameObject, 1, Quaternion.Euler(0, 0, 7f), UITweener.Method.EaseInOut, UITweener.Style.Once, 0);
                    break;
                case DriveState.Brake:
                    CarStateBrake();
                    if (_DriveMode == DriveMode.OnWater)
                        MyTween.RotationPlay(gameObject, 1, Quaternion.Euler(0, 0, 0.1f), UITweener.Method.EaseInOut, UITweener.Style.Once, 0);
                    break;
            }

            this.m_DriveState = value;
        }
    }

    /// <summary>
    /// Coasting: zero drag keeps momentum, and the power-down sound comes from the family matching
    /// the current mode. The pending high-speed loop is cancelled and the idle loop is scheduled
    /// 0.4 s later; Invoke works by method name, so the audio methods must keep their names.
    /// </summary>
    private void CarStateInertia()
    {
        propellerAnim.enabled = false;
        if (_DriveMode == DriveMode.OnCloud)
            tailCloudPS.Stop();
        else 
            tailWaterPS.Stop();
        DinosaurPolice._instance.DinosaurWait();

        boatBody.drag = 0;
        if (_DriveMode == DriveMode.UnderWater)
        {
            App.MgrAudio.Play("underwater_player_boat_engine_power_down");
            App.MgrAudio.Stop("underwater_player_boat_engine_power_up");
        }
        else
        {
            App.MgrAudio.Play("player_boat_engine_power_down");
            App.MgrAudio.Stop("player_boat_engine_power_up");
        }

        CancelInvoke("EngineAudioHighPlay");
        Invoke("EngineAudioLowPlay", 0.4f);
    }

    /// <summary>
    /// Cancelling the pending idle loop before scheduling the high-speed loop 1 s later keeps a
    /// quick release-and-press from starting idle after the engine has revved up.
    /// </summary>
    private void CarStateMove()
    {
        propellerAnim.enabled = true;
        if (_DriveMode == DriveMode.OnCloud)
            tailCloudPS.Play();
        else
            tailWaterPS.Play();

        DinosaurPolice._instance.DinosaurDrive();

        boatBody.drag = 0;
        if (_DriveMode == DriveMode.UnderWater)
        {
            App.MgrAudio.Play("underwater_player_boat_engine_power_up");
            App.MgrAudio.Stop("underwater_player_boat_engine_power_down");
        }
        else
        {
            App.MgrAudio.Play("player_boat_engine_power_up");
            App.MgrAudio.Stop("player_boat_engine_power_down");
        }

        CancelInvoke("EngineAudioLowPlay");
        Invoke("EngineAudioHighPlay", 1f);
    }

    /// <summary>
    /// Runs the coasting routine first and then overrides its drag of 0 with 3, so the boat slows
    /// instead of gliding. The power-down sound and the idle schedule are issued again.
    /// </summary>
    private void CarStateBrake()
    {
        CarStateInertia();

        boatBody.drag = 3;
        if (_DriveMode == DriveMode.UnderWater)
        {
            App.MgrAudio.Play("underwater_player_boat_engine_power_down");
            App.MgrAudio.Stop("underwater_player_boat_engine_power_up");
        }
        else
        {
            App.MgrAudio.Play("player_boat_engine_power_down");
            App.MgrAudio.Stop("player_boat_engine_power_up");
        }

        CancelInvoke("EngineAudioHighPlay");
        Invoke("EngineAudioLowPlay", 0.4f);
    }
    
    /// <summary>
    /// Fetched in Start. The DriveMode and DriveState routines use it, so they must not run before
    /// Start.
    /// </summary>
    Rigidbody2D boatBody;
    public Animator propellerAnim;
    public ParticleSystem tailWaterPS;
    public ParticleSystem tailCloudPS;
    public ParticleSystem bodyWaterPS;
    public ParticleSystem bodyCloudPS;
    /// <summary>
    /// Cached in Start from the particle systems; writing rateOverTime on these module structs
    /// changes the emission of the system they came from.
    /// </summary>
    ParticleSystem.EmissionModule bodyWaterPSEM;
    ParticleSystem.EmissionModule bodyCloudPSEM;
    public ParticleSystem dropWaterPS;
    public ParticleSystem dropCloudPS;
    public float driveSpeed = 8f;
    public Transform boatCOM;
    /// <summary>
    /// Scratch value, recomputed in FixedUpdate before each use.
    /// </summary>
    float nowVelocityX;
    /// <summary>
    /// Set and cleared by the trigger callbacks and read by FixedUpdate to drive splash emission.
    /// </summary>
    bool inWater;
    bool inCloud;
    /// <summary>
    /// Speed along the boat's right axis while on a rainbow under system control; it ramps from 10
    /// toward 25.
    /// </summary>
    float onRainbowSpeed = 10;

    // Use this for initialization
    void Start()
    {
        boatBody = gameObject.GetComponent<Rigidbody2D>();
        boatBody.centerOfMass = boatCOM.transform.localPosition;
        bodyWaterPSEM = bodyWaterPS.emission;
        bodyCloudPSEM = bodyCloudPS.emission;
        BoatEvent();
    }

    #region 基于EasyTouch.cs
    bool onPressDown;
    Vector2 onPressPosition;

    /// <summary>
    /// Counts water entries: the first entry plays no soft drop sound, later ones do.
    /// intoCloudNum's parity picks the cloud sound: 1st cross, 2nd fall_into, 3rd cross, and so on.
    /// </summary>
    int intoWaterNum = 0;
    int intoCloudNum = 0;

    void BoatEvent()
    {
        Collider2DEvent.Get(gameObject).Event_TriggerEnter2D += (GameObject go, Collider2D other) =>
        {
            if (other.tag == "Water")
            {
                if(intoWaterNum > 0)
                    App.MgrAudio.Play("drop_water_soft");

                intoWaterNum++;
                inWater = true;

                bodyWaterPS.Play();
                dropWaterPS.Play();

                // One second after entering, this water's drag factor is set to 1; the exit
                // handler sets it to 6 after the same delay.
                App.MgrTool.YieldMethod(1f, () =>
                {
                    other.GetComponent<Water2D>().m_DragFactor = 1;
                });
            }

            if(other.name == "CloudRoadCollision")
            {
                intoCloudNum++;
                if(intoCloudNum%2 == 0)
                    App.MgrAudio.Play("cloud_fall_into");
                else
                    App.MgrAudio.Play("cloud_cross");

                inCloud = true;

                bodyCloudPS.Play();
                dropCloudPS.Play();
            }

            if(other.name == "CloudPSCollision")
            {
                // The integer Random.Range excludes its upper bound, so the suffix is 1, 2 or 3.
                App.MgrAudio.Play("cloud_cross_nor_" + Random.Range(1, 4));
                dropCloudPS.Play();
            }

            // Forces OnWater, straightens and freezes the boat, and removes control for 0.6 s, the
            // same delay TweenRotationCorrect takes to settle. Control then returns in Inertia; if
            // the state is already Inertia, that assignment runs nothing.
            if (other.name == "IntoWaterTrigger")
            {
                DinosaurPolice._instance.DinosaurAnger();

                _DriveMode = DriveMode.OnWater;
                TweenRotationCorrect(true);

                _ControlState = ControlState.LoseControl;
                App.MgrTool.YieldMethod(0.6f, () =>
                {
                    _ControlState = ControlState.PlayerControl;
                    _DriveState = DriveState.Inertia;
                }); 
            }
        };

        Collider2DEvent.Get(gameObject).Event_TriggerExit2D += (GameObject go, Collider2D other) =>
        {
            if (other.tag == "Water")
            {
                inWater = false;

                bodyWaterPS.Stop();
                tailWaterPS.Stop();

                App.MgrTool.YieldMethod(1f, () =>
                {
                    other.GetComponent<Water2D>().m_DragFactor = 6;
                });
            }

            if (other.name == "CloudRoadCollision")
            {
                inCloud = false;

                bodyCloudPS.Stop();
                tailCloudPS.Stop();
            }
        };
    }

    /// <summary>
    /// Control forces are applied before emission is updated. Above 4 units/s, water emission is
    /// speed×7 (6 gives 42 per second) and cloud emission is speed/2 (6 gives 3); at or below 4
    /// both are zero.
    /// </summary>
    void FixedUpdate()
    {
        CarControlState();

        if(inWater)
        {
            nowVelocityX = Mathf.Abs(boatBody.velocity.x);
            if(nowVelocityX > 4f)
                bodyWaterPSEM.rateOverTime = nowVelocityX * 7;
            else
                bodyWaterPSEM.rateOverTime = 0;
        }

        if(inCloud)
        {
            nowVelocityX = Mathf.Abs(boatBody.velocity.x);
            if (nowVelocityX > 4f)
                bodyCloudPSEM.rateOverTime = nowVelocityX/2;
            else
                bodyCloudPSEM.rateOverTime = 0;
        }
    }
    #endregion

    #region 基于真实物理引擎车辆模拟值碰撞
    /// <summary>
    /// Player control pushes along the boat's local right with 1000 forward or -500 backward. On a
    /// rainbow under system control, the speed grows by 0.2 per physics step until it reaches 25,
    /// about 75 steps from 10. Velocity is set directly along transform.right, and a force of 100×
    /// the speed pushes toward the boat's local down side.
    /// </summary>
    private void CarControlState()
    {
        switch (_ControlState)
        {
            case ControlState.PlayerControl:
                if (_DriveState == DriveState.RightMove)
                    CarDynamic(1000f);
                else if (_DriveState == DriveState.LeftMove)
                    CarDynamic(-500f);
                break;
            case ControlState.SystemControl:
                if (_DriveMode == DriveMode.OnRainbow)
                {
                    if (onRainbowSpeed < 25)
                        onRainbowSpeed += 0.2f;
                    boatBody.velocity = transform.right * onRainbowSpeed;
                    boatBody.AddRelativeForce(Vector2.down * onRainbowSpeed * 100);
                } 
                else if (_DriveState == DriveState.RightMove)
                    CarSystemDynamic(1000f);
                else if (_DriveState == DriveState.LeftMove)
                    CarSystemDynamic(-500f);
                break;
            case ControlState.LoseControl: break;

        }
    }

    /// <summary>
    /// Force is added only while |velocity.x| is at most driveSpeed, so the cap is soft: one step's
    /// acceleration can carry the boat past it.
    /// </summary>
    void CarDynamic(float power)
    {
        if (Mathf.Abs(boatBody.velocity.x) <= driveSpeed)
            boatBody.AddRelativeForce(Vector2.right * power);
    }

    /// <summary>
    /// The same as CarDynamic, but with a fixed cap of 12 that ignores driveSpeed.
    /// </summary>
    void CarSystemDynamic(float power)
    {
        if (Mathf.Abs(boatBody.velocity.x) <= 12)
            boatBody.AddRelativeForce(Vector2.right * power);
    }
    #endregion

    #region EasyTouch.cs
    void OnFingerDown(FingerEvent fingerEvent)
    {  
        // Set before the UI and control check, so BoatDirectionDecision can still act on a press
        // that began over UI, using the last stored press position.
        onPressDown = true;

        CancelInvoke("CarInertia");

        if (UICamera.currentObject.CompareTag("UI") || UICamera.currentObject.CompareTag("ClickObject") || _ControlState != ControlState.PlayerControl)
            return;

        onPressPosition = fingerEvent.Position;

        BoatDirectionDecision();
    }

    /// <summary>
    /// Public so other code can re-evaluate direction while the finger stays down; it does nothing
    /// once the finger is up. A touch exactly at the boat's screen x counts as right.
    /// </summary>
    public void BoatDirectionDecision()
    {
        if (!onPressDown)
            return;

        Vector2 ScreenPosition = UnityEngine.Camera.main.WorldToScreenPoint(transform.position);
        if (onPressPosition.x >= ScreenPosition.x)
            _DriveState = DriveState.RightMove;
        else
            _DriveState = DriveState.LeftMove;
    }

    void OnFingerUp(FingerEvent fingerEvent)
    {
        onPressDown = false;

        if (_ControlState != ControlState.PlayerControl)
            return;

        // Only moving states drop to coasting on release; Brake and any state set by system
        // control stay as they are.
        if (_DriveState == DriveState.LeftMove || _DriveState == DriveState.RightMove)
            _DriveState = DriveState.Inertia;
    }
    #endregion

    //强行车头朝上
    public void TweenRotationCorrect(bool freezeAngle)
    {
        // Rotation is frozen during the tween so physics does not fight it. Angles in (0.1, 180]
        // ease to 0.1 and angles in (180, 359.9) ease to -0.1, both over 0.55 s; within 0.1 of
        // upright no tween runs.
        boatBody.freezeRotation = true;
        float nowAngleZ = transform.eulerAngles.z;
        if (nowAngleZ > 0.1 && nowAngleZ <= 180)
            MyTween.RotationPlay(gameObject,0.55f, Quaternion.Euler(0, 0, 0.1f), UITweener.Method.EaseInOut, UITweener.Style.Once, 0);
        else if (nowAngleZ > 180 && nowAngleZ < 359.9f)
            MyTween.RotationPlay(gameObject, 0.55f, Quaternion.Euler(0, 0, -0.1f), UITweener.Method.EaseInOut, UITweener.Style.Once, 0);

        // After 0.6 s the rotation is snapped to 0.1, and freezeRotation is left as the caller
        // asked.
        App.MgrTool.YieldMethod(0.6f, () => {
            transform.localRotation = Quaternion.Euler(0, 0, 0.1f);
            boatBody.freezeRotation = freezeAngle;
        });
    }

    /// <summary>
    /// A coroutine, so it must be run with StartCoroutine. It halves the push cap to 5 and applies
    /// a world-space knockback of (-10000, 3000); after 1 s driveSpeed is set to 10.
    /// </summary>
    public IEnumerator HitBanditBoat()
    {
        DinosaurPolice._instance.DinosaurBeHit();
        driveSpeed = 5f;
        boatBody.AddForce(new UnityEngine.Vector2(-10000, 3000));
        yield return new WaitForSeconds(1f);
        driveSpeed = 10f;
    }

    /// <summary>
    /// Invoked by name from the DriveState routines. The audio family is chosen by the mode at the
    /// moment the call fires, not when it was scheduled.
    /// </summary>
    void EngineAudioHighPlay()
    {
        if (_DriveMode == DriveMode.UnderWater)
        {
            App.MgrAudio.Play("underwater_player_boat_engine_high_speed", true);
            App.MgrAudio.Stop("underwater_player_boat_engine_idle");
        }
        else
        {
            App.MgrAudio.Play("player_boat_engine_high_speed", true);
            App.MgrAudio.Stop("player_boat_engine_idle");
        }
    }

    /// <summary>
    /// Counterpart of EngineAudioHighPlay: it starts the idle loop and stops the high-speed loop of
    /// the current mode's family.
    /// </summary>
    void EngineAudioLowPlay()
    {
        if (_DriveMode == DriveMode.UnderWater)
        {
            App.MgrAudio.Play("underwater_player_boat_engine_idle", true);
            App.MgrAudio.Stop("underwater_player_boat_engine_high_speed");
        }
        else
        {
            App.MgrAudio.Play("player_boat_engine_idle", true);
            App.MgrAudio.Stop("player_boat_engine_high_speed");
        }
    }
}
