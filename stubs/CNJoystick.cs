// Plain stand-in for CN Controls' on-screen joystick (no registry serves it): the host puts the
// player's finger on it, and it reports the finger as the control does.
using System;
using UnityEngine;

public class CNJoystick : MonoBehaviour {
	public event Action<Vector3> JoystickMovedEvent;
	public event Action FingerLiftedEvent;

	private Vector3 held;

	/// <summary>
	/// The finger held at this deflection, each axis -1..1; zero lifts it.
	/// </summary>
	public void Hold(Vector3 deflection) {
		held = deflection;
		if(held.magnitude == 0) {
			FingerLiftedEvent?.Invoke();
		} else {
			JoystickMovedEvent?.Invoke(held);
		}
	}

	// While the finger is down, it is reported each frame.
	void Update() {
		if(held.magnitude > 0) {
			JoystickMovedEvent?.Invoke(held);
		}
	}
}
