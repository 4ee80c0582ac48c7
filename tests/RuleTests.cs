/*
 * Checks game rules by running frames directly and calling StartGame's addPoints and playerHit. It
 * covers how spawn waits shorten, that animals only use free holes, what an animal fully up pays,
 * and how the fifth hit ends the game and keeps the best score.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : Play {

	/// <summary>
	/// Engine.sceneObjects also holds inactive objects, so hidden animals count too.
	/// </summary>
	static List<GameObject> Animals() { return Engine.sceneObjects.Where(g => g.name == "Racoon(Clone)").ToList(); }

	// Seconds between the next spawns; the first spawn ends a wait drawn before.
	static List<float> Gaps(int spawns) {
		var times = new List<float>();
		int count = Animals().Count;
		for(float t = 0; times.Count < spawns; t += Engine.frameTime) {
			Engine.Frame();
			if(Animals().Count > count) {
				times.Add(t);
				count++;
			}
		}
		// Pairs each spawn time with the next, so spawns at 5, 10 and 15 s give gaps of 5 and 5.
		return times.Zip(times.Skip(1), (a, b) => b - a).ToList();
	}

	[Fact]
	public void SpawnWaitsNarrowInTheirOrderAndOnlyFreeHolesAreUsed() {
		StartLevel();
		// The player cannot be hit while the camera's collider is off.
		Camera.GetComponent<Collider>().enabled = false;
		StartGame game = Find("Terrain").GetComponent<StartGame>();
		// Points stay 0, so the wait follows the number of addPoints calls. After 10 calls the
		// gaps are 5 s, after 25 they are 2 s, and after 35 they vary between 1 and 2 s.
		for(int i = 0; i < 10; i++) {
			game.addPoints(0);
		}
		Assert.All(Gaps(3), gap => Assert.Equal(5, gap, 1));
		for(int i = 0; i < 15; i++) {
			game.addPoints(0);
		}
		Assert.All(Gaps(3), gap => Assert.Equal(2, gap, 1));
		for(int i = 0; i < 10; i++) {
			game.addPoints(0);
		}
		Assert.All(Gaps(3), gap => Assert.InRange(gap, 0.99f, 2.01f));

		// Sixteen animals stand at sixteen distinct (x, z) spots; after one is hit and gone, the
		// next spawn fills its hole.
		Until(() => Animals().Count == 16);
		Do("wait 5");
		Assert.Equal(16, Animals().Select(a => (a.transform.position.x, a.transform.position.z)).Distinct().Count());
		GameObject hit = Animals()[0];
		Vector3 hole = hit.transform.position;
		ThrowAt(hit);
		Until(() => !hit);
		Until(() => Animals().Count == 16);
		Assert.Contains(Animals(), a => a.transform.position.x == hole.x && a.transform.position.z == hole.z);
	}

	[Fact]
	public void AnAnimalUpPaysFiftyAndOnlyItsFirstHitScores() {
		StartLevel();
		GameObject animal = WaitFor("Racoon(Clone)");
		// After 8.5 s the animal is fully up, where a hit pays 50; a second hit on it adds
		// nothing.
		Do("wait 8.5");
		ThrowAt(animal);
		Do("wait 0.6");
		Assert.Equal(50, Points);
		ThrowAt(animal);
		Do("wait 0.2");
		Assert.Equal(50, Points);
	}

	[Fact]
	public void FifthHitEndsTheGameKeepsTheBestUnlessBeatenAndStopsPausing() {
		// A saved best of 1000 survives a 60-point game. The end screen appears only on the fifth
		// hit, and the pause button then opens nothing. With the best lowered to 10, the next
		// game's 60 replaces it.
		PlayerPrefs.SetInt("points", 1000);
		StartLevel();
		StartGame game = Find("Terrain").GetComponent<StartGame>();
		game.addPoints(60);
		for(int i = 0; i < 4; i++) {
			game.playerHit();
		}
		Assert.Null(Find("endGame"));
		game.playerHit();
		Assert.NotNull(Find("endGame"));
		Assert.Equal(1000, PlayerPrefs.GetInt("points"));
		Do("tap 640 670");
		Assert.Null(Find("pauseGame"));

		PlayerPrefs.SetInt("points", 10);
		Do("click tryagain", "wait 0.02");
		game = Find("Terrain").GetComponent<StartGame>();
		game.addPoints(60);
		for(int i = 0; i < 5; i++) {
			game.playerHit();
		}
		Assert.Equal(60, PlayerPrefs.GetInt("points"));
	}
}
