/*
 * Menu butterfly that spins about y at rot degrees per second. It bobs at 0.5 units per second
 * between its start height and 4 units below, reversing at each bound.
 */
using UnityEngine;

public class MenuButterfly : MonoBehaviour {

	
	private float topPos, bottomPos;
	private bool up;
	
	private float speed = 0.5f;
	public float rot;
	
	void Start() {

		topPos = transform.position.y;
		bottomPos = topPos - 4f;

	}
	
	void Update () {

		transform.eulerAngles += new Vector3(0,Time.deltaTime * rot,0);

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
