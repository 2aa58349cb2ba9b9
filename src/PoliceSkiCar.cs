/*
 * Drives a two-body 2D snowmobile from touch input: finger events set the drive state, and its
 * setter runs that state's entry action (wheel drag, wheel animation, rider animation, engine
 * sounds) only when the state actually changes. Each FixedUpdate applies wheel force by control
 * and drive state, then either pushes the wheel down while weightless or straightens the body, and
 * sets snow particle emission from horizontal speed while a trigger touches terrain. Control
 * starts as LoseControl, so touches and forces do nothing until _ControlState is set elsewhere.
 * Engine sounds are switched by delayed Invoke calls that each state change cancels and
 * re-schedules.
 */
using UnityEngine;
using System.Collections;


public class PoliceSkiCar : MonoBehaviour
{
    public enum DriveState
    {
        Inertia,
        LeftMove,
        RightMove,
        Brake
    }
    public enum ControlState
    {
        PlayerControl,
        SystemControl,
        LoseControl
    }
    private DriveState m_DriveState;
    private ControlState m_ControlState=ControlState.LoseControl;
    /// <summary>
    /// Assigning the current value returns early, so repeated touches don't restart sounds or
    /// animations; both move states share CarStateMove, so switching from left to right still
    /// reruns it.
    /// </summary>
    public DriveState _DriveState {
        get{ return m_DriveState;}
        set {
            if (value == m_DriveState)
                return;
            switch (value)
            {
                case DriveState.Inertia:
                    CarStateInertia();
                    break;
                case DriveState.LeftMove:
                    CarStateMove();
                    break;
                case DriveState.RightMove:
                    CarStateMove();
                    break;
                case DriveState.Brake:
                    CarStateBrake();
                    break;
            }
            m_DriveState = value;
        }
    }
    public ControlState _ControlState {
        get{ return m_ControlState;}
        set {
            if (value == m_ControlState)
                return;
            switch (value)
            {
                case ControlState.PlayerControl:
                    break;
                case ControlState.SystemControl:
                    break;
                case ControlState.LoseControl:
                    break;
            }
            m_ControlState = value;
        }
    }
    Rigidbody2D carBody;
    public Rigidbody2D wheelBody;
    Animator wheelAnim;
    public GameObject frontWheel;
    public GameObject backWheel;
    public float driveSpeed = 8f;

    public ParticleSystem snowPs;
    public Transform carCOM;

    public GameObject snowTrigger;
    private bool isSnow;
    private float nowVelocityX;
    private ParticleSystem.EmissionModule psem;

    /// <summary>
    /// Zero drag lets the wheel coast; the pending high-speed start is cancelled and the high-speed
    /// sound is stopped one second later.
    /// </summary>
    private void CarStateInertia()
    {
        wheelBody.drag = 0;
        wheelAnim.SetBool("isMove", false);
        DinosaurPolice._instance.DinosaurWait();

        App.MgrAudio.Play("player_snowmobile_engine_power_down", false, 1, 1);
        App.MgrAudio.Stop("player_snowmobile_engine_power_up");
        CancelInvoke("EngineAudioHighPlay");
        Invoke("EngineAudioLowPlay",1f);
    }
    /// <summary>
    /// The high-speed sound is scheduled 2.5 s out, so a touch released sooner cancels it before it
    /// starts.
    /// </summary>
    private void CarStateMove()
    {
        wheelBody.drag = 0;
        wheelAnim.SetBool("isMove",true);
        DinosaurPolice._instance.DinosaurDrive();

        App.MgrAudio.Play("player_snowmobile_engine_power_up", false, 1, 1);
        App.MgrAudio.Stop("player_snowmobile_engine_power_down");
        CancelInvoke("EngineAudioLowPlay");
        Invoke("EngineAudioHighPlay", 2.5f);
    }
    private void CarStateBrake()
    {
        // Drag 10 slows the wheel body; the audio steps match CarStateInertia.
        wheelBody.drag = 10;
        wheelAnim.SetBool("isMove",false);
        DinosaurPolice._instance.DinosaurWait();

        App.MgrAudio.Play("player_snowmobile_engine_power_down", false, 1, 1);
        App.MgrAudio.Stop("player_snowmobile_engine_power_up");
        CancelInvoke("EngineAudioHighPlay");
        Invoke("EngineAudioLowPlay",1f);
    }

