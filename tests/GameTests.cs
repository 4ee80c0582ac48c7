/*
 * Plays whole levels through the host's text commands (clicks, taps at screen pixels, stick, tilt
 * and waits) and checks the results in scene objects, PlayerPrefs and the printed lines. The
 * checks cover the HUD, animals and rocks, scoring, hearts, the pause menu, ads and level loads.
 * Each test starts from the fresh menu that Play's constructor sets up, so settings such as the
 * control mode are chosen there before StartLevel.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Play {

	[Theory]
	[InlineData("en", "Game Over", null, 1)]
	[InlineData("ar", "\uFE94\uFE92\uFECC\uFEE0\uFEDF\uFE8D \uFE96\uFEEC\uFE98\uFEE7\uFE8D", "normal", 1)]
	[InlineData("ja", "ゲームオーバー", "normal", 0.012f)]
	[InlineData("th", "จบเกม", "thai", 1)]
	public void LevelOpensInTheSavedLanguageWithItsHudButterfliesAndMode(string language, string gameOver, string font, float scale) {
		// The language is picked in the menu and saved before StartLevel loads the level. Each row
		// gives the expected game-over text, its font name (null for the default font) and its x
		// scale.
		Do("click Language", "click " + language);
		StartLevel();
		TextMesh label = Any("gameover").GetComponent<TextMesh>();
		Assert.Equal(gameOver, label.text);
		Assert.Equal(font, label.font?.name);
		Assert.Equal(scale, label.transform.localScale.x);
		// The pause button and first heart sit at fixed pixel insets, and four butterfly handles
		// are in the scene.
		Assert.Equal(260.4f, Find("pausebutton").GetComponent<GUITexture>().pixelInset.y, 2);
		Assert.Equal(240, Find("heart1").GetComponent<GUITexture>().pixelInset.x, 2);
		Assert.Equal(4, Engine.sceneObjects.Count(g => g.name.StartsWith("butterflyHandle")));
		// The menu starts with gyroscopeOn at 1, so the joystick camera is off and the shoot
		// button is absent.
		Assert.False(Camera.GetComponent<JoystickCamera>().enabled);
		Assert.Null(Find("GUI Camera"));
		Assert.Null(Find("shootbutton"));
	}

	[Fact]
	public void AnimalsRiseLookAndThrowAtThePlayer() {
		StartLevel();
		Transform animal = WaitFor("Racoon(Clone)").transform;
		// The animal starts below ground at y -8. It is in the look state 4.6 s later and stands
		// at y -1 after another 3.5 s.
		Do("wait 0.02");
		Assert.Equal(-8, animal.position.y, 1);
		Do("wait 4.6");
		Assert.True(animal.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("look"));
		Do("wait 3.5");
		Assert.Equal(-1, animal.position.y, 2);

		// Rock2 is the animal's rock and stays parented until thrown. Once free it must close on
		// the camera and then hit the player, dimming the first heart.
		Transform rock = WaitFor("Rock2(Clone)").transform;
		Until(() => rock.parent == null);
		float distance = Vector3.Distance(rock.position, Camera.position);
		Do("wait 0.1");
		Assert.True(Vector3.Distance(rock.position, Camera.position) < distance);
		Until(() => Any("heart1").GetComponent<GUITexture>().color.a < 1);
	}

	[Fact]
	public void ShootButtonInJoystickModeAndTapInGyroscopeModeThrowAndReload() {
		// Clicking Gyroscope in the menu switches to joystick mode. There a centre tap does
		// nothing and the shoot button at (1145, 180) throws, and a new rock is parented again
		// within 0.4 s.
		Do("click Gyroscope");
		StartLevel();
		Transform rock = WaitFor("Rock(Clone)").transform;
		Do("tap 640 360", "wait 0.1");
		Assert.NotNull(rock.parent);
		Do("tap 1145 180", "wait 0.2");
		Assert.Null(rock.parent);
		Assert.True(Vector3.Distance(rock.position, Camera.position) > 3);
		Do("wait 0.4");
		rock = Engine.sceneObjects.Last(g => g.name == "Rock(Clone)").transform;
		Assert.NotNull(rock.parent);

		// 640 670 is the pause button; clicking controls in that menu switches back to gyroscope
		// mode, where a centre tap throws.
		Do("tap 640 670", "click controls", "click resume", "tap 640 360", "wait 0.1");
		Assert.Null(rock.parent);

		// Tapping on every frame spawns a fresh rock once the throw has played.
		int rocks = Engine.sceneObjects.Count(g => g.name == "Rock(Clone)");
		for(int i = 0; i < 30; i++) {
			Do("tap 640 360");
		}
		Assert.Equal(rocks + 1, Engine.sceneObjects.Count(g => g.name == "Rock(Clone)"));
	}

	[Fact]
	public void HittingAnAnimalScoresItsFallingPointsThenItSinksAndGoes() {
		StartLevel();
		GameObject animal = WaitFor("Racoon(Clone)");
		// The score must land strictly between 100 and 150, above the 50 that an animal fully up
		// pays, with the HUD score and a star shown. The animal then sinks and is destroyed within
		// 2.5 s, so it tests false.
		Do("wait 3");
		// Aimed where it will be when the rock arrives, lifted for the rock's fall.
		Face(animal.transform.position + new Vector3(0, 0.6f, 0), 1.1f);
		Do("tap 640 360");
		Until(() => Points > 0, 2);
		Assert.InRange(Points, 101, 149);
		Assert.Equal(Points.ToString(), Text("Score(Clone)"));
		Assert.NotNull(Find("Star(Clone)"));
		float y = animal.transform.position.y;
		Do("wait 1.5");
		Assert.True(animal.transform.position.y < y);
		Do("wait 1");
		Assert.False(animal);
	}

	[Fact]
	public void ButterfliesFlyAndOneHitScoresFiftyFallsAndIsReplaced() {
		StartLevel();
		GameObject butterfly = Find("Butterfly");
		// The wing's angles and the handle's position must both change within 0.1 s, showing
		// flapping and flight.
		Transform wing = butterfly.transform.FindChild("rightWing"), handle = butterfly.transform.parent;
		Vector3 flap = wing.eulerAngles, flight = handle.position;
		Do("wait 0.1");
		Assert.NotEqual(flap, wing.eulerAngles);
		Assert.NotEqual(flight, handle.position);

		// The hit pays 50 and turns on the butterfly's gravity so it drops. It also spawns a
		// replacement handle and destroys the butterfly within 2 s.
		ThrowAt(butterfly);
		Do("wait 0.2");
		Assert.Equal(50, Points);
		Assert.Equal("50", Text("Score(Clone)"));
		Assert.True(butterfly.GetComponent<Rigidbody>().useGravity);
		Transform next = Engine.sceneObjects.Last(g => g.name.StartsWith(handle.name)).transform;
		// 30 units behind the player, who looks along z.
		Assert.InRange(next.position.z, Camera.position.z - 32, Camera.position.z - 28);
		Do("wait 2");
		Assert.False(butterfly);
	}

	[Fact]
	public void KnockingAnEnemyRockOutOfTheAirPaysFortyOnceAndOnlyForThePlayersRock() {
		StartLevel();
		GameObject rock = WaitFor("Rock2(Clone)");
		Until(() => rock.transform.parent == null);
		// The first hit on the free enemy rock pays 40 and makes it fall; a second rock on the
		// same one pays nothing more.
		ThrowAt(rock);
		Do("wait 0.6");
		Assert.Equal(40, Points);
		Assert.True(rock.GetComponent<Rigidbody>().useGravity);
		ThrowAt(rock);
		Do("wait 0.1");
		Assert.Equal(40, Points);
		// The next one hits the player and pays nothing.
		Until(() => Any("heart1").GetComponent<GUITexture>().color.a < 1);
		Assert.Equal(40, Points);
	}

	[Fact]
	public void EachHitFlashesAndDimsAHeartAndTheFifthEndsTheGame() {
		StartLevel();
		// Waits for the first hit, which dims heart1 and shows the hitscreen flash. It then waits
		// up to 300 s for the end screen, which Any finds even while inactive.
		Until(() => Any("heart1").GetComponent<GUITexture>().color.a < 1);
		Assert.True(Find("hitscreen").GetComponent<GUITexture>().color.a > 0);
		Until(() => Any("endGame").activeInHierarchy, 300);
		Assert.All(Enumerable.Range(1, 4), i => Assert.Equal(0.1f, Any("heart" + i).GetComponent<GUITexture>().color.a, 2));
		// The game freezes at the end. Play's constructor cleared PlayerPrefs, so there is no
		// earlier best and the final score is saved as points.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(Any("points").GetComponent<GUIText>().text, Text("youscored"));
		Assert.Equal(int.Parse(Text("youscored")), PlayerPrefs.GetInt("points"));
	}

	[Fact]
	public void PauseFreezesTheGameAndResumeRestoresIt() {
		StartLevel();
		// At timeScale 0, Time.deltaTime is 0, so the butterfly handle stays put through a second
		// of frames. Resume restores timeScale, sound and the gyro.
		Do("tap 640 670");
		Assert.NotNull(Find("pauseGame"));
		Assert.Null(Find("gui"));
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause);
		Assert.False(Camera.GetComponent<Gyro>().enabled);
		Transform handle = Find("butterflyHandle1(Clone)").transform;
		Vector3 flight = handle.position;
		Do("wait 1");
		Assert.Equal(flight, handle.position);

		Do("click resume");
		Assert.Null(Find("pauseGame"));
		Assert.NotNull(Find("gui"));
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
		Assert.Equal(1, AudioListener.volume);
		Assert.True(Camera.GetComponent<Gyro>().enabled);
	}

	[Fact]
	public void PauseMenuTurnsSoundOffAndSwitchesToTheJoystick() {
		StartLevel();
		// Both settings are saved at once, but the volume and the joystick controls only take
		// effect on resume.
		Do("tap 640 670", "click audioon", "click controls");
		Assert.Equal("unticked", Find("audioonTex").GetComponent<Renderer>().material.mainTexture.name);
		Assert.Equal(0, PlayerPrefs.GetInt("audioOn"));
		Assert.Equal("Joystick", Text("controls"));
		Assert.Equal(0, PlayerPrefs.GetInt("gyroscopeOn"));

		Do("click resume");
		Assert.Equal(0, AudioListener.volume);
		Assert.True(Camera.GetComponent<JoystickCamera>().enabled);
		Assert.NotNull(Find("JoystickControl"));
		Assert.NotNull(Find("shootbutton"));
	}

	[Fact]
	public void LeavingLoadsTheMenuOrANewGameAndAsksForAnAd() {
		StartLevel();
		// The host's start already printed one level 0 line, so quitting from pause makes two.
		// Each Play press, quit, try again and quit2 asks for an ad, five in all, and try again
		// loads level 1 a third time.
		Do("tap 640 670", "click quit");
		Assert.Equal(2, Count("level 0"));
		Assert.False(AudioListener.pause);

		StartLevel();
		for(int i = 0; i < 5; i++) {
			// Five calls of playerHit end the game, showing the tryagain and quit2 buttons.
			Find("Terrain").GetComponent<StartGame>().playerHit();
		}
		Do("click tryagain", "wait 0.02");
		Assert.Equal(3, Count("level 1"));
		for(int i = 0; i < 5; i++) {
			Find("Terrain").GetComponent<StartGame>().playerHit();
		}
		Do("click quit2");
		Assert.Equal(3, Count("level 0"));
		Assert.Equal(5, Count("interstitial"));
	}

	[Fact]
	public void JoystickTurnsTheCameraBySensitivityEachFrame() {
		Do("click Gyroscope");
		StartLevel();
		float yaw = Camera.eulerAngles.y;
		// In joystick mode the level opens at yaw 41.08. 0.1 s is five 0.02 s frames, so full
		// right stick adds 2 degrees a frame, 10 in all, and a centred stick adds nothing.
		Assert.Equal(41.08f, yaw, 2);
		Do("stick 1 0", "wait 0.1");
		Assert.Equal(yaw + 10, Camera.eulerAngles.y, 2);
		Do("stick 0 0", "wait 0.1");
		Assert.Equal(yaw + 10, Camera.eulerAngles.y, 2);
	}

	[Fact]
	public void TiltingThePhoneTurnsTheViewAndAimsTheThrow() {
		StartLevel();
		// Held upright the camera looks level along z. A first tilt angle of 60 gives x 30, as
		// Face computes it from 90 - pitch. A third angle of -30 gives yaw 30, and a thrown rock's
		// velocity heads the same 30 degrees.
		Assert.Equal(Vector3.zero, Camera.eulerAngles);
		Do("tilt 60 0 0", "wait 0.02");
		Assert.Equal(30, Camera.eulerAngles.x, 2);

		Do("tilt 90 0 -30", "wait 0.02");
		Assert.Equal(30, Camera.eulerAngles.y, 2);
		Transform rock = Find("Rock(Clone)").transform;
		Do("tap 640 360");
		Vector3 flight = rock.GetComponent<Rigidbody>().velocity;
		Assert.Equal(30, System.Math.Atan2(flight.x, flight.z) * 180 / System.Math.PI, 2);
	}
}
