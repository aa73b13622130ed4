/*
 * Starts the app either with no saved settings or with some preset, and checks the load and menu
 * scenes, the menu's entrance animation, and which settings are written or restored.
 */
using UnityEngine;
using Xunit;

public class LaunchTests
{
	[Fact]
	public void FirstLaunchSavesDefaultsAndAnimatesTheMenuIn()
	{
		Game.Start();
		// Within the first second only the load scene is reported; the menu follows within the
		// next 0.4 s.
		Assert.Equal("level 00_Load\n", Game.Play("wait 1").Replace("\r", ""));
		Game.Play("wait 0.15");
		Assert.EndsWith("level 01_Menu\n", Game.Play("wait 0.25").Replace("\r", ""));
		// the title letters go in one by one
		Assert.True(Game.Find("letter0").transform.position.z < 0f);
		Assert.Equal(0f, Game.Find("letter8").transform.position.z);
		Game.Play("wait 1.5");
		Assert.Equal(0f, Game.Find("menuPlay").transform.position.z);
		// A tap while the menu is still animating in is ignored, so the play submenu does not
		// appear.
		Game.Play("tap menuPlay\nwait 1");
		Assert.False(Game.On("menuOnePlayer"));

		Game.Play("wait 3");
		Assert.Equal(-1f, Game.Find("menuOptions").transform.position.z);
		Assert.True(Game.Find("musicMainMenu").GetComponent<AudioSource>().isPlaying);
		Assert.Equal(_GLOBAL.white[0], _GLOBAL.color[0]);
		Assert.False(Game.Find("musicMainMenu").GetComponent<AudioSource>().mute);
		// Once the animation has finished, the same tap opens the submenu.
		Game.Play("tap menuPlay\nwait 2");
		Assert.True(Game.On("menuOnePlayer"));
		string settings = Game.Settings();
		// A first launch writes each of these defaults.
		foreach (string line in new[] { "First Time Load=1", "Tutorial State=0", "Rate Popup=0", "Next Shot Time Max=1", "PlayerOneScore=0", "PlayerTwoScore=0" })
		{
			Assert.Contains(line, settings);
		}
	}

	[Fact]
	public void LaterLaunchKeepsTheSavedThemeAndSound()
	{
		// Colour 4 selects index 4 of every palette array, and MusicIsOn=1 leaves every source
		// tagged Audio muted.
		Game.Start("First Time Load=1", "Main Colour=4", "MusicIsOn=1");
		Game.Play("wait 2");
		Assert.Equal(4, _GLOBAL.colorNum);
		Assert.Equal(_GLOBAL.white[4], _GLOBAL.color[0]);
		Assert.Equal(_GLOBAL.playerTwoShotColourShadow[4], _GLOBAL.color[9]);
		foreach (GameObject audio in GameObject.FindGameObjectsWithTag("Audio"))
		{
			Assert.True(audio.GetComponent<AudioSource>().mute);
		}
		Assert.Contains("Main Colour=4", Game.Settings());
	}
}
