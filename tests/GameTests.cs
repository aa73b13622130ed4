/*
 * Plays the game end to end through the Game helper: each test starts a fresh run, picks a mode
 * from the menu, drives touches with scripted input lines and then checks the scene's objects,
 * components and the scripts' static settings. The tests cover choosing a mode and the tutorial
 * detour, spawning, charging and aiming shots, explosions and their sound, the cube's knockback,
 * the camera following and shaking, and the cube's spin and wall push. Game.StartGame comes first
 * in each test because it puts the scripts' static fields back before the run.
 */
using UnityEngine;
using Xunit;

public class GameTests
{
	static GameObject Manager()
	{
		return Game.Find("02_GameManager");
	}

	[Fact]
	public void MenuStartsTheChosenGame()
	{
		Game.StartGame("tap menuTwoPlayers");
		Assert.Equal(1, _GLOBAL.modeSelect);
		Assert.Equal("02_Game", Application.loadedLevelName);
		Assert.False(Manager().GetComponent<AIController>().enabled);
		Assert.True(Game.Find("touchRegionTop").GetComponent<Collider>().enabled);

		Game.StartGame("tap menuOnePlayer\nwait 2\ntap menuHard");
		Assert.Equal(0, _GLOBAL.modeSelect);
		Assert.Equal("02_Game", Application.loadedLevelName);
		AIController ai = Manager().GetComponent<AIController>();
		Assert.True(ai.enabled);
		Assert.Equal(_GLOBAL.difficultyHard[0], ai.nextShotTimeMin);
		Assert.Equal(_GLOBAL.difficultyHard[1], ai.nextShotTimeMax);
		Assert.False(Game.Find("touchRegionTop").GetComponent<Collider>().enabled);

		// Only First Time Load=1 is given, so Tutorial State=1 from the default settings is
		// missing and the run lands in the tutorial level instead of the game.
		Game.StartGame("tap menuOnePlayer\nwait 2\ntap menuEasy", "First Time Load=1");
		Assert.Equal("05_Tutorial", Application.loadedLevelName);
	}

