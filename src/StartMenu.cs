using UnityEngine;
using SmartLocalization;
using ArabicSupport;

/// <summary>
/// The menu's own script, on its Terrain: first-launch defaults, the labels in the saved language,
/// the language list and the loading screen.
/// </summary>
public class StartMenu : MonoBehaviour {

	// True while the language list is open, so that the menu buttons ignore presses.
	public bool dialogShown;

	private GameObject languages, loading;

	void Start() {
		// Game over and pause set timeScale to 0, and it carries into this scene.
		Time.timeScale = 1;

		if(!PlayerPrefs.HasKey("language")) {
			PlayerPrefs.SetString("language", "en");
		}
		// JoystickCamera scales it by 0.1: 20 turns 2 degrees a frame.
		if(!PlayerPrefs.HasKey("Sensitivity")) {
			PlayerPrefs.SetInt("Sensitivity", 20);
		}

		languages = GameObject.Find("Languages");
		loading = GameObject.Find("Loading");
		showLanguages(false);
		loading.SetActive(false);
		changeLanguage(PlayerPrefs.GetString("language"));
	}

	public void showLanguages(bool show) {
		dialogShown = show;
		languages.SetActive(show);
	}

	public void changeLanguage(string language) {
		PlayerPrefs.SetString("language", language);
		LanguageManager.Instance.ChangeLanguage(language);

		setLabel("Play", "Play");
		setLabel("Quit", "Quit");
		// Gyroscope is the mode where none is saved yet, as in MenuButton.
		setLabel("Gyroscope", PlayerPrefs.GetInt("gyroscopeOn", 1) == 1 ? "Gyroscope" : "Joystick");
	}

	void setLabel(string button, string key) {
		string text = getText(key);
		if(PlayerPrefs.GetString("language").Equals("ar") || PlayerPrefs.GetString("language").Equals("fa")) {
			text = ArabicFixer.Fix(text);
		}
		GameObject.Find(button).GetComponent<TextMesh>().text = text;
	}

	public void showLoadingScreen() {
		loading.SetActive(true);
	}

	public string getText(string key) {
		return LanguageManager.Instance.GetTextValue(key);
	}
}
