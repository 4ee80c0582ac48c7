using UnityEngine;

/// <summary>
/// Turns the camera as the phone turns.
/// </summary>
public class Gyro : MonoBehaviour {

	void Start() {
		Input.gyro.enabled = true;
	}

	void Update() {
		// The phone's attitude is right-handed; flipping z and w makes it Unity's left-handed, and
		// the 90 degree turn about x makes a phone held upright look level ahead.
		Quaternion attitude = Input.gyro.attitude;
		transform.rotation = Quaternion.Euler(90, 0, 0) * new Quaternion(attitude.x, attitude.y, -attitude.z, -attitude.w);
	}
}
