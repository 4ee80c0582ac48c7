using UnityEngine;

public class CameraCollider : MonoBehaviour {

	private StartGame game;

	// Use this for initialization
	void Start () {
		game = GameObject.Find("Terrain").GetComponent<StartGame>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Any collision with the camera counts as a player hit and destroys the object that struck it.
	/// </summary>
	void OnCollisionEnter(Collision collision) {
		Destroy(collision.gameObject);
		game.playerHit();
	}

}
