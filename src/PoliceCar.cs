/*
 * Drives a two-wheeled 2D physics car by applying torque to both wheel bodies, from touch input or
 * scripted control, and can steer a linked Hovercraft while on board. The touch handlers choose a
 * DriveState by comparing the touch with the car's screen x, and choose Brake when the car still
 * moves the other way faster than 3 units/s. The DriveState setter adjusts wheel drag and
 * freezing, the dinosaur animation and the engine sounds. FixedUpdate first pushes the car back
 * toward upright, then applies torque based on ControlState and DriveState.
 */
using UnityEngine;
using System.Collections;

public class PoliceCar : MonoBehaviour
{
    public enum DriveState
    {
        Inertia,
        LeftMove,
        RightMove,
        Brake,
    }

    public enum ControlState
    { 
        PlayerControl,
        SystemControl,
        LoseControl
    }

    ControlState m_ControlState = ControlState.LoseControl;
    /// <summary>
    /// Every case is empty, so only the stored value matters. It starts at LoseControl, so no
    /// torque is applied until it is changed.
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

    /// <summary>
    /// Defaults to Inertia, the enum's first value, so a first assignment of Inertia runs nothing,
    /// and the wheels stay frozen from Start until a move or brake.
    /// </summary>
    DriveState m_DriveState;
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

