/*
 * Checks the main menu through host commands: defaults and labels on a fresh start, the moving
 * menu animals, and the Play, Quit, control and language buttons. Labels are read from TextMesh
 * objects, and results from PlayerPrefs and the printed lines.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play {

	[Fact]
	public void MenuOpensWithDefaultsSavedLanguageAndMovingAnimals() {
		// With PlayerPrefs cleared, the first frame leaves the defaults saved: English,
		// sensitivity 20 and gyroscope on.
		Transform animal = Find("MenuAnimal").transform, butterfly = Find("MenuButterfly").transform;
		Vector3 wings = butterfly.position;
		Do("wait 0.02");
		Assert.Equal("en", PlayerPrefs.GetString("language"));
		Assert.Equal(20, PlayerPrefs.GetInt("Sensitivity"));
		Assert.Equal(1, PlayerPrefs.GetInt("gyroscopeOn"));
		Assert.Equal("Play", Text("Play"));
		Assert.Equal("Gyroscope", Text("Gyroscope"));
		Assert.Null(Find("Languages"));
		Assert.Null(Find("Loading"));

		Do("wait 4.6");
		Assert.Equal(-1, animal.position.y, 2);
		Assert.True(animal.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("look"));
		Assert.NotEqual(wings.y, butterfly.position.y);
		Assert.NotEqual(0, butterfly.eulerAngles.y);

		// Labels follow the saved language when the menu loads, so reloading level 0 shows the
		// Japanese Play label.
		PlayerPrefs.SetString("language", "ja");
		Engine.LoadLevel(0);
		Do("wait 0.02");
		Assert.Equal("プレイ", Text("Play"));
	}

	[Fact]
	public void PlayShowsLoadingLoadsTheLevelOnceAndAsksForAnAd() {
		// Both presses fall in one frame, and LoadLevel only acts at frame end. The second press
		// must therefore add no second ad or level load.
		Engine.Frame(() => {
			Find("Play").SendMessage("OnMouseUp");
			Assert.NotNull(Find("Loading"));
			Find("Play").SendMessage("OnMouseUp");
		});
		Assert.Equal(1, Count("interstitial"));
		Assert.Equal(1, Count("level 1"));
		Assert.NotNull(Find("pausebutton"));
	}

	[Fact]
	public void ControlSwitchRelabelsSavesAndMovesSens() {
		// Each switch relabels and saves the mode and slides Sens, which after 0.3 s is near x
		// 53.6 in joystick mode and 42.5 in gyroscope mode.
		Do("click Gyroscope", "wait 0.3");
		Assert.Equal("Joystick", Text("Gyroscope"));
		Assert.Equal(0, PlayerPrefs.GetInt("gyroscopeOn"));
		Assert.Equal(53.6f, Find("Sens").transform.position.x, 1);

		Do("click Gyroscope", "wait 0.3");
		Assert.Equal("Gyroscope", Text("Gyroscope"));
		Assert.Equal(1, PlayerPrefs.GetInt("gyroscopeOn"));
		Assert.Equal(42.5f, Find("Sens").transform.position.x, 1);
	}

	[Fact]
	public void QuitEndsTheGame() {
		// Host.Do returns false for the click that quits, and the quit is printed once.
		Assert.False(Host.Do("click Quit"));
		Assert.Equal(1, Count("quit"));
	}

	[Fact]
	public void LanguagePickRelabelsAndIsSavedWhilePressesWaitForTheList() {
		// While a Consent object exists, the Language press is ignored. Once the list is open,
		// Play loads nothing until a language is picked.
		var consent = new GameObject("Consent");
		Do("click Language");
		Assert.Null(Find("Languages"));
		Object.Destroy(consent);

		Do("wait 0.02", "click Language", "click Play");
		Assert.NotNull(Find("Languages"));
		Assert.Equal(0, Count("level 1"));

		Do("click ar");
		Assert.Null(Find("Languages"));
		Assert.Equal("ar", PlayerPrefs.GetString("language"));
		// Alef alone, then lam, ain and beh joined, laid out left to right.
		Assert.Equal("\uFE90\uFECC\uFEDF\uFE8D", Text("Play"));
		Do("click Gyroscope");
		Assert.Equal(ArabicSupport.ArabicFixer.Fix("عصا التحكم"), Text("Gyroscope"));
	}
}
