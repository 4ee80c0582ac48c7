/*
 * Flaps a hittable butterfly. Update swings the wings and flips up at angle limits, easing the
 * body toward bottomPos while up and toward topPos (1 unit higher) otherwise. A collider named
 * with the Rock prefix triggers hitButterfly once. It shows and awards 50 points through StartGame
 * on Terrain, turns on gravity, asks StartGame for a replacement, and destroys this object after 2
 * s.
 */
using UnityEngine;

public class Butterfly : MonoBehaviour {

	public GameObject prefabScore;
	
	private float topPos, bottomPos;
	private Transform rightWing, leftWing;
	private bool up, hit;

	private float wingSpeed = 400f;
	private float bodySpeed = 0.1f;

	void Start() {
		rightWing = transform.FindChild("rightWing");
		leftWing = transform.FindChild("leftWing");
		bottomPos = transform.localPosition.y;
		topPos = bottomPos + 1f;
	}
	
	void Update () {
		// ANIMATION FOR WINGS
		if(up) {
			// After a hit, up is never cleared, so the wings stop at the limit and the body only
			// sinks toward bottomPos.
			if(rightWing.eulerAngles.z > 0 && rightWing.eulerAngles.z <= 300) {
				leftWing.eulerAngles += new Vector3(0,0,Time.deltaTime * wingSpeed);
				rightWing.eulerAngles -= new Vector3(0,0,Time.deltaTime * wingSpeed);
			} else if(!hit)
				up = false;
			
			transform.localPosition = new Vector3(transform.localPosition.x,Mathf.Lerp(transform.localPosition.y,bottomPos,Time.deltaTime), transform.localPosition.z);

		} else {
			if(!(rightWing.eulerAngles.z >= 140 && rightWing.eulerAngles.z <=300)) {
				leftWing.eulerAngles -= new Vector3(0,0,Time.deltaTime * wingSpeed);
				rightWing.eulerAngles += new Vector3(0,0,Time.deltaTime * wingSpeed);
			} else
				up = true;

			transform.localPosition = new Vector3(transform.localPosition.x,Mathf.Lerp(transform.localPosition.y,topPos,Time.deltaTime), transform.localPosition.z);
		}

	}

	public void hitButterfly(GameObject rock) {
		if(!hit) {
			
			GameObject score = Instantiate(prefabScore,new Vector3(transform.position.x,transform.position.y+4,transform.position.z),transform.rotation);
			score.transform.LookAt(Camera.main.transform);
			score.transform.localScale = new Vector3(-0.5f,0.5f,0.5f);
			score.GetComponent<TextMesh>().text = "" + 50;
			
			GameObject.Find("Terrain").GetComponent<StartGame>().addPoints(50);
			up = true;
			Destroy(rock);
			hit = true;
			
			this.GetComponent<Rigidbody>().useGravity = true;
			// The replacement goes 30 units behind the camera, at a random height between 7 and
			// 17.
			Vector3 vec = Camera.main.transform.position + (Camera.main.transform.forward * -30);
			vec = new Vector3(vec.x,Random.Range(7f,17f),vec.z);
			GameObject.Find("Terrain").GetComponent<StartGame>().createNewButterfly(vec,transform.parent.gameObject.name);
			
			Destroy(this.gameObject,2);
			
		}
	}
	
	void OnCollisionEnter(Collision col) {
		if(col.collider.name.StartsWith("Rock")) {
			hitButterfly (col.collider.gameObject);
		}
	}
}
