/*
 * Checks play-time rules: the easy computer player's firing row, speeds and timing, its use of a
 * full powerup bar, the player's bar filling from shots and being spent by a drag, and pausing.
 * The tests step the game in 0.017 s waits and read positions, velocities and printed output after
 * each step.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PlayTests
{
	[Fact]
	public void TheComputerShootsFromItsRowOnceTheGameStarts()
	{
		Game.StartGame("tap menuOnePlayer\nwait 2\ntap menuEasy");
		Game.Play("wait 2");
		// The computer does not fire until player one's first tap starts the game.
		Assert.Null(Game.Find("ShotPlayerTwo(Clone)"));
		Game.Play("tap touchRegionBottom");
		HashSet<GameObject> spawned = new HashSet<GameObject>();
		HashSet<GameObject> fired = new HashSet<GameObject>();
		List<float> gaps = new List<float>();
		float lastFired = -1f;
		bool normal = false;
		bool charged = false;
		// 1200 frames of 0.017 s is about 20 s of play. Each player-two shot is checked once when
		// first seen and once when it first moves.
		for (int frame = 0; frame < 1200; frame++)
		{
			foreach (string tag in new[] { "Shot", "ShotCharged" })
			{
				foreach (GameObject shot in GameObject.FindGameObjectsWithTag(tag))
				{
					float speed = shot.GetComponent<Rigidbody>().velocity.y;
					if (shot.name != "ShotPlayerTwo(Clone)")
					{
						continue;
					}
					if (spawned.Add(shot))
					{
						// A new shot appears at y 4.5, within 0.6 of the cube's x.
						Assert.Equal(4.5f, shot.transform.position.y, 3);
						Assert.True(System.Math.Abs(shot.transform.position.x - Game.Find("Cube").transform.position.x) <= 0.6f);
						// The first gap is measured from the -1 start value, so the range check
						// below skips it.
						gaps.Add(Time.time - lastFired);
					}
					// they fly down the screen, toward player one
					Assert.True(speed <= 0f);
					if (speed != 0f && fired.Add(shot))
					{
						// A shot is first seen moving one frame after it was fired, so the firing
						// time is set back one 60 Hz frame.
						lastFired = Time.time - 1f / 60f;
					}
					// -9 is the normal shot speed and -12 the charged one.
					normal |= speed == -9f;
					charged |= speed == -12f && tag == "ShotCharged";
				}
			}
			Game.Play("wait 0.017");
		}
		Assert.True(normal && charged);
		Assert.True(gaps.Count > 3);
		foreach (float gap in gaps.GetRange(1, gaps.Count - 1))
		{
			// The 0.02 s slack on the easy minimum and maximum covers the frame stepping.
			Assert.InRange(gap, _GLOBAL.difficultyEasy[0] - 0.02f, _GLOBAL.difficultyEasy[1] + 0.02f);
		}
	}

	[Fact]
	public void TheComputerSpendsAFullBarWithinASecond()
	{
		Game.StartGame("tap menuOnePlayer\nwait 2\ntap menuEasy");
		Transform bar = Game.Find("powerupBarTwo").transform;
		// as its shots would have brought it in
		bar.position = new Vector3(0f, bar.position.y, bar.position.z);
		// Nothing is chosen within 0.45 s, a powerup is chosen within the next 0.6 s, and the bar
		// then drains to 7.2 or beyond within 4 s.
		Game.Play("wait 0.45");
		Assert.DoesNotContain("Powerup Selected", Game.Play(""));
		Assert.True(Game.Until(() => Game.Play("").Contains("Powerup Selected"), 0.6f));
		Assert.True(Game.Until(() => bar.position.x >= 7.2f, 4f));
	}

	[Fact]
	public void ShotsFillThePowerupBarWhichADragSpends()
	{
		Game.StartGame("tap menuTwoPlayers");
		Transform bar = Game.Find("powerupBarOne").transform;
		Transform goal = Game.Find("goalTop").transform;
		Game.ShootAt(-2.9f);
		Game.Play("wait 1.5");
		// After one scoring shot the bar sits at -7.1.
		Assert.Equal(-7.1f, bar.position.x, 3);
		for (int shot = 0; shot < 40 && bar.position.x < 0f; shot++)
		{
			float x = goal.position.x;
			Game.Play("wait 0.017");
			// The shot leads the goal by its one-frame movement times 70, clamped to ±1.7. For
			// example, a goal at 0.5 that moved +0.01 gives an aim of 1.2.
			float aim = System.Math.Clamp(goal.position.x + (goal.position.x - x) * 70f, -1.7f, 1.7f);
			Game.ShootAt(aim);
			Game.Play("wait 1.2");
			// The bar moves from -7.1 in steps of 0.1 until it stops at 0. The two modulo tests
			// accept a remainder near 0 or near 0.1 from float error.
			Assert.True(bar.position.x == 0f || System.Math.Abs((bar.position.x + 7.1f) % 0.1f) < 0.01f || System.Math.Abs((bar.position.x + 7.1f) % 0.1f - 0.1f) < 0.01f);
		}
		Assert.Equal(0f, bar.position.x);
		Assert.True(Game.Playing("audioPowerupBarFull"));
		Color flash = bar.GetComponent<Renderer>().material.color;
		Game.Play("wait 0.05");
		Assert.NotEqual(flash, bar.GetComponent<Renderer>().material.color);

		// A hold leaves a full bar untouched; a 2.5 upward drag spends it on powerup 1 or 2.
		Game.Play("hold touchRegionBottom 0.5");
		Assert.Equal(0f, bar.position.x);
		string output = Game.Play("drag touchRegionBottom 0 2.5 0.5");
		Assert.Matches("Powerup Selected = [12]\\.", output);
		Assert.True(Game.Playing("audioPowerupActivated"));
		Assert.True(Game.Until(() => bar.position.x <= -7.2f, 4f));
		Game.Play("wait 2");
		Game.ShootAt(-2.9f);
		Game.Play("wait 1.5");
		Assert.Equal(-7.1f, bar.position.x, 3);
	}

	[Fact]
	public void PauseStopsTimeAndSoundAndResumeBringsThemBack()
	{
		Game.StartGame("tap menuOnePlayer\nwait 2\ntap menuEasy");
		AIController ai = Game.Find("02_GameManager").GetComponent<AIController>();
		Game.Play("tap touchRegionBottom\nwait 1\ntap pauseRegion");
		string[] shown = { "pauseFilter", "pausedText0", "pausedText1", "pausedText2", "buttonResume", "buttonMainMenu" };
		// While paused, time scale is 0, so the cube stays still and the AI is off.
		Assert.Equal(0f, Time.timeScale);
		Assert.All(shown, name => Assert.True(Game.On(name)));
		Assert.True(Game.Find("buttonResume").GetComponent<Collider>().enabled);
		Assert.False(Game.Playing("musicHecticube"));
		Assert.False(ai.enabled);
		Vector3 cube = Game.Find("Cube").transform.position;
		Game.Play("wait 1");
		Assert.Equal(cube, Game.Find("Cube").transform.position);
		// A back press while paused ends on the game scene, whereas during play it ends on the
		// menu, as checked at the end.
		Assert.EndsWith("level 02_Game\n", Game.Play("back\nwait 1").Replace("\r", ""));

		Game.Play("tap buttonResume");
		Assert.Equal(1f, Time.timeScale);
		Assert.All(shown, name => Assert.False(Game.On(name)));
		Assert.True(Game.Playing("musicHecticube") && ai.enabled);
		Assert.False(Game.Playing("audioGameOver"));

		Assert.EndsWith("level 01_Menu\n", Game.Play("wait 1\ntap pauseRegion\ntap buttonMainMenu\nwait 1").Replace("\r", ""));
		// Leaving through the pause menu restores the time scale to 1.
		Assert.Equal(1f, Time.timeScale);
		Game.StartGame("tap menuTwoPlayers");
		Assert.EndsWith("level 01_Menu\n", Game.Play("back\nwait 1").Replace("\r", ""));
	}
}
