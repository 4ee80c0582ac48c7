/*
 * Handles a text button on the in-game menus. It turns yellow when pressed; on release it checks
 * which named object it is and calls StartGame on Terrain or loads a scene. Quit loads scene 0 and
 * tryagain loads scene 1; both request the camera's interstitial and unpause audio.
 */
using UnityEngine;

public class GameButton : MonoBehaviour {

	private StartGame script;

	// Use this for initialization
	void Start () {
		script = GameObject.Find("Terrain").GetComponent<StartGame>();
	}
	
	void OnMouseDown() {
		gameObject.GetComponent<TextMesh>().color = Color.yellow;
	}

	void OnMouseUp() { 
		if(gameObject == GameObject.Find("resume")) {
			script.resumePressed();
		} else if(gameObject == GameObject.Find ("audioon")) {
			script.audioPressed();
		} else if(gameObject == GameObject.Find ("controls")) {
			script.controlsPressed();
		} else if(gameObject == GameObject.Find("quit") || gameObject == GameObject.Find("quit2")) {
			Application.LoadLevel(0);
			GameObject.Find("Main Camera").GetComponent<GoogleMobileAdsDemoScript>().ShowInterstitial ();
			AudioListener.pause = false;
		} else if(gameObject == GameObject.Find ("tryagain")) {
			Application.LoadLevel(1);
			GameObject.Find("Main Camera").GetComponent<GoogleMobileAdsDemoScript>().ShowInterstitial ();
			AudioListener.pause = false;
		}

		gameObject.GetComponent<TextMesh>().color = Color.white;
	}

	// Update is called once per frame
	void Update () {
	
	}

	
}
