/*
 * Flies a free butterfly forward at forwardSpeed while it bobs between its start height and 4
 * units below. It picks a new random heading every 5 s, or whenever it enters the square where x
 * and z are both between 41.5 and 55.5. If x or z leaves -10..110, it is moved 30 units behind the
 * camera at a height of 7 to 17.
 */
using UnityEngine;

public class Butterfly2 : MonoBehaviour {

	private float topPos, bottomPos;
	private bool up;
	
	private float speed = 0.5f;
	private float forwardSpeed = 3.5f;

	private float rotateTime = 4.5f;
	private int angle;
	private bool rotate;
	
	void Start() {

		topPos = transform.position.y;
		bottomPos = topPos - 4f;

	}
	
	void Update () {

		transform.position += transform.forward*forwardSpeed*Time.deltaTime;

		if(!rotate) {
			// rotateTime starts at 4.5, so the first turn comes after half a second.
			if((rotateTime += Time.deltaTime) > 5) {
				angle = Random.Range (5,350);
				rotate = true;
			} else {
				if(transform.position.z < -10 || transform.position.x < -10
				   || transform.position.z > 110 || transform.position.x > 110) {
					gameObject.transform.position = Camera.main.transform.position+ (Camera.main.transform.forward * -30);
					gameObject.transform.position = new Vector3(gameObject.transform.position.x,Random.Range (7f,17f),gameObject.transform.position.z);
				} else if(transform.position.z > 41.5f) {
					if(transform.position.z < 55.5f) {
						if(transform.position.x > 41.5f) {
							if(transform.position.x < 55.5f) {
								angle = Random.Range(5,350);
								rotate = true;
							}
						}
					}
				}
			}
		} else {
			// Lerp by deltaTime slows near the target, so the turn counts as done within 2 degrees
			// instead of exactly.
			if(!((int) transform.eulerAngles.y > angle-2 && (int) transform.eulerAngles.y < angle+2)) {
				transform.eulerAngles = new Vector3 (0,Mathf.Lerp (transform.eulerAngles.y, angle, Time.deltaTime),0);
			} else {
				rotate = false;
				rotateTime = 0;
			}
		}

		if(up) {
			if(transform.position.y < topPos)
				transform.position += new Vector3(0,Time.deltaTime*speed,0);
			else
				up = false;
		} else {
			if(transform.position.y > bottomPos)
				transform.position -= new Vector3(0,Time.deltaTime*speed,0);
			else
				up = true;
		}

	}

}
