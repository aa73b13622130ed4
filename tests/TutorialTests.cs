/*
 * Plays through the tutorial scene that the two-player button opens on a first launch. It checks
 * that each numbered dialogue appears in turn only after its step is done, and how the tutorial
 * exits afterwards.
 */
using UnityEngine;
using Xunit;

public class TutorialTests
{
	// The dialogue shown now; the ones before it are gone
	static void Showing(int dialogue)
	{
		Assert.True(Game.On("dialogue" + dialogue));
		// Only the dialogue just before the shown one is checked for removal.
		Assert.Null(Game.Find("dialogue" + (dialogue - 1)));
	}

	static void HitAGoal()
	{
		GoalControl top = Game.Find("goalTop").GetComponent<GoalControl>();
		GoalControl bottom = Game.Find("goalBottom").GetComponent<GoalControl>();
		// Shooting stops once either goal raises its tutorial flag or after 40 shots.
		for (int shot = 0; shot < 40 && !top.notifyTutorial && !bottom.notifyTutorial; shot++)
		{
			Game.ShootAt(Game.Find("Cube").transform.position.x);
			Game.Play("wait 0.5");
		}
	}

	[Fact]
	public void TheTutorialWalksThroughItsStepsThenStartsTheGame()
	{
		Game.Start();
		Game.Play("wait 6\ntap menuPlay\nwait 2\ntap menuTwoPlayers\nwait 2");
		Assert.Equal("05_Tutorial", Application.loadedLevelName);
		Assert.True(Game.On("dialogue0"));
		Assert.False(Game.On("dialogue1"));
		Assert.False(Game.Find("touchRegionBottom").GetComponent<Collider>().enabled);
		Game.Play("wait 3");
		Showing(1);
		// Four taps are not enough to leave step 1; the fifth tap advances it.
		for (int shot = 0; shot < 4; shot++)
		{
			Game.Play("tap touchRegionBottom\nwait 0.2");
		}
		Game.Play("wait 1.5");
		Showing(1);
		Game.Play("tap touchRegionBottom\nwait 1.5");
		Showing(2);
		// A 1.2 s hold fires a charged shot and moves on to step 3, where the cube stays hidden
		// until step 4.
		Game.Play("hold touchRegionBottom 1.2\nwait 1.5");
		Showing(3);
		Assert.False(Game.On("Cube"));
		Game.Play("wait 5.5");
		Showing(4);
		Assert.True(Game.On("Cube") && Game.On("cubeTrailOne") && Game.On("goalTop") && Game.On("goalBottom"));
		Assert.True(Game.Find("Cube").GetComponent<Collider>().enabled && Game.Find("goalTop").GetComponent<Collider>().enabled);
		Game.Play("wait 3");
		Showing(4);
		HitAGoal();
		Game.Play("wait 1.5");
		Showing(5);
		Game.Play("wait 7");
		Showing(6);
		Game.Play("wait 5");
		Showing(7);
		Assert.True(Game.Find("pauseRegion").GetComponent<Collider>().enabled);
		// Step 7 waits through a pause; resuming moves on to step 8 and turns the AI on.
		Game.Play("tap pauseRegion\nwait 1");
		Showing(7);
		Game.Play("tap buttonResume\nwait 1.5");
		Showing(8);
		Assert.True(Game.Find("02_GameManager").GetComponent<AIController>().enabled);
		Game.Play("wait 7");
		Assert.Null(Game.Find("dialogue8"));

		Assert.True(Game.ShootUntilGameOver());
		// Either side may win, so only one WIN and one LOSE are required.
		string[] texts = { Game.Find("endTextBottom(Clone)").GetComponent<TextMesh>().text, Game.Find("endTextTop(Clone)").GetComponent<TextMesh>().text };
		Assert.Contains("WIN", texts);
		Assert.Contains("LOSE", texts);
		Assert.EndsWith("level 02_Game\n", Game.Play("wait 4").Replace("\r", ""));
		Assert.Contains("Tutorial State=1", Game.Settings());
	}

	[Fact]
	public void AReplayThatEndsEarlyFinishesItsLastStepsThenGoesToTheMenu()
	{
		// On a replay from options with the tutorial already done, a game over at step 4 jumps to
		// dialogue 8. The tutorial scene then reloads and the menu follows.
		Game.Start("First Time Load=1", "Tutorial State=1");
		Game.Play("wait 6\ntap menuOptions\nwait 2\ntap optionsTutorial\nwait 4");
		for (int shot = 0; shot < 5; shot++)
		{
			Game.Play("tap touchRegionBottom\nwait 0.2");
		}
		Game.Play("wait 1.5\nhold touchRegionBottom 1.2\nwait 7");
		Showing(4);
		Assert.True(Game.ShootUntilGameOver());
		Game.Play("wait 1.5");
		Assert.True(Game.On("dialogue8"));
		Assert.EndsWith("level 05_Tutorial\n", Game.Play("wait 4").Replace("\r", ""));
		Assert.EndsWith("level 01_Menu\n", Game.Play("wait 4").Replace("\r", ""));
	}

	[Fact]
	public void ThePauseScreensMainMenuButtonLeavesTheTutorial()
	{
		Game.Start();
		Game.Play("wait 6\ntap menuPlay\nwait 2\ntap menuTwoPlayers\nwait 5");
		for (int shot = 0; shot < 5; shot++)
		{
			Game.Play("tap touchRegionBottom\nwait 0.2");
		}
		Game.Play("wait 1.5\nhold touchRegionBottom 1.2\nwait 7");
		HitAGoal();
		// 18.5 s after the goal the tutorial is at step 7, and the pause menu's main-menu button
		// leaves it with the back-to-menu sound.
		Game.Play("wait 18.5");
		Showing(7);
		Assert.EndsWith("level 01_Menu\n", Game.Play("tap pauseRegion\ntap buttonMainMenu\nwait 1").Replace("\r", ""));
		Assert.True(Game.Playing("audioBackToMenu"));
		Assert.False(Game.Playing("audioGameOverTransition"));
	}
}
