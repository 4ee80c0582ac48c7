/*
 * On release, opens the language list unless a Consent object exists.
 */
using UnityEngine;

public class LanguageB : MonoBehaviour {

	void OnMouseUp() {
		if(GameObject.Find("Consent")) {
			return;
		}
		GameObject.Find("Terrain").GetComponent<StartMenu>().showLanguages(true);

	}

}
