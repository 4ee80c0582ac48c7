/*
 * A language entry whose name child turns cyan while pressed; on release it closes the list and
 * passes this object's name to changeLanguage.
 */
using UnityEngine;

public class LanguageButton : MonoBehaviour {

	void Update () {
	
	}

	void OnMouseDown() {
		transform.FindChild ("name").GetComponent<TextMesh>().color = Color.cyan;
	}

	void OnMouseUp() {
		transform.FindChild ("name").GetComponent<TextMesh>().color = Color.white;
		GameObject.Find("Terrain").GetComponent<StartMenu>().showLanguages(false);
		GameObject.Find("Terrain").GetComponent<StartMenu>().changeLanguage(gameObject.name);

	}

}
