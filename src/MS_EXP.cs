/*
 * Two seconds after LockEvent, checks the scene's unlock state. If that check fails, it takes
 * control away from the player and brakes the scene's vehicle.
 */
using UnityEngine;

public class MS_EXP : MgrScene {

	public SceneNumber sceneNumber;
	public GameObject m_Car;
	public bool isFree;

	public void LockEvent(){

		App.MgrTool.YieldMethod (2f, () => {
			// Free scenes and scenes One and Five are never checked.
			if(isFree){
				return;
			}
			if(sceneNumber==SceneNumber.One || sceneNumber == SceneNumber.Five){
				return;
			}

			// The lambda handed to CheckUnlock gives control back to the player. m_Car must carry
			// the vehicle component that matches sceneNumber, or GetComponent finds nothing.
			if(!App.MgrUnlock.CheckUnlock (()=>{

				switch (sceneNumber) {
				case SceneNumber.Two:
					PoliceCar polic = m_Car.GetComponent<PoliceCar> ();
					polic._ControlState = PoliceCar.ControlState.PlayerControl;
					break;
				case SceneNumber.Three:
					PoliceSkiCar booth = m_Car.GetComponent<PoliceSkiCar> ();
					booth._ControlState = PoliceSkiCar.ControlState.PlayerControl;
					break;
				case SceneNumber.Four:
					PoliceBoat boat = m_Car.GetComponent<PoliceBoat> ();
					boat._ControlState = PoliceBoat.ControlState.PlayerControl;
					break;
				}
			})) {


				// A scene value outside Two to Four matches no case, so nothing changes.
				switch (sceneNumber) {
				case SceneNumber.Two:
					PoliceCar polic = m_Car.GetComponent<PoliceCar> ();
					polic._ControlState = PoliceCar.ControlState.LoseControl;
					polic._DriveState = PoliceCar.DriveState.Brake;
					break;
				case SceneNumber.Three:
					PoliceSkiCar booth = m_Car.GetComponent<PoliceSkiCar> ();
					booth._ControlState = PoliceSkiCar.ControlState.LoseControl;
					booth._DriveState = PoliceSkiCar.DriveState.Brake;
					break;
				case SceneNumber.Four:
					PoliceBoat boat = m_Car.GetComponent<PoliceBoat> ();
					boat._ControlState = PoliceBoat.ControlState.LoseControl;
					boat._DriveState = PoliceBoat.DriveState.Brake;
					break;
				}

			}

		});
	}

}
