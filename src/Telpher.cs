/*
 * Runs a cable car ride in both directions using four triggers. Entering left arms front, and
 * entering right arms back. Front or back then starts a ride that takes control from the
 * PoliceSkiCar and parents it to the box. The box rotates over 2 seconds while the camera pans to
 * cameraPoint, then the car is unparented and given back to the player. Each trigger disables
 * itself and enables the next, so left then front, or right then back, must be crossed in order.
 */
using UnityEngine;  
using System.Collections;  

public class Telpher : MonoBehaviour 
{
	public GameObject telpherBox;
	public GameObject leftTrigger;
	public GameObject rightTrigger;

	public GameObject backTriger;
	public GameObject frontTrigger;

	public GameObject backObstacle;
	public GameObject frontObstacle;

	private PoliceSkiCar _policeSkiCar;
	public Transform cameraPoint;
	private Camera2DFollow _camera2DFollow;

	private void Start() 
	{
		_camera2DFollow = Camera.main.GetComponent<Camera2DFollow>();

		Collider2DEvent.Get (leftTrigger).Event_TriggerEnter2D += (go, other) => 
		{
			if(other.tag == "Police")
			{
				// The car reference is cached on the first left-trigger entry. The front and back
				// handlers both use it, so the left trigger must be hit before any ride.
				if(_policeSkiCar == null)
				{
					_policeSkiCar = other.GetComponent<PoliceSkiCar>();
				}

				leftTrigger.SetActive(false);
				frontTrigger.SetActive(true);
			}
		};

		Collider2DEvent.Get (rightTrigger).Event_TriggerEnter2D += (go, other) => 
		{
			if(other.tag == "Police")
			{
				rightTrigger.SetActive(false);
				backTriger.SetActive(true);
			}
		};

		Collider2DEvent.Get (backTriger).Event_TriggerEnter2D += (go, other) => 
		{
			if(other.tag == "Police")
			{
				backTriger.SetActive(false);
				leftTrigger.SetActive(true);

				_policeSkiCar._ControlState = PoliceSkiCar.ControlState.LoseControl;
				_policeSkiCar._DriveState = PoliceSkiCar.DriveState.Inertia;
				StartCoroutine(MoveToLeft());

				DinosaurPolice._instance.DinosaurHappy();
			}
		};

		Collider2DEvent.Get (frontTrigger).Event_TriggerEnter2D += (go, other) => 
		{
			if(other.tag == "Police")
			{
				frontTrigger.SetActive(false);
				rightTrigger.SetActive(true);

				_policeSkiCar._ControlState = PoliceSkiCar.ControlState.LoseControl;
				_policeSkiCar._DriveState = PoliceSkiCar.DriveState.Inertia;
				StartCoroutine(MoveToRight());

				DinosaurPolice._instance.DinosaurHappy();
			}
		};
	}

 	private IEnumerator MoveToRight()
	{
		// Parenting carries the car with the box during the rotation. The back obstacle is raised
		// first, and the front one is dropped only after arrival.
		_policeSkiCar.transform.SetParent(telpherBox.transform);
		StartCoroutine(CameraMove());
		backObstacle.SetActive(true);

		MyTween.RotationPlay (telpherBox, 2, Quaternion.Euler(0, 0, 55.5f), UITweener.Method.EaseInOut, UITweener.Style.Once, 0);
		App.MgrAudio.Play("cable_car", false, 1, 1);

		yield return new WaitForSeconds(2);

		frontObstacle.SetActive(false);
		_policeSkiCar.transform.SetParent(null);
		_policeSkiCar._ControlState = PoliceSkiCar.ControlState.PlayerControl;
		_policeSkiCar._DriveState = PoliceSkiCar.DriveState.Inertia;
	}

	private IEnumerator MoveToLeft()
	{
		_policeSkiCar.transform.SetParent(telpherBox.transform);
		StartCoroutine(CameraMove());
		frontObstacle.SetActive(true);

		// Targets 0.5 degrees, where MoveToRight targets 55.5.
		MyTween.RotationPlay (telpherBox, 2, Quaternion.Euler(0, 0, 0.5f), UITweener.Method.EaseInOut, UITweener.Style.Once, 0);
		App.MgrAudio.Play("cable_car", false, 1, 1);

		yield return new WaitForSeconds(2);

		backObstacle.SetActive(false);
		_policeSkiCar.transform.SetParent(null);
		_policeSkiCar._ControlState = PoliceSkiCar.ControlState.PlayerControl;
		_policeSkiCar._DriveState = PoliceSkiCar.DriveState.Inertia;
	}

	private IEnumerator CameraMove()
	{
		_camera2DFollow.isFollow = false;

		MyTween.PositionPlay (_camera2DFollow.gameObject, 1.3f, 
			new Vector3(cameraPoint.position.x, cameraPoint.position.y, -18), UITweener.Method.EaseIn, UITweener.Style.Once, 0);

		// Following resumes after 1.1 seconds, before the 1.3 second pan has finished.
		yield return new WaitForSeconds(1.1f);

		_camera2DFollow.isFollow = true;
	}
}
