/*
 * Turns the camera from joystick input. CNJoystick events store the latest offset and clear it
 * when the finger lifts, and Update adds that offset every frame as yaw and inverted pitch.
 */
using UnityEngine;

public class JoystickCamera : MonoBehaviour {
	
	
	private CNJoystick joystick;
	private float joystickX, joystickY;
	
	private float sensitivityX = 5;
	private float sensitivityY = 5;
	
	public float maxY = 60; 
	public float maxX = 60;
	
	void Start(){
		// The saved integer is divided by ten, so a stored 50 turns 5 degrees per unit of offset
		// per frame.
		float sensitivity = PlayerPrefs.GetInt ("Sensitivity")*0.1f;
		sensitivityX = sensitivity;
		sensitivityY = sensitivity;
		joystick = GameObject.Find("JoystickControl").GetComponent<CNJoystick>();
		joystick.JoystickMovedEvent += AnimateMovement;
		joystick.FingerLiftedEvent += StoppedMoving;
	}
	
	void Update() {
		float turnY = joystickX * sensitivityX;
		float turnX = joystickY * sensitivityY*-1;		
		transform.eulerAngles += new Vector3(turnX, turnY, 0);
	}
	
	void AnimateMovement(Vector3 relativeMovement){
		joystickX = relativeMovement.x;
		joystickY = relativeMovement.y;
	}
	
	void StoppedMoving(){
		joystickX = 0;
		joystickY = 0;
	}
	
}
