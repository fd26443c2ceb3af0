/*
 * Checks each game feature by running the example's commands on a fresh scene and reading the
 * scene afterwards. GameTest resets the static state shared by the example and the scripts, which
 * outlives each test, and then builds the scene. That shared state is why parallel runs are turned
 * off. Its Run captures the console output, fails on any unknown command and returns what was
 * printed. Each command runs at least one frame, so the expected numbers count frames of 1/60 s.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// A new scene of the example's for each test; the commands run through its frame step.
public abstract class GameTest {

	protected GameTest () {
		GameObject.all.Clear ();
		Input.axes.Clear ();
		NetworkController.isOnlineMode = PhotonNetwork.inRoom = PhotonNetwork.isMasterClient = false;
		SoundManager.isSound = true;
		Program.Build ();
	}

	// Runs the commands and returns what they printed.
	protected static string Run (params string[] commands) {
		var output = new StringWriter ();
		TextWriter console = Console.Out;
		Console.SetOut (output);
		foreach (string c in commands) Assert.True (Program.Run (c));
		Console.SetOut (console);
		return output.ToString ();
	}

	protected static Vector3 Position { get { return Program.player.transform.position; } }
	protected static PlayerController Player { get { return Program.player.GetComponent<PlayerController> (); } }
	protected static float Gauge { get { return Program.mainCamera.GetComponent<UIController> ().foodGaugeTran.localScale.x; } }
}

// One test a feature of the game.
public class FeatureTests : GameTest {

	[Fact]
	public void MouseSteeringKeepsGoingAndTurnsWhenTheSideFlips () {
		// The click plus wait 9 makes ten frames, and 1.0 to the right means 0.1 a frame, the
		// player's Velocity.
		Run ("click 700 300", "wait 9");
		Assert.Equal (1.0f, Position.x, 3);
		Assert.Equal (90, Program.player.transform.eulerAngles.y);
		// A y of 0 is below the centre, so ten frames move the player down 1.0 while x keeps its
		// 1.0.
		Run ("click 400 0", "wait 9");
		Assert.Equal (1.0f, Position.x, 3);
		Assert.Equal (-1.0f, Position.y, 3);
		// A click on the left faces 0 after its one frame, and the test expects -90 thirty frames
		// later.
		Run ("click 100 300");
		Assert.Equal (0, Program.player.transform.eulerAngles.y);
		Run ("wait 30");
		Assert.Equal (-90, Program.player.transform.eulerAngles.y, 1);
	}

	[Fact]
	public void KeyboardSteeringMovesRightAndKeepsTheLastKeyVector () {
		Run ("keys 1 0");
		Assert.Equal (0.1f, Position.x, 3);
		Assert.Equal (90, Program.player.transform.eulerAngles.y);
		// These are ten frames in all, with the keys released for nine of them. Reaching y 1.0
		// shows that the last vector keeps going.
		Run ("keys 0 1", "keys 0 0", "wait 8");
		Assert.Equal (0.1f, Position.x, 3);
		Assert.Equal (1.0f, Position.y, 3);
		Run ("click 400 300", "wait 5");
		Assert.Equal (1.0f, Position.y, 3);
	}

	[Fact]
	public void ContactsWithFoodEggAndEnemy () {
		Assert.Contains ("(sound) GetFood", Run ("touch Food"));
		Assert.Equal (1, Player.Food);
		Assert.NotNull (GameObject.Find ("GetFood(Clone)"));
		Assert.Null (GameObject.Find ("Food"));
		Assert.Contains ("(sound) AddFish", Run ("touch Egg"));
		Assert.Equal (1, Program.Fish (Program.player));
		Assert.Null (GameObject.Find ("Egg"));
		Assert.NotNull (GameObject.Find ("GetEgg(Clone)"));
		Run ("touch Food");
		Assert.Equal (3, Player.Food);
		Assert.Contains ("(sound) EatFish", Run ("touch Enemy"));
		Assert.Equal (2, Player.Food);
		Assert.Equal (0, Program.Fish (Program.player));
		Run ("wait 60");
		Assert.Null (GameObject.Find ("GetFood(Clone)"));
	}

	[Fact]
	public void ScoreBoardShowsTheFood () {
		Run ("touch Food", "touch Food");
		Assert.Equal ("YOUR SCORE\n 2", Program.score.GetComponent<UnityEngine.UI.Text> ().text);
	}

	[Fact]
	public void StaminaGaugeDrainsOnePointASecondAfterStart () {
		Run ("wait 120");
		Assert.Equal (1f, Gauge);
		// Start plus wait 122 makes 123 frames, about 2.05 s. A gauge of 0.98 is two points off
		// the full 1.
		Run ("start", "wait 122");
		Assert.True (Program.mainCamera.GetComponent<UIController> ().foodGauge.activeSelf);
		Assert.Equal (0.98f, Gauge, 3);
		Run ("touch Food");
		Assert.Equal (1f, Gauge);
	}

	[Fact]
	public void SoundButtonMutesMusicAndEffects () {
		Run ("click 760 560");
		Assert.False (SoundManager.isSound);
		Assert.True (Program.background.GetComponent<AudioSource> ().mute);
		Assert.Equal ("volumeOff", Program.sound.GetComponent<SpriteRenderer> ().sprite.name);
		Assert.DoesNotContain ("(sound)", Run ("touch Food"));
		// This click is 10 units off the button's centre, still inside its 30-unit half size.
		Run ("click 750 550");
		Assert.True (SoundManager.isSound);
		Assert.False (Program.background.GetComponent<AudioSource> ().mute);
		Assert.Equal ("volumeOn", Program.sound.GetComponent<SpriteRenderer> ().sprite.name);
	}

	[Fact]
	public void WhiteSharkMovesDownDiagonallyAndTurnsOnAWall () {
		// Two frames of 0.05 a frame on each axis, starting from (0, 10).
		Run ("wait 2");
		Assert.Equal (0.1f, Program.shark.transform.position.x, 3);
		Assert.Equal (9.9f, Program.shark.transform.position.y, 3);
		Assert.Equal (90, Program.shark.transform.localEulerAngles.y);
		// One frame after the wall hit, the shark faces 270 and has stepped 0.05 back to the left.
		Run ("shark wall");
		Assert.Equal (0.05f, Program.shark.transform.position.x, 3);
		Assert.Equal (270, Program.shark.transform.localEulerAngles.y);
	}
}
