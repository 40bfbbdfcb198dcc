/*
 * Drives the engine frame by frame through the same Engine.Run that the console host uses, and
 * checks what the scripts do: steering, jumping, falling, pickups, the countdown and bride meter,
 * the pause, win and lose menus, the camera and the beating hearts. The constructor gives each
 * test a fresh scene: it reloads the level and resets the time scale and quit flag that an earlier
 * test may have changed. Keys passed to Frames are held for every frame of that call but count as
 * pressed only on its first frame. Click sends one frame with a mouse position for GUI.Button. One
 * frame is 0.02 s, so 50 frames make a second.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests // one class: the engine's state is static, so the tests run one at a time
{
	public GameTests()
	{
		Time.timeScale = 1f;
		Engine.quit = false;
		Game.Load();
	}

	static GameObject player => GameObject.Find("Player");
	static PlayerProgressionDisplay display => GameObject.Find("Main Camera").GetComponent<PlayerProgressionDisplay>();
	static int hearts => Engine.objects.Count(o => o.name == "Heart");

	static void Frames(int count, params string[] keys) { Engine.Run(count, null, keys); }
	static void Click(float x, float y) { Engine.Run(1, new Vector3(x, y, 0f)); }
	/// <summary>
	/// Compares the squared distance with the squared tolerance, so no square root is needed.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual, float tolerance) { Assert.True(Vector3.Dot(actual - expected, actual - expected) < tolerance * tolerance, expected + " != " + actual); }

	/// <summary>
	/// One frame after a load, OnGUI should show score 0/8 and timer 199, with all eight hearts
	/// back in the scene.
	/// </summary>
	static void AssertNewLevel()
	{
		Frames(1);
		Assert.Equal(new[] { "0/8", "199" }, GUI.drawn);
		Assert.Equal(8, hearts);
	}

	[Fact]
	public void HoldingRightTurnsTheCourseAtConstantSpeed()
	{
		Frames(1);
		Frames(50, "right");
		Vector3 v = player.rigidbody.velocity;
		// This is the velocity's angle from +z toward +x, in degrees, after 50 frames (1 s) of
		// holding right.
		Assert.InRange(Math.Atan2(v.x, v.z) * 180 / Math.PI, 142, 144.5);
		Assert.Equal(5f, Math.Sqrt(Vector3.Dot(v, v)), 3);
		// 0.2 * v has length 1 at speed 5, so it can be checked against the model's turned -X
		// axis.
		Near(0.2f * v, player.transform.rotation * new Vector3(-1f, 0f, 0f), 0.01f); // the model's X forward faces the course
	}

	[Fact]
	public void UpJumpsOnceFromTheGroundAndLands()
	{
		Frames(2);
		Frames(1, "up");
		Frames(15);
		Assert.InRange(player.transform.position.y, 1f, 1.4f);
		float vy = player.rigidbody.velocity.y;
		Frames(5, "up"); // in the air
		// Holding up in the air adds nothing, so five frames of gravity take 5 × 9.81 × 0.02 =
		// 0.981 off the vertical speed.
		Assert.Equal(vy - 5 * 9.81f * 0.02f, player.rigidbody.velocity.y, 3);
		Frames(50);
		Assert.Equal(0.5f, player.transform.position.y, 3);
		Assert.True(player.GetComponent<JumpPlayer>().isGrounded);
	}

	[Fact]
	public void FallingOffTheFloorLosesAfterFourSeconds()
	{
		Frames(31, "right"); // a quarter turn, then off the side
		Frames(250);
		Assert.InRange(player.GetComponent<JumpPlayer>().notGroundedTime, 3f, 4f);
		Assert.Equal(2, display.gameMode); // still searching
		Frames(50);
		Assert.Equal(5, display.gameMode); // lost
		Assert.Equal(new[] { "   You lose. Try Again?-> Game deve", "[Restart]", "[Quit]" }, GUI.drawn);
		Assert.Equal(0f, Time.timeScale);
		Click(310, 240); // Restart
		AssertNewLevel();
		Frames(31, "right");
		Frames(300);
		Click(310, 270); // Quit
		Assert.True(Engine.quit);
	}

	[Fact]
	public void EachHeartScoresOnceAndTheEighthWins()
	{
		Frames(110);
		Assert.Equal("2/8", display.scoreString);
		Assert.Equal(6, hearts);
		Frames(340);
		Assert.Equal(0, hearts);
		Assert.Equal(4, display.gameMode); // won
		Assert.Equal(new[] { "You WON!-> Game developed for Globa", "[Restart]", "[Quit]" }, GUI.drawn);
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void TimerCountsDownWhileTheBrideMeterFills()
	{
		var bride = GameObject.Find("Bride Meter").GetComponent<GUITexture>();
		for (int i = 0; i < 4; i++)
		{
			Frames(i == 0 ? 1250 : 2500, "right"); // circling on the floor
			Assert.Equal("bride" + i, bride.texture.name);
			// The timer is the second string drawn. Example: after 1250 frames (25 s) it reads 174
			// or 175, down from 199. Each further 2500 frames (50 s) takes 50 more off it.
			Assert.InRange(int.Parse(GUI.drawn[1]), 174 - 50 * i, 175 - 50 * i);
		}
		Frames(1500, "right");
		Assert.Equal("bride3", bride.texture.name);
		// 1500 more frames bring the total to 205 s, which is past 199, so the timer rests at 0.
		Assert.Equal("0", GUI.drawn[1]);
	}

	[Fact]
	public void EscapePausesUntilContinueOrEscape()
	{
		Frames(10);
		Frames(1, "escape");
		float elapsed = display.timeElapsed;
		Assert.Equal(0f, Time.timeScale);
		Assert.True(GameObject.Find("Menu Screen").GetComponent<GUITexture>().enabled);
		Assert.Equal(new[] { "[Continue]", "[Restart]", "[Quit]" }, GUI.drawn.Skip(2));
		Frames(20);
		Click(10, 10); // outside the buttons
		Assert.Equal(elapsed, display.timeElapsed);
		Assert.True(display.isPaused);
		Click(310, 240); // Continue
		Frames(10);
		Assert.True(display.timeElapsed > elapsed);
		Assert.False(GameObject.Find("Menu Screen").GetComponent<GUITexture>().enabled);
		Frames(1, "escape");
		Frames(1, "escape");
		Assert.False(display.isPaused);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void RestartMakesANewLevelAndQuitEndsTheRun()
	{
		Frames(110);
		Frames(1, "escape");
		Click(310, 270); // pause menu: Restart
		AssertNewLevel();
		Frames(450);
		Click(310, 240); // win screen: Restart
		AssertNewLevel();
		Frames(450);
		Click(310, 270); // win screen: Quit
		Assert.True(Engine.quit);
		// Engine.Run runs no frames while quit is set, so it is cleared to carry on in the same
		// scene.
		Engine.quit = false;
		Frames(1, "escape");
		Click(310, 300); // pause menu: Quit
		Assert.True(Engine.quit);
	}

	[Fact]
	public void CameraFollowsOneAboveAndThreeBehindAndSwingsRound()
	{
		Frames(100);
		var cam = Camera.main.transform;
		Near(player.transform.position + new Vector3(0f, 1f, -3f), cam.position, 0.05f);
		// After 100 frames in a straight line, the camera still looks along +z.
		Near(Vector3.forward, cam.rotation * Vector3.forward, 0.01f);
		Frames(31, "right");
		Frames(50);
		// After the quarter turn, the spot behind the player lies toward -x.
		Near(player.transform.position + new Vector3(-3f, 1f, 0f), cam.position, 0.2f);
	}

	[Fact]
	public void HeartsFaceTheCamera()
	{
		Frames(20, "right");
		// Each heart's forward axis should point back along the camera's view.
		Vector3 back = Camera.main.transform.rotation * -Vector3.forward;
		foreach (var heart in Engine.objects.Where(o => o.name == "Heart"))
			Near(back, heart.transform.rotation * Vector3.forward, 0.01f);
	}

	[Fact]
	public void HeartsBeatAbout85TimesAMinute()
	{
		var screen = GameObject.Find("Heart Beat").GetComponent<GUITexture>();
		var material = GameObject.Find("Heart").renderer.material;
		// One frame runs first, so Awake and Start have run before any texture is read.
		Frames(1, "right");
		int[] beats = new int[2];
		// Counts heart0-to-heart1 changes on the overlay and on the first heart's material over
		// 3000 frames, which is 60 s.
		for (int i = 0; i < 3000; i++) // a minute circling
		{
			var was = new[] { screen.texture.name, material.GetTexture("_MainTex").name };
			Frames(1, "right");
			if (was[0] == "heart0" && screen.texture.name == "heart1")
				beats[0]++;
			if (was[1] == "heart0" && material.GetTexture("_MainTex").name == "heart1")
				beats[1]++;
		}
		Assert.All(beats, b => Assert.InRange(b, 80, 90));
	}
}
