/*
 * A main menu button, identified by its text's GameObject: Play shows the loading screen and loads
 * scene 1, Gyroscope toggles the saved control mode, and Quit exits. Presses are ignored while a
 * Consent object exists; releases are also ignored while loading or while a StartMenu dialog is
 * shown.
 */
using UnityEngine;

public class MenuButton : MonoBehaviour{

	public TextMesh text;
	private bool loading;
	private GameObject parent;

	void Start() {
		parent = text.gameObject;
		// Gyroscope mode is the default; Sens is then placed at the same gyroscope position the
		// toggle below uses.
		if(!PlayerPrefs.HasKey("gyroscopeOn")) {
			PlayerPrefs.SetInt("gyroscopeOn",1);
		}
		
		if(PlayerPrefs.GetInt("gyroscopeOn") == 1) {
			GameObject.Find ("Sens").transform.position = new Vector3(42.5f,GameObject.Find ("Sens").transform.position.y,46.5f);
		}		
	}

	void OnMouseDown() {
		if(GameObject.Find("Consent")) {
			return;
		}
		text.color = Color.yellow;
	}
	
	void OnMouseUp() {
		if(GameObject.Find("Consent")) {
			return;
		}
		if(loading || GameObject.Find("Terrain").GetComponent<StartMenu>().dialogShown)
			return;
		if(parent == GameObject.Find ("Play")) {
			// loading blocks a second Play press during the scene load.
			loading = true;
			GameObject.Find("Terrain").GetComponent<StartMenu>().showLoadingScreen();	
			Application.LoadLevel(1);
			GameObject.Find("Camera").GetComponent<GoogleMobileAdsDemoScript>().ShowInterstitial ();
		} else if(parent == GameObject.Find ("Gyroscope")) {
			// The label then names the new mode, and Sens slides over a quarter second to that
			// mode's position.
			if(PlayerPrefs.GetInt("gyroscopeOn") == 1) {
				GameObject.Find ("Gyroscope").GetComponent<TextMesh>().text = GameObject.Find("Terrain").GetComponent<StartMenu>().getText("Joystick");
				PlayerPrefs.SetInt ("gyroscopeOn",0);
				iTween.MoveTo(GameObject.Find ("Sens"),iTween.Hash("x",53.60563f,"z",42.91893f,"time",0.25f,"easetype",iTween.EaseType.linear));
			}
			else {
				GameObject.Find ("Gyroscope").GetComponent<TextMesh>().text = GameObject.Find("Terrain").GetComponent<StartMenu>().getText("Gyroscope");
				PlayerPrefs.SetInt ("gyroscopeOn",1);
				iTween.MoveTo(GameObject.Find ("Sens"),iTween.Hash("x",42.5f,"z",46.5f,"time",0.25f,"easetype",iTween.EaseType.linear));
			}
			// For the ar or fa language, the localized label is passed through the fixer before it
			// is shown.
			if(PlayerPrefs.GetString("language").Equals("ar") || PlayerPrefs.GetString("language").Equals("fa"))
				GameObject.Find ("Gyroscope").GetComponent<TextMesh>().text = ArabicSupport.ArabicFixer.Fix(GameObject.Find ("Gyroscope").GetComponent<TextMesh>().text);
		} else if(parent == GameObject.Find ("Quit")) {
			Application.Quit();
		}

		text.color = Color.white;
	}	


	void Update () {
	
	}
	
}
