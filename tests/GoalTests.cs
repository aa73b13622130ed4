/*
 * Drives the two-player game through the Game harness to check goals end to end. It covers a first
 * goal and its sound, glitch, shake, colour and scale reactions, then the game-over screen, the
 * replay that keeps the score, and how long a scored goal stays flagged. It also checks how the
 * saved "Rate Popup" counter decides when the rating scene appears after a game over. Each test
 * starts its own game and fires shots at the cube's current x. It then waits on GoalControl flags
 * or reads the scene-load lines that Game.Play returns.
 */
using UnityEngine;
using Xunit;

public class GoalTests
{
	[Fact]
	public void FiveHitsOnAGoalEndTheGame()
	{
		Game.StartGame("tap menuTwoPlayers");
		GameObject top = Game.Find("goalTop");
		GoalControl goal = top.GetComponent<GoalControl>();
		// Shots stop at 40 so a run that never scores fails on the assert below instead of
		// looping; after each shot the test waits up to half a second for the flag.
		for (int shot = 0; shot < 40 && !goal.goalScored; shot++)
		{
			Game.ShootAt(Game.Find("Cube").transform.position.x);
			Game.Until(() => goal.goalScored, 0.5f);
		}
		Assert.True(goal.goalScored);
		bool horn = false;
		// Any one of the five numbered goal sounds is enough, so the checks are OR-ed together.
		for (int i = 1; i <= 5; i++)
		{
			horn |= Game.Playing("audioGoal0" + i);
		}
		Assert.True(horn);
		Assert.True(Camera.main.GetComponent<Kino.AnalogGlitch>().enabled);
		// The position is sampled before and after a 0.1 s wait; a jump of more than 0.3 in that
		// time is taken as the hit shake.
		float x = top.transform.position.x;
		Game.Play("wait 0.1");
		Assert.True(System.Math.Abs(top.transform.position.x - x) > 0.3f);
		Assert.NotEqual(_GLOBAL.color[0], top.GetComponent<Renderer>().material.color);
		Game.Play("wait 2");
		// Two seconds after the hit the goal's width must have settled at 1.45, compared to three
		// decimals.
		Assert.Equal(1.45f, top.transform.localScale.x, 3);

		Assert.True(Game.ShootUntilGameOver());
		Assert.True(Game.Playing("audioGameOver") && Game.Playing("musicGameOver"));
		Assert.False(Game.Playing("musicHecticube"));
		Assert.Equal(1.6f, Game.Find("Cube").GetComponent<Rigidbody>().drag);
		// The bottom player scored on the top goal, so the bottom text shows one win and the top
		// none; the second game at the end takes it to two.
		Assert.Equal("1 WIN", Game.Find("endTextBottom(Clone)").GetComponent<TextMesh>().text);
		Assert.Equal("0 WINS", Game.Find("endTextTop(Clone)").GetComponent<TextMesh>().text);
		Game.Play("wait 2.1");
		Assert.False(top.GetComponent<Renderer>().enabled);
		Assert.False(Game.Find("goalBottom").GetComponent<Collider>().enabled);
		Game.Play("tap touchRegionBottom");
		Assert.Null(Game.Find("ShotPlayerOne(Clone)"));
		// A tap on the bottom region after the game ends fires no shot, and the output must end
		// with two loads of the game scene.
		Assert.EndsWith("level 02_Game\nlevel 02_Game\n", Game.Play("wait 1.5").Replace("\r", ""));
		Assert.Contains("PlayerOneScore=1", Game.Settings());
		Assert.True(Game.ShootUntilGameOver());
		Assert.Equal("2 WINS", Game.Find("endTextBottom(Clone)").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void GoalsTurnAtTheirLimits()
	{
		Game.StartGame("tap menuTwoPlayers");
		Transform top = Game.Find("goalTop").transform;
		float least = 0f;
		for (int i = 0; i < 300; i++)
		{
			least = System.Math.Min(least, top.position.x);
			Game.Play("wait 0.017");
		}
		Assert.True(least < -1.5f && least > -2.5f);
		Assert.True(top.position.x > least + 1f);
	}

	[Fact]
	public void AScoredGoalStaysImmuneThroughItsImmunityTime()
	{
		Game.StartGame("tap menuTwoPlayers");
		GoalControl goal = Game.Find("goalTop").GetComponent<GoalControl>();
		for (int shot = 0; shot < 40 && !goal.goalScored; shot++)
		{
			Game.ShootAt(Game.Find("Cube").transform.position.x);
			Game.Until(() => goal.goalScored, 0.5f);
		}
		// The flag is still set 2.6 s after the goal and cleared by 3.1 s, which bounds the
		// immunity time between them.
		Game.Play("wait 2.6");
		Assert.True(goal.goalScored);
		Game.Play("wait 0.5");
		Assert.False(goal.goalScored);
	}

	[Fact]
	public void EveryThirdGameOverAsksForARating()
	{
		// The counter starts at 1 and becomes 2 after the first game over with no prompt. The
		// second game over opens the rating scene, and "later" resets it to 0.
		Game.StartGame("tap menuTwoPlayers", "First Time Load=1", "Tutorial State=1", "Rate Popup=1");
		Game.ShootUntilGameOver();
		Assert.EndsWith("level 02_Game\n", Game.Play("wait 4").Replace("\r", ""));
		Assert.Contains("Rate Popup=2", Game.Settings());
		Game.ShootUntilGameOver();
		Assert.EndsWith("level 07_RateTheGame\n", Game.Play("wait 4").Replace("\r", ""));
		Assert.Contains("on Google Play", Game.Find("rateText0").GetComponent<TextMesh>().text);
		Assert.EndsWith("level 02_Game\n", Game.Play("wait 1\ntap rateLater\nwait 1").Replace("\r", ""));
		Assert.Contains("Rate Popup=0", Game.Settings());
	}

	[Fact]
	public void AnsweringTheRatingForGoodEndsThePrompt()
	{
		Game.StartGame("tap menuTwoPlayers", "First Time Load=1", "Tutorial State=1", "Rate Popup=2");
		Game.ShootUntilGameOver();
		// Answering "never" stores -1, after which a game over goes straight back to the game
		// scene.
		Game.Play("wait 4\nwait 1\ntap rateNever\nwait 1");
		Assert.Contains("Rate Popup=-1", Game.Settings());
		Game.ShootUntilGameOver();
		Assert.EndsWith("level 02_Game\nlevel 02_Game\n", Game.Play("wait 4").Replace("\r", ""));

		Game.StartGame("tap menuTwoPlayers", "First Time Load=1", "Tutorial State=1", "Rate Popup=2");
		// The platform is switched to iPhone so the rating text and the link opened by "rate now"
		// change; that answer also stores -1.
		Application.platform = RuntimePlatform.IPhonePlayer;
		Game.ShootUntilGameOver();
		Game.Play("wait 4\nwait 1");
		Assert.Contains("on the App Store", Game.Find("rateText0").GetComponent<TextMesh>().text);
		string output = Game.Play("tap rateNow\nwait 1").Replace("\r", "");
		Assert.Matches("open https://itunes.apple.com/us/app/[a-z]+/idYOUR_APP_STORE_ID[^\n]*\nlevel 02_Game\n$", output);
		Assert.Contains("Rate Popup=-1", Game.Settings());
	}
}
