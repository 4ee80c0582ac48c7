// Plain stand-in for CN Controls' on-screen joystick (no registry serves it): the host raises its
// two events for the player's finger.
using System;
using UnityEngine;

public class CNJoystick : MonoBehaviour {
	public event Action<Vector3> JoystickMovedEvent;
	public event Action FingerLiftedEvent;

	/// <summary>
	/// The finger held at this deflection, each axis -1..1; zero lifts it.
	/// </summary>
	public void Hold(Vector3 deflection) {
		if(deflection.magnitude == 0) {
			FingerLiftedEvent?.Invoke();
		} else {
			JoystickMovedEvent?.Invoke(deflection);
		}
	}
}
