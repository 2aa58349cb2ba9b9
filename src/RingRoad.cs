/*
 * Runs a police ski car around a loop with four trigger zones. Entering the start zone hands the
 * car to system control moving right. The first middle zone makes the back terrain solid and calls
 * CarLostWeight, and the second makes the front terrain pass-through and redraws it at sorting
 * order 200. The end zone returns control to the player and calls CarHaveWeight, using the
 * PoliceSkiCar that the start handler stored.
 */
using UnityEngine;

/// <summary>
/// 环形路.
/// </summary>
public class RingRoad : MonoBehaviour
{
    public GameObject startTrigger;
    public GameObject trigger_1;
    public GameObject trigger_2;
    public GameObject endTrigger;
    public GameObject frontTerrain;
    public GameObject backTerrain;

    PoliceSkiCar _policeSkiCar;

    // Use this for initialization
    void Start()
    {
        Collider2DEvent.Get(startTrigger).Event_TriggerEnter2D += (GameObject go, Collider2D other) =>
        {
            if (other.tag == "Police")
            {
                DinosaurPolice._instance.DinosaurHappy();

                startTrigger.SetActive(false);
                _policeSkiCar = other.GetComponent<PoliceSkiCar>();
                _policeSkiCar._ControlState = PoliceSkiCar.ControlState.SystemControl;//系统控制
                _policeSkiCar._DriveState = PoliceSkiCar.DriveState.RightMove;//系统状态
                App.MgrAudio.Play("montagne_russe", false, 1f, 1f);
            }
        };

        Collider2DEvent.Get(trigger_1).Event_TriggerEnter2D += (GameObject go, Collider2D other) =>
        {
            if (other.tag == "Police")
            {
                trigger_1.SetActive(false);
                // trigger_2 is armed only here, so it cannot fire before trigger_1.
                trigger_2.SetActive(true);

                backTerrain.GetComponent<Collider2D>().isTrigger = false;

                _policeSkiCar.CarLostWeight();
            }
        };

        Collider2DEvent.Get(trigger_2).Event_TriggerEnter2D += (GameObject go, Collider2D other) =>
        {
            if (other.tag == "Police")
            {
                trigger_2.SetActive(false);
                frontTerrain.GetComponent<Collider2D>().isTrigger = true;
                // Sorting order 200 draws the front terrain over lower-ordered sprites while the
                // car passes through it.
                frontTerrain.GetComponent<Renderer>().sortingOrder = 200;
            }
        };

        Collider2DEvent.Get(endTrigger).Event_TriggerEnter2D += (GameObject go, Collider2D other) =>
        {
            if (other.tag == "Police")
            {
                // No handler in this class re-enables the start zone, trigger_1 or the end zone,
                // so each of them fires once.
                endTrigger.SetActive(false);

                _policeSkiCar._ControlState = PoliceSkiCar.ControlState.PlayerControl;
                _policeSkiCar._DriveState = PoliceSkiCar.DriveState.Inertia;

                _policeSkiCar.CarHaveWeight();
            }
        };
    }

}