	[Fact]
	public void ShotsSpawnOnTheRowChargeAndFire()
	{
		Game.StartGame("tap menuTwoPlayers");
		Game.Play("hold touchRegionBottom 0.5");
		Assert.True(Game.Playing("musicHecticube") && Game.Playing("audioGameStart"));
		GameObject shot = Game.Find("ShotPlayerOne(Clone)");
		Assert.Equal(9f, shot.GetComponent<Rigidbody>().velocity.y, 3);
		Assert.Equal("Shot", shot.tag);

		Game.Play("wait 3\nhold touchRegionTop 1.2");
		shot = Game.Find("ShotPlayerTwo(Clone)");
		Assert.Equal("ShotCharged", shot.tag);
		Assert.Equal(2.7f, shot.transform.localScale.x);
		Assert.Equal(5f, shot.GetComponent<Rigidbody>().mass);
		Assert.Equal(-12f, shot.GetComponent<Rigidbody>().velocity.y, 3);
		// Checked again after 0.1 s, which shows that the charged shot keeps its speed of 12
		// downward.
		Game.Play("wait 0.1");
		Assert.Equal(-12f, shot.GetComponent<Rigidbody>().velocity.y, 3);

		// dragging past the side moves the held shot to the spawn limit and tilts it
		Game.Play("wait 3");
		// The drag goes to x -3.4 but the shot stops at -2.7, so the asserts check the limit and
		// not the touch point.
		Game.Play("drag touchRegionBottom -3.4 0 0.3");
		shot = Game.Find("ShotPlayerOne(Clone)");
		Assert.Equal(-2.7f, shot.transform.position.x, 3);
		Assert.Equal(-4.5f, shot.transform.position.y, 1);
		Assert.True(shot.GetComponent<Rigidbody>().velocity.x < 0f);

		// a touch that the phone cancels lets go of the shot it held
		Game.Play("wait 3");
		Touch touch = new Touch();
		// The screen point of the bottom region's centre, so the touch lands inside that region.
		touch.position = Camera.main.WorldToScreenPoint(Game.Find("touchRegionBottom").transform.position);
		foreach (TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Stationary, TouchPhase.Canceled })
		{
			touch.phase = phase;
			Input.touches.Add(touch);
			// Each phase is given for one frame, then cleared, so Began, Stationary and Canceled
			// each come once in order.
			Game.Play("wait 0.017");
			Input.touches.Clear();
		}
		// An upward speed of 9, as for the plain shot, shows the canceled hold let the shot go.
		Assert.Equal(9f, Game.Find("ShotPlayerOne(Clone)").GetComponent<Rigidbody>().velocity.y, 3);
	}

	[Fact]
	public void ShotsBreakOnWallsWithAnExplosionThatGrowsAndGoes()
	{
		Game.StartGame("tap menuTwoPlayers");
		Game.ShootAt(2.5f);
		GameObject shot = Game.Find("ShotPlayerOne(Clone)");
		Assert.True(Game.Until(() => !shot.GetComponent<Renderer>().enabled, 2f));
		GameObject explosion = Game.Find("Explosion(Clone)");
		Game.Play("wait 0.017");
		Assert.True(explosion.transform.localScale.x < 1f);
		Assert.True(explosion.GetComponent<AudioSource>().isPlaying);
		Game.Play("wait 1.2");
		// Both compare equal to null once destroyed, since the stub's Object equality counts dead
		// objects as null.
		Assert.True(shot == null && explosion == null);

		// a charged shot goes on through the cube, and breaks on the wall
		Game.Play("hold touchRegionBottom 1.2\nwait 0.4");
		shot = Game.Find("ShotPlayerOne(Clone)");
		// After 0.4 s the cube has been pushed above y 1 while the shot is still drawn, so the
		// shot went on past it.
		Assert.True(Game.Find("Cube").transform.position.y > 1f);
		Assert.True(shot.GetComponent<Renderer>().enabled);
		Game.Play("wait 1");
		Assert.False(shot.GetComponent<Renderer>().enabled);
	}

	[Fact]
	public void ShotsAndExplosionsAreSilentWhileSoundIsOff()
	{
		// With MusicIsOn=1 in the settings, the asserts expect the shot and explosion sounds not
		// to play.
		Game.StartGame("tap menuTwoPlayers", "First Time Load=1", "Tutorial State=1", "MusicIsOn=1");
		Game.ShootAt(2.5f);
		Assert.False(Game.Find("ShotPlayerOne(Clone)").GetComponent<AudioSource>().isPlaying);
		Assert.True(Game.Until(() => Game.Find("Explosion(Clone)") != null, 2f));
		Assert.False(Game.Find("Explosion(Clone)").GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void ShotsKnockTheCubeWhichTheCameraFollows()
	{
		Game.StartGame("tap menuTwoPlayers");
		GameObject cube = Game.Find("Cube");
		Game.ShootAt(0f);
		Game.Play("wait 0.6");
		Assert.True(cube.GetComponent<Rigidbody>().velocity.y > 3f);
		Vector3 camera = Camera.main.transform.position;
		// The camera follows at one eighth of the cube's position on x and y.
		Assert.Equal(cube.transform.position.x / 8f, camera.x, 3);
		Assert.Equal(cube.transform.position.y / 8f, camera.y, 3);
	}

	[Fact]
	public void ChargedHitsShakeTheCameraWithTheGlitchOn()
	{
		Game.StartGame("tap menuTwoPlayers");
		Game.Play("hold touchRegionBottom 1.2\nwait 0.45");
		Assert.True(Camera.main.GetComponent<Kino.AnalogGlitch>().enabled);
		Assert.True(Game.Until(() => !Camera.main.GetComponent<Kino.AnalogGlitch>().enabled, 5f));
		// Once the glitch is off, the camera is back at z -10.
		Assert.Equal(-10f, Camera.main.transform.position.z);
	}

	[Fact]
	public void TheCubeIsPushedOffWallsAndCurvesWithItsSpin()
	{
		Game.StartGame("tap menuTwoPlayers");
		Rigidbody cube = Game.Find("Cube").GetComponent<Rigidbody>();
		// the engine's physics would give it this spin off a glancing hit
		cube.angularVelocity = new Vector3(0f, 0f, 7f);
		cube.velocity = new Vector3(4f, 0f, 0f);
		Game.Play("wait 0.1");
		// A spin of 7 about z with a speed of 4 on x must bend the path upward within 0.1 s.
		Assert.True(cube.velocity.y > 0.1f);

		cube.angularVelocity = Vector3.zero;
		// At rest at x -3.05, the cube must be pushed back to the right within 0.1 s.
		cube.transform.position = new Vector3(-3.05f, 0f, 0f);
		cube.velocity = Vector3.zero;
		Game.Play("wait 0.1");
		Assert.True(cube.velocity.x > 0.05f);
	}
}