    void Start()
    {
        carBody = gameObject.GetComponent<Rigidbody2D>();
        // localPosition is in the parent's space, so this matches the body's local frame when
        // carCOM is a direct child of the car.
        carBody.centerOfMass = carCOM.transform.localPosition;
        wheelAnim = wheelBody.GetComponent<Animator>();

        // The emission module is a handle onto the particle system, so setting rateOverTime on
        // psem later changes the live system.
        psem = snowPs.emission;

        // isSnow is set on every stay tick against a Terrain-tagged collider and cleared on exit
        // from any of them.
        Collider2DEvent.Get(snowTrigger).Event_TriggerStay2D += delegate(GameObject go, Collider2D other)
        {
            if(other.tag=="Terrain")
            {
                isSnow=true;
            }
        };
        Collider2DEvent.Get(snowTrigger).Event_TriggerExit2D += delegate(GameObject go, Collider2D other)
        {
            if (other.tag == "Terrain")
            {
                isSnow = false;
            }
        };
    }
    private bool isWeightless;
    void FixedUpdate()
    {
        CarControlState ();
        // While weightless, a wheel-relative downward push of 200 each physics step replaces
        // gravity, and rotation limiting is skipped.
        if (isWeightless==true)
        wheelBody.AddRelativeForce(Vector2.down * 200);
        else
        RotationLimit ();
        if (isSnow)
        {
            // Speeds up to 2 give no snow; above that the rate is five times the speed, e.g. 4
            // gives 20.
            nowVelocityX=Mathf.Abs(wheelBody.velocity.x);
            if(nowVelocityX>2)
                psem.rateOverTime=nowVelocityX*5f;
            else
                psem.rateOverTime=0f;
        }
        else
            psem.rateOverTime=0f;
    }
    
