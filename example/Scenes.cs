/*
 * Builds each level's objects in code when Engine's levelBuilder calls Build: level 0 gets the
 * menu and any other level gets the game scene. Each object made here joins the loaded scene when
 * it is constructed. Objects passed to Engine.Prefab leave the scene, so that scripts can copy
 * them with Instantiate. Build has to run inside Engine.LoadLevel, which clears the old scene
 * first and wakes the new objects afterwards.
 */
using System;
using UnityEngine;

/// <summary>
/// The game's two scenes, built in code: only the objects, components and field values that the
/// scripts find or read. Art, fonts and sounds are blank placeholders.
/// </summary>
public static class Scenes {

	// The player stands in the middle of the holes, butterflies and menu.
	static readonly Vector3 centre = new Vector3(48.5f, 1.5f, 48.5f);

	public static void Build(int level) {
		// Every level other than 0 builds the game scene, so a level number that Build does not
		// know still gets one.
		if(level == 0) {
			Menu();
		} else {
			Game();
		}
	}

	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) {
		var g = new GameObject(name);
		// The parent is set before the offset. Its setter keeps the world position, here the
		// origin, and the next line then makes x, y and z offsets from the parent rather than
		// world coordinates.
		g.transform.parent = parent ? parent.transform : null;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static TextMesh Label(string name, GameObject parent = null) {
		GameObject g = Make(name, parent);
		g.AddComponent<Renderer>();
		TextMesh text = g.AddComponent<TextMesh>();
		// The text starts as the object's name, so Show reports, for example, "Play" until a
		// script replaces it.
		text.text = name;
		return text;
	}

	// A GUI texture at the middle of the viewport, as the scripts' insets expect.
	static GUITexture Gui(string name, GameObject parent = null) { return Make(name, parent, 0.5f, 0.5f).AddComponent<GUITexture>(); }

	static Font Font(string name) { return new Font { name = name, material = new Material { color = Color.white } }; }

	static void Menu() {
		Make("Terrain").AddComponent<StartMenu>();
		GameObject camera = Make("Camera", null, centre.x, centre.y, centre.z);
		camera.AddComponent<Camera>();
		camera.AddComponent<GoogleMobileAdsDemoScript>();
		foreach(string button in new[] { "Play", "Gyroscope", "Quit" }) {
			TextMesh text = Label(button);
			text.gameObject.AddComponent<MenuButton>().text = text;
		}
		Make("Sens", null, 53.60563f, 1, 42.91893f);
		Label("Language").gameObject.AddComponent<LanguageB>();
		GameObject languages = Make("Languages");
		foreach(string code in new[] { "en", "ar", "ja", "th" }) {
			GameObject button = Make(code, languages);
			button.AddComponent<LanguageButton>();
			// Each language button has one child label named "name" that shows its code, such as
			// "ar".
			Label("name", button).text = code;
		}
		Gui("Loading");
		GameObject animal = Make("MenuAnimal", null, 48.5f, 0, 56);
		animal.AddComponent<Animator>();
		animal.AddComponent<MenuAnimal>();
		for(int i = 0; i < 3; i++) {
			// Three butterflies sit at x 44, 48 and 52, 6 up and 54 deep, with rot 40, 60 and 80.
			Make("MenuButterfly", null, 44 + 4 * i, 6, 54).AddComponent<MenuButterfly>().rot = 40 + 20 * i;
		}
	}

	static void Game() {
		GameObject terrain = Make("Terrain");
		// The ground's collider, which the animals ignore; as a point it touches nothing.
		terrain.AddComponent<Collider>().radius = 0;
		terrain.AddComponent<AudioSource>();
		StartGame game = terrain.AddComponent<StartGame>();
		game.normal = Font("normal");
		game.thai = Font("thai");
		game.hindi = Font("hindi");
		game.ticked = new Texture { name = "ticked" };
		game.unticked = new Texture { name = "unticked" };
		game.hitSounds = new[] { new AudioClip { name = "hit" } };

		GameObject score = Make("Score");
		score.AddComponent<Renderer>();
		score.AddComponent<TextMesh>();
		score.AddComponent<Score>();
		GameObject star = Make("Star");
		star.AddComponent<Star>();
		// Score and star leave the scene here, before the raccoon keeps them. Because they lie
		// outside the raccoon's hierarchy, Instantiate leaves those fields pointing at the shared
		// prefabs.
		game.prefabAnimal = Racoon(Engine.Prefab(score), Engine.Prefab(star));
		game.butterfly = new GameObject[4];
		for(int i = 0; i < 4; i++) {
			// By now score is the prefab from the line above, so each handle, butterflyHandle1 to
			// butterflyHandle4, keeps that same one.
			game.butterfly[i] = Butterfly("butterflyHandle" + (i + 1), score);
		}

		GameObject camera = Make("Main Camera", null, centre.x, centre.y, centre.z);
		camera.AddComponent<Camera>();
		// Wide enough that an enemy rock reaches the player before the rock held in the slingshot.
		camera.AddComponent<Collider>().radius = 1.5f;
		camera.AddComponent<Gyro>();
		camera.AddComponent<JoystickCamera>();
		camera.AddComponent<MouseLook>();
		camera.AddComponent<CameraCollider>();
		camera.AddComponent<GoogleMobileAdsDemoScript>();
		// Player is a child of the camera, and slingshot, BulletSpawn and BulletDirection are
		// children of Player, so they all turn with the camera.
		GameObject player = Make("Player", camera);
		player.AddComponent<Animator>();
		player.AddComponent<AudioSource>();
		GameObject rock = Rock("Rock", 0.02f);
		rock.AddComponent<Rock>();
		player.AddComponent<Player>().prefabBullet = Engine.Prefab(rock);
		Make("slingshot", player, 0.3f, -0.3f, 0.4f);
		Make("BulletSpawn", player, 0.3f, -0.3f, 0.4f);
		Make("BulletDirection", player, 0, 0, 1);

		// Host's stick command looks this object up by the name JoystickControl.
		Make("JoystickControl", Make("GUI Camera")).AddComponent<CNJoystick>();
		GameObject shoot = Make("shootbutton");
		Gui("button", shoot);
		Gui("buttonback", shoot);
		GameObject gui = Make("gui");
		Gui("pausebutton", gui);
		Gui("crosshair", gui);
		Make("points", gui, 0.5f, 0.5f).AddComponent<GUIText>().text = "0";
		for(int i = 1; i <= 5; i++) {
			Gui("heart" + i, gui);
		}
		// The hit screen starts fully transparent.
		Gui("hitscreen").color.a = 0;

		GameObject end = Make("endGame");
		Label("gameover", end);
		Label("youscored", end);
		GameObject pause = Make("pauseGame");
		Label("paused", pause);
		Make("audioonTex", pause).AddComponent<Renderer>();
		foreach(string button in new[] { "tryagain", "quit2" }) {
			Label(button, end).gameObject.AddComponent<GameButton>();
		}
		foreach(string button in new[] { "resume", "audioon", "controls", "quit" }) {
			Label(button, pause).gameObject.AddComponent<GameButton>();
		}

		// The holes ring the player, each facing it.
		for(int i = 0; i < 16; i++) {
			// Sixteen holes sit 22.5 degrees apart on a circle of radius 15. For i = 4, a is pi/2,
			// so Spawn5 sits at (63.5, 0, 48.5) and faces (-1, 0, 0), back towards the centre.
			double a = i * Math.PI / 8;
			GameObject hole = Make("Spawn" + (i + 1), null, centre.x + 15 * (float)Math.Sin(a), 0, centre.z + 15 * (float)Math.Cos(a));
			hole.transform.rotation = Quaternion.LookRotation(new Vector3(-(float)Math.Sin(a), 0, -(float)Math.Cos(a)));
		}
	}

	static GameObject Rock(string name, float mass) {
		GameObject rock = Make(name);
		rock.AddComponent<Rigidbody>().mass = mass;
		rock.AddComponent<Collider>().radius = 0.4f;
		rock.AddComponent<AudioSource>();
		return rock;
	}

	static GameObject Racoon(GameObject score, GameObject star) {
		// The enemy rock is heavier than the player's (1 against 0.02), floats without gravity and
		// has the wider radius of 0.5.
		GameObject enemyRock = Rock("Rock2", 1);
		enemyRock.GetComponent<Rigidbody>().useGravity = false;
		enemyRock.GetComponent<Collider>().radius = 0.5f;
		enemyRock.AddComponent<Rock2>();

		GameObject animal = Make("Racoon");
		animal.AddComponent<CapsuleCollider>().radius = 1.5f;
		animal.AddComponent<AudioSource>();
		animal.AddComponent<Animator>();
		Racoon racoon = animal.AddComponent<Racoon>();
		racoon.ScoreSpawn = Make("ScoreSpawn", animal, 0, 3, 0).transform;
		racoon.rockSpawn = Make("rockSpawn", animal, 0, 2, 1);
		racoon.prefabScore = score;
		racoon.prefabStar = star;
		// The rock is not a child of the raccoon, so it needs its own Prefab call. The next call
		// takes the raccoon and its ScoreSpawn and rockSpawn children out of the scene.
		racoon.prefabRock = Engine.Prefab(enemyRock);
		return Engine.Prefab(animal);
	}

	static GameObject Butterfly(string name, GameObject score) {
		GameObject handle = Make(name);
		handle.AddComponent<Butterfly2>();
		GameObject body = Make("Butterfly", handle);
		body.AddComponent<Rigidbody>().useGravity = false;
		body.AddComponent<Collider>().radius = 0.6f;
		body.AddComponent<Butterfly>().prefabScore = score;
		Make("rightWing", body);
		Make("leftWing", body);
		return Engine.Prefab(handle);
	}
}
