/*
 * Drives a police boat through a rainbow section with trigger zones. The start zone hands the boat
 * to system control and sends two trail-drawing lead points along iTween paths. Two middle zones
 * switch which terrain collider is solid or pass-through. The end zone re-arms the zones, restores
 * the terrain and gives control back to the player in timed stages, while a separate recover zone
 * clears the trails and returns the lead points to their local origin. The start handler caches
 * the PoliceBoat that the end handler and PoliceControlChange use, so the start zone must be
 * entered first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 彩虹路.
/// </summary>
public class RainbowRoad : MonoBehaviour
{
    public GameObject leadPoint_1;
    public GameObject leadPoint_2;
    public ParticleSystem starPS_1;
    public ParticleSystem starPS_2;
    /// <summary>
    /// Cached in Start; their time is switched between 0, which leaves no visible trail, and 600,
    /// which keeps the drawn rainbow on screen for the whole ride.
    /// </summary>
    TrailRenderer trailRenderer_1;
    TrailRenderer trailRenderer_2;
    public Transform[] paths_1;
    public Transform[] paths_2;

    public GameObject rainbowRecoverTrigger;
    public GameObject startTrigger;
    public GameObject trigger_1;
    public GameObject trigger_2;
    public GameObject endTrigger;

    public GameObject frontTerrain;
    public GameObject backTerrain;

    PoliceBoat _policeBoat;

    // Use this for initialization
    void Start()
    {
        trailRenderer_1 = leadPoint_1.GetComponent<TrailRenderer>();
        trailRenderer_2 = leadPoint_2.GetComponent<TrailRenderer>();

        leadPoint_1.GetComponent<Renderer>().sortingOrder = 71;
        leadPoint_2.GetComponent<Renderer>().sortingOrder = 71;

        // Resets for the next pass and does nothing if lead point 1 already sits at its local
        // origin. Otherwise it restores sorting order 71, which trigger_2 changed, and zeroes the
        // trail time before moving both points back, so no streak is drawn along the jump.
        Collider2DEvent.Get(rainbowRecoverTrigger).Event_TriggerEnter2D += (GameObject go, Collider2D other) =>
        {
            if (other.tag == "Police")
            {
                if (leadPoint_1.transform.localPosition == Vector3.zero)
                {
                    return;
                }

                leadPoint_1.GetComponent<Renderer>().sortingOrder = 71;
                leadPoint_2.GetComponent<Renderer>().sortingOrder = 71;

                trailRenderer_1.time = 0;
                trailRenderer_2.time = 0;

                leadPoint_1.transform.localPosition = Vector3.zero;
                leadPoint_2.transform.localPosition = Vector3.zero;
            }
        };

        ChangeEvent();
    }

    void ChangeEvent()
    {
        Collider2DEvent.Get(startTrigger).Event_TriggerEnter2D += (GameObject go, Collider2D other) =>
        {
            if (other.tag == "Police")
            {
                App.MgrAudio.MultPlay("rainbow", 1f, 1f);

                startTrigger.SetActive(false);
                endTrigger.SetActive(true);

                // Looked up once from the first Police collider and reused on later passes and in
                // the end handler.
                if (_policeBoat == null)
                {
                    _policeBoat = other.GetComponent<PoliceBoat>();
                }

                _policeBoat._ControlState = PoliceBoat.ControlState.SystemControl;
                _policeBoat._DriveMode = PoliceBoat.DriveMode.OnRainbow;
                _policeBoat._DriveState = PoliceBoat.DriveState.RightMove;

                DinosaurPolice._instance.DinosaurHappy();

                // A long trail lifetime keeps the path traced by the lead points visible; the
                // recover zone sets it back to 0.
                trailRenderer_1.time = 600;
                trailRenderer_2.time = 600;

                iTween.MoveTo(leadPoint_1, iTween.Hash("path", paths_1, "speed", 25, "loopType", "once", "easeType", iTween.EaseType.linear));
                starPS_1.Play();
                // Stars play only for the first 1.5 s of lead point 1's travel.
                App.MgrTool.YieldMethod(1.5f, () =>
                {
                    starPS_1.Stop();
                });
            }
        };

        Collider2DEvent.Get(trigger_1).Event_TriggerEnter2D += (GameObject go, Collider2D other) =>
        {
            if (other.tag == "Police")
            {
                trigger_1.SetActive(false);

                // The back terrain becomes solid so the boat can ride on it; the end zone turns it
                // back into a trigger.
                backTerrain.GetComponent<Collider2D>().isTrigger = false;
            }
        };

        Collider2DEvent.Get(trigger_2).Event_TriggerEnter2D += (GameObject go, Collider2D other) =>
        {
            if (other.tag == "Police")
            {
                trigger_2.SetActive(false);
                // The front terrain becomes pass-through, and lead point 1 is raised from sorting
                // order 71 to 169 so its trail draws in front. Lead point 2 then follows paths_2
                // at speed 32.
                frontTerrain.GetComponent<Collider2D>().isTrigger = true;

                leadPoint_1.GetComponent<Renderer>().sortingOrder = 169;

                iTween.MoveTo(leadPoint_2, iTween.Hash("path", paths_2, "speed", 32, "loopType", "once", "easeType", iTween.EaseType.linear));
                starPS_2.Play();
                App.MgrTool.YieldMethod(1.2f, () =>
                {
                    starPS_2.Stop();
                });
            }
        };

        Collider2DEvent.Get(endTrigger).Event_TriggerEnter2D += (GameObject go, Collider2D other) =>
        {
            if (other.tag == "Police")
            {
                // Swaps the start and end zones back and re-enables both middle zones, so the
                // rainbow can be taken again.
                endTrigger.SetActive(false);
                startTrigger.SetActive(true);

                trigger_1.SetActive(true);
                trigger_2.SetActive(true);

                frontTerrain.GetComponent<Collider2D>().isTrigger = false;
                backTerrain.GetComponent<Collider2D>().isTrigger = true;

                _policeBoat._ControlState = PoliceBoat.ControlState.LoseControl;
                _policeBoat._DriveMode = PoliceBoat.DriveMode.OnCloud;//系统状态

                // The boat stays uncontrolled in cloud mode while this coroutine runs.
                StartCoroutine(PoliceControlChange());
            }
        };
    }

    /// <summary>
    /// Hands control back in stages: 0.5 s after the end zone the boat's rotation is corrected, and
    /// 0.7 s later (1.2 s in total) the player regains control in water mode with Inertia.
    /// </summary>
    IEnumerator PoliceControlChange()
    {
        yield return new WaitForSeconds(0.5f);
        _policeBoat.TweenRotationCorrect(true);

        yield return new WaitForSeconds(0.7f);
        _policeBoat._ControlState = PoliceBoat.ControlState.PlayerControl;
        _policeBoat._DriveMode = PoliceBoat.DriveMode.OnWater;//系统状态
        _policeBoat._DriveState = PoliceBoat.DriveState.Inertia;
    }

    /// <summary>
    /// Editor preview of both lead point paths, drawn in red.
    /// </summary>
    void OnDrawGizmos()
    {
        iTween.DrawPath(paths_1, Color.red);
        iTween.DrawPath(paths_2, Color.red);
    }
}