    //控制状态
    private void CarControlState()
    {
        // Player control pushes ±1000 capped by driveSpeed, system control ±1200 capped at 12;
        // Inertia and Brake add no force here.
        switch (_ControlState)
        {
            case ControlState.PlayerControl:
                if (_DriveState == DriveState.RightMove)
                    CarDynamic (1000f);
                else if (_DriveState == DriveState.LeftMove)
                    CarDynamic (-1000f);
                        break;
            case ControlState.SystemControl:
                if (_DriveState == DriveState.RightMove)
                    CarSystemDynamic (1200f);
                else if (_DriveState == DriveState.LeftMove)
                    CarSystemDynamic (-1200f);
                        break;
            case ControlState.LoseControl:
                break;
        }
    }
    //车辆动力
    private void CarDynamic(float power)
    {
        // Force is applied only while |vx| ≤ driveSpeed, so speed stops growing past the cap but
        // isn't clamped; wheel visuals spin regardless, power 1000 turning the front wheel 12° and
        // the back 6° per step.
        if (Mathf.Abs(wheelBody.velocity.x) <= driveSpeed)
            wheelBody.AddRelativeForce(Vector2.right * power);
        frontWheel.transform.localEulerAngles += new Vector3(0f, 0f, -power * 0.012f);
        backWheel.transform.localEulerAngles += new Vector3(0f, 0f, -power * 0.006f);
    }
    //系统控制车辆加速
    private void CarSystemDynamic(float power)
    {
        // At power 1200 the front wheel turns 14.4° and the back 7.2° per step.
        if (Mathf.Abs(wheelBody.velocity.x) <= 12f)
            wheelBody.AddRelativeForce(Vector2.right*power);

        frontWheel.transform.localEulerAngles += new Vector3(0f, 0f, -power*0.012f);
        backWheel.transform.localEulerAngles += new Vector3(0f, 0f, -power * 0.006f);
    }
    //当手指放下响应
    void OnFingerDown( FingerEvent fingerEvent )
    {
        CancelInvoke("CarInertia");
        // Touches on UI or ClickObject-tagged objects are ignored, as is every touch outside
        // player control.
        if (UICamera.currentObject.CompareTag("UI") || UICamera.currentObject.CompareTag("ClickObject") || _ControlState != ControlState.PlayerControl)
            return;

        // The screen side of the touch relative to the car picks the direction; touching against
        // motion faster than 3 brakes instead, e.g. vx = -4 with a right-side touch gives Brake.
        Vector2 CarScreenPos = Camera.main.WorldToScreenPoint(transform.position);
        if (fingerEvent.Position.x >= CarScreenPos.x)
        {
            if (wheelBody.velocity.x <= -3f)
                _DriveState = DriveState.Brake;
            else
                _DriveState = DriveState.RightMove;
        }
        else
        {
            if(wheelBody.velocity.x>=3f)
                _DriveState = DriveState.Brake;
            else
                _DriveState = DriveState.LeftMove;
        }

    }
    //当手指抬起响应
    void OnFingerUp( FingerEvent fingerEvent )
    {
        // Only a move returns to Inertia on release; Brake stays, keeping drag 10 until the next
        // touch.
        if (_ControlState != ControlState.PlayerControl)
            return;
        if (_DriveState == DriveState.LeftMove || _DriveState == DriveState.RightMove)
        {
            _DriveState = DriveState.Inertia;
        }
    }
    
    
    //车辆姿态限制
    private void RotationLimit()
    {
        // Euler z in 0..360 is mapped to -180..180, e.g. 300 becomes -60.
        float nowAngleZ=gameObject.transform.rotation.eulerAngles.z;
        if(nowAngleZ>180f)
            nowAngleZ-=360f;
        // Beyond ±70° a mass-scaled opposing torque is added; beyond ±35° the body is also turned
        // back directly, e.g. 50° with a 0.02 s step turns 0.8° per step.
        if (nowAngleZ > 70f || nowAngleZ < -70f)
            carBody.AddTorque (-nowAngleZ*carBody.mass);
        if(nowAngleZ>35 || nowAngleZ<-35)
            transform.Rotate (0f, 0f,-nowAngleZ*Time.fixedDeltaTime*0.8f, Space.Self);
    }

    //被警车撞击
    public IEnumerator HitBanditCar()
    {
        // Must be run with StartCoroutine: it knocks the car back, lowers the speed cap to 5 and
        // raises wheel angular drag for one second.
        DinosaurPolice._instance.DinosaurBeHit();
        driveSpeed = 5f;
        carBody.AddForce(new Vector2(-10000f,3000f));
        wheelBody.angularDrag = 10f;
        yield return new WaitForSeconds(1f);
        driveSpeed = 10f;
        wheelBody.angularDrag = 0f;
    }

    //失重
    public void CarLostWeight()
    {
        // FixedUpdate then supplies the downward push on the wheel instead of gravity.
        isWeightless = true;
        carBody.gravityScale = 0;
        wheelBody.gravityScale = 0;
    }

    //恢复重力
    public void CarHaveWeight()
    {
        // The wheel gets twice the car's gravity scale.
        isWeightless = false;
        carBody.gravityScale = 1;
        wheelBody.gravityScale = 2;
    }

    //引擎高速音效激活
    private void EngineAudioHighPlay()
    {
        // Started by CarStateMove after its 2.5 s delay; EngineAudioLowPlay stops it.
        App.MgrAudio.Play("player_snowmobile_engine_high_speed", true, 1, 1);
    }
    private void EngineAudioLowPlay()
    {
        App.MgrAudio.Stop("player_snowmobile_engine_high_speed");
    }
}