            this.m_DriveState = value;
        }
    }

    /// <summary>
    /// Unfreezes the wheels with angular drag 8 so they spin down instead of stopping dead. The
    /// idle engine loop follows 0.6 s later.
    /// </summary>
    private void CarStateInertia()
    {
        frontWheel.freezeRotation = false;
        frontWheel.angularDrag = 8;
        backWheel.angularDrag = 8;
        backWheel.freezeRotation = false;

        DinosaurPolice._instance.DinosaurWait();
        
        App.MgrAudio.Play("player_car_engine_power_down");
        App.MgrAudio.Stop("player_car_engine_power_up");

        CancelInvoke("EngineAudioHighPlay");
        Invoke("EngineAudioLowPlay", 0.6f);
    }

    private void CarStateMove()
    {
        // Cancels a pending wheel lock, so a brake followed quickly by a move does not freeze the
        // wheels 0.2 s into driving.
        CancelInvoke("DelayBrake");

        frontWheel.angularDrag = 0;
        frontWheel.freezeRotation = false;
        backWheel.angularDrag = 0;
        backWheel.freezeRotation = false;

        DinosaurPolice._instance.DinosaurDrive();

        App.MgrAudio.Play("player_car_engine_power_up");
        App.MgrAudio.Stop("player_car_engine_power_down");

        CancelInvoke("EngineAudioLowPlay");
        Invoke("EngineAudioHighPlay", 1f);
    }

    /// <summary>
    /// Drag 100 slows the wheels at once, and DelayBrake locks them 0.2 s later. The integer
    /// Random.Range gives a suffix of 1 to 6.
    /// </summary>
    private void CarStateBrake()
    {
        App.MgrAudio.MultPlay("cartoon_brake_" + Random.Range(1, 7));

        frontWheel.angularDrag = 100;
        backWheel.angularDrag = 100;
        Invoke("DelayBrake", 0.2f);

        DinosaurPolice._instance.DinosaurWait();

        App.MgrAudio.Play("player_car_engine_power_down");
        App.MgrAudio.Stop("player_car_engine_power_up");

        CancelInvoke("EngineAudioHighPlay");
        Invoke("EngineAudioLowPlay", 0.6f);
    }

    private void DelayBrake()
    {
        frontWheel.freezeRotation = true;
        backWheel.freezeRotation = true;
    }

    Rigidbody2D carBody;
    public Rigidbody2D frontWheel;
    public Rigidbody2D backWheel;
    public float driveSpeed = 8f;

    public Transform carCOM;

    /// <summary>
    /// The wheels start frozen, so the car does not roll until a DriveState routine frees them.
    /// </summary>
    void Start()
    {  
        carBody = gameObject.GetComponent<Rigidbody2D>();
        carBody.centerOfMass = carCOM.transform.localPosition;
        frontWheel.freezeRotation = true;
        backWheel.freezeRotation = true;
    }
    
    void FixedUpdate()
    {
        RotationLimit();
        CarControlState();
    }

    #region 基于真实物理引擎车辆模拟值碰撞
    /// <summary>
    /// In Unity 2D, negative torque turns clockwise, which rolls the wheels to the right, so
    /// RightMove uses -1000. Player torque is capped by wheel spin and system torque by body speed.
    /// </summary>
    private void CarControlState()
    {
        switch (_ControlState)
        {
            case ControlState.PlayerControl:
                if (_DriveState == DriveState.RightMove)
                    CarDynamic(-1000);
                else if (_DriveState == DriveState.LeftMove)
                    CarDynamic(1000);
                break;
            case ControlState.SystemControl:
                if (_DriveState == DriveState.RightMove)
                    CarSystemDynamic(-1000);
                else if (_DriveState == DriveState.LeftMove)
                    CarSystemDynamic(1000);
                break;
            case ControlState.LoseControl: break;

        }
    }

    void CarDynamic(float power)
    {
        // Only the front wheel's spin is checked, in degrees per second: driveSpeed 8 allows
        // torque up to 800.
        if (Mathf.Abs(frontWheel.angularVelocity) <= driveSpeed * 100)
        {
            frontWheel.AddTorque(power);
            backWheel.AddTorque(power);
        }
    }

    void CarSystemDynamic(float power)
    {
        // Capped by horizontal body speed of 11 rather than by wheel spin or driveSpeed.
        if (Mathf.Abs(carBody.velocity.x) <= 11)
        {
            frontWheel.AddTorque(power);
            backWheel.AddTorque(power);
        }
    }
    #endregion

    #region EasyTouch.cs
    /// <summary>
    /// Set by other code. When both onBoard and _hovercraft are set, touches also steer the
    /// hovercraft, even without player control, because that happens before the UI and control
    /// check.
    /// </summary>
    [HideInInspector]
    public bool onBoard;
    [HideInInspector]
    public Hovercraft _hovercraft;
    [HideInInspector]
    public bool isFingerDown;

    void OnFingerDown(FingerEvent fingerEvent)
    {
        isFingerDown = true;

        CancelInvoke("CarInertia");

        Vector2 ScreenPosition = UnityEngine.Camera.main.WorldToScreenPoint(transform.position);
        if (onBoard && _hovercraft)
        {
            if (fingerEvent.Position.x >= ScreenPosition.x)
                _hovercraft._MoveDirection = Hovercraft.MoveDirection.Right;
            else
                _hovercraft._MoveDirection = Hovercraft.MoveDirection.Left;
        }

        if (UICamera.currentObject.CompareTag("UI") || UICamera.currentObject.CompareTag("ClickObject") || _ControlState != ControlState.PlayerControl)
            return;

        // Touching the side the car is moving away from brakes first: touching right at velocity.x
        // -5 gives Brake, while at -2 it gives RightMove.
        if (fingerEvent.Position.x >= ScreenPosition.x)
        {
            if (carBody.velocity.x <= -3f)
                _DriveState = DriveState.Brake;
            else
                _DriveState = DriveState.RightMove;
        }
        else
        {
            if (carBody.velocity.x >= 3f)
                _DriveState = DriveState.Brake;
            else
                _DriveState = DriveState.LeftMove;
        }
    }

    void OnFingerUp(FingerEvent fingerEvent)
    {
        isFingerDown = false;

        // Releasing also stops the hovercraft when on board.
        if (onBoard && _hovercraft)
            _hovercraft._MoveDirection = Hovercraft.MoveDirection.None;

        if (_ControlState != ControlState.PlayerControl)
            return;

        if (_DriveState == DriveState.LeftMove || _DriveState == DriveState.RightMove)
            _DriveState = DriveState.Inertia;
    }
    #endregion

    //强行车头朝上
    private void RotationLimit()
    {
        float nowAngleZ = gameObject.transform.rotation.eulerAngles.z;
        if (nowAngleZ > 180)
            nowAngleZ -= 360;

        if (nowAngleZ > 70 || nowAngleZ < -70)
            carBody.AddTorque(-nowAngleZ * carBody.mass);
        if (nowAngleZ > 35 || nowAngleZ < -35)
            transform.Rotate(0, 0, -nowAngleZ * Time.fixedDeltaTime * 0.8f, Space.World);
    }

    /// <summary>
    /// Must be run with StartCoroutine. It overwrites driveSpeed and wheel drag at each step, so
    /// drag set by a DriveState change during this second is replaced; the final step restores the
    /// drag that matches the state at that time.
    /// </summary>
    public IEnumerator HitBanditCar()
    {
        DinosaurPolice._instance.DinosaurBeHit();

        // Speed and wheel drag come back in steps over 1 second: 2/10, 4/7, 6/4, then 8 with no
        // drag, or the coasting drag of 8 if the finger is up by then.
        driveSpeed = 2f;
        carBody.AddForce(new UnityEngine.Vector2(-18000, 3000));
        frontWheel.angularDrag = 10;
        backWheel.angularDrag = 10;
        yield return new WaitForSeconds(0.3f);
        driveSpeed = 4f;
        frontWheel.angularDrag = 7;
        backWheel.angularDrag = 7;
        yield return new WaitForSeconds(0.3f);
        driveSpeed = 6f;
        frontWheel.angularDrag = 4;
        backWheel.angularDrag = 4;
        yield return new WaitForSeconds(0.4f);
        driveSpeed = 8f;
        frontWheel.angularDrag = _DriveState == DriveState.Inertia ? 8 : 0;
        backWheel.angularDrag = _DriveState == DriveState.Inertia ? 8 : 0;
    }

    /// <summary>
    /// Invoked by name from the DriveState routines after a delay; the next state change can cancel
    /// it.
    /// </summary>
    void EngineAudioHighPlay()
    {
        App.MgrAudio.Play("player_car_engine_high_speed", true);
        App.MgrAudio.Stop("player_car_engine_idle");
    }

    void EngineAudioLowPlay()
    {
        App.MgrAudio.Play("player_car_engine_idle", true);
        App.MgrAudio.Stop("player_car_engine_high_speed");
    }
}
