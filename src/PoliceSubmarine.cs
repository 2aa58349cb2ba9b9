using UnityEngine;

/// <summary>
/// Touch-driven police submarine. Player taps set DriveState, FixedUpdate turns that into a push
/// toward the finger (or, under system control, toward systemTarget).
/// </summary>
public class PoliceSubmarine : MonoBehaviour
{
    public enum ControlState
    {
        PlayerControl,
        SystemControl,
        LoseControl
    }

    public enum DriveState
    {
        Move,
        Brake
    }

    ControlState m_ControlState = ControlState.LoseControl;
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

    DriveState m_DriveState = DriveState.Brake;
    public DriveState _DriveState
    {
        get
        {
            return this.m_DriveState;
        }

        set
        {
            // Repeated taps return here, so the driver animation is not restarted every press.
            if (value == this.m_DriveState)
                return;
            switch (value)
            {
                case DriveState.Move:
                    CarStateMove();
                    break;
                case DriveState.Brake:
                    CarStateBrake();
                    break;
            }

            this.m_DriveState = value;
        }
    }

    private void CarStateMove()
    {
        DinosaurPolice._instance.DinosaurDrive();

        submarineBody.drag = 0;
    }

    private void CarStateBrake()
    {
        DinosaurPolice._instance.DinosaurWait();

        // Braking pushes nothing; drag 3 lets the submarine glide to a stop.
        submarineBody.drag = 3;
    }

    Rigidbody2D submarineBody;
    public float driveSpeed = 8f;
    //System控制时的目标
    public Transform systemTarget;

    void Start()
    {
        submarineBody = gameObject.GetComponent<Rigidbody2D>();
    }

    void FixedUpdate()
    {
        CarControlState();
    }

    #region 基于真实物理引擎车辆模拟值碰撞
    bool onPressDown;
    Vector2 onPressPosition;

    private void CarControlState()
    {
        if (_DriveState != DriveState.Move)
            return;

        switch (_ControlState)
        {
            case ControlState.PlayerControl:
                if (onPressDown)
                {
                    // The finger's screen point is turned into the world point under it every
                    // step, so the target follows the camera as it follows the submarine.
                    Vector3 fingerPoint = UnityEngine.Camera.main.ScreenToWorldPoint(new Vector3(onPressPosition.x, onPressPosition.y, -UnityEngine.Camera.main.transform.position.z));
                    CarDynamic(DirectionTo(fingerPoint), 1000f);
                }
                break;
            case ControlState.SystemControl:
                // Without a target the system drives straight right.
                if (systemTarget)
                    CarSystemDynamic(DirectionTo(systemTarget.position), 1000f);
                else
                    CarSystemDynamic(Vector2.right, 1000f);
                break;
            case ControlState.LoseControl: break;
        }
    }

    Vector2 DirectionTo(Vector3 point)
    {
        // A point on the submarine itself gives a zero direction, so it is not pushed.
        Vector2 offset = (Vector2)point - (Vector2)transform.position;
        return offset.normalized;
    }

    void CarDynamic(Vector2 direction, float power)
    {
        // Force is only added while the speed is at or below driveSpeed, which caps speed; it can
        // still be exceeded by a push from outside.
        if (submarineBody.velocity.magnitude <= driveSpeed)
            submarineBody.AddForce(direction * power);
    }

    void CarSystemDynamic(Vector2 direction, float power)
    {
        // The system-driven cap is fixed at 12 and ignores driveSpeed.
        if (submarineBody.velocity.magnitude <= 12)
            submarineBody.AddForce(direction * power);
    }
    #endregion

    #region EasyTouch.cs
    void OnFingerDown(FingerEvent fingerEvent)
    {
        onPressDown = true;

        // Taps on NGUI UI or clickable objects, or taps while the player has no control, record
        // the press but do not steer.
        if (UICamera.currentObject.CompareTag("UI") || UICamera.currentObject.CompareTag("ClickObject") || _ControlState != ControlState.PlayerControl)
            return;

        onPressPosition = fingerEvent.Position;

        _DriveState = DriveState.Move;
    }

    void OnFingerUp(FingerEvent fingerEvent)
    {
        onPressDown = false;

        if (_ControlState != ControlState.PlayerControl)
            return;

        _DriveState = DriveState.Brake;
    }
    #endregion

    //强行车头朝上
    public void TweenRotationCorrect()
    {
        submarineBody.freezeRotation = true;
        float nowAngleZ = transform.eulerAngles.z;
        // Angles within 0.1 degrees of upright are not tweened; the delayed assignment below still
        // snaps them to 0.1.
        if (nowAngleZ > 0.1 && nowAngleZ <= 180)
            MyTween.RotationPlay(gameObject, 0.55f, Quaternion.Euler(0, 0, 0.1f), UITweener.Method.EaseInOut, UITweener.Style.Once, 0);
        else if (nowAngleZ > 180 && nowAngleZ < 359.9f)
            MyTween.RotationPlay(gameObject, 0.55f, Quaternion.Euler(0, 0, -0.1f), UITweener.Method.EaseInOut, UITweener.Style.Once, 0);

        // The rotation stays frozen afterwards, so the submarine stays upright.
        App.MgrTool.YieldMethod(0.6f, () => {
            transform.localRotation = Quaternion.Euler(0, 0, 0.1f);
        });
    }
}
