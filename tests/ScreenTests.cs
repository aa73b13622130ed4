/*
 * Taps through the menu, themes, options and credits screens by object name. It checks which
 * objects show, what settings are saved, and the scene and link lines each step prints.
 */
using UnityEngine;
using Xunit;

public class ScreenTests
{
	[Fact]
	public void MenuNavigatesThroughModesAndDifficulties()
	{
		Game.Start();
		// The 6 s wait lets the first entrance animation finish before any tap counts.
		Game.Play("wait 6\ntap menuBack\nwait 2");
		Assert.True(Game.On("menuPlay"));
		Game.Play("tap menuPlay\nwait 2");
		Assert.True(Game.On("menuOnePlayer") && Game.On("menuTwoPlayers") && Game.On("menuBack"));
		Assert.False(Game.On("menuPlay"));
		Game.Play("tap menuOnePlayer\nwait 2");
		Assert.True(Game.On("menuEasy") && Game.On("menuMedium") && Game.On("menuHard"));
		Assert.False(Game.On("menuOnePlayer"));
		Game.Play("tap menuBack\nwait 2");
		Assert.True(Game.On("menuOnePlayer") && Game.On("menuTwoPlayers"));
		Assert.False(Game.On("menuEasy"));
		Game.Play("tap menuBack\nwait 2");
		Assert.True(Game.On("menuPlay") && Game.On("menuThemes") && Game.On("menuOptions"));
		Assert.False(Game.On("menuOnePlayer") || Game.On("menuBack"));

		// a second visit animates everything in at once
		Game.Play("tap menuOptions\nwait 2\ntap optionsBack\nwait 0.9");
		Assert.True(Game.Find("letter8").transform.position.z < 0f);
		Game.Play("wait 1");
		// A back press on the top menu quits and plays the backward sound.
		Assert.EndsWith("quit\n", Game.Play("back\nwait 1").Replace("\r", ""));
		Assert.True(Game.Playing("audioMenuBackward"));
	}

	[Fact]
	public void ThemePickSavesAndShowsThePalette()
	{
		Game.Start();
		Game.Play("wait 6\ntap menuThemes\nwait 2");
		GameObject oldSelector = Game.Find("menuSelector(Clone)");
		// Tapping the theme already chosen plays no palette sound. Sounds are numbered from 1, so
		// theme 5 plays the sixth.
		Game.Play("tap theme0\nwait 1");
		Assert.Equal(0, _GLOBAL.colorNum);
		Assert.False(Game.Playing("audioPaletteSelect01"));

		Game.Play("tap theme5\nwait 1");
		Assert.True(Game.Playing("audioPaletteSelect06"));
		Assert.Equal(5, _GLOBAL.colorNum);
		Assert.Equal(_GLOBAL.primaryColour[5], _GLOBAL.color[2]);
		Assert.Equal("BLUE", Game.Find("currentThemeName").GetComponent<TextMesh>().text);
		// The old selector is destroyed and a new one is placed over the chosen swatch.
		Assert.True(oldSelector == null);
		Vector3 selector = Game.Find("menuSelector(Clone)").transform.position;
		Assert.Equal(Game.Find("theme5").transform.position.x, selector.x);
		Assert.Equal(Game.Find("theme5").transform.position.y, selector.y);
		Assert.Contains("level 01_Menu", Game.Play("back\nwait 1"));

		// Restarting with the saved settings keeps theme 5.
		Game.Start(Game.Settings().Split('\n'));
		Game.Play("wait 2");
		Assert.Equal(_GLOBAL.white[5], _GLOBAL.color[0]);
	}

	[Fact]
	public void ThemeNameFadesInFromTheOffColour()
	{
		Game.Start();
		Game.Play("wait 6\ntap menuThemes\nwait 2");
		// The name starts in the previous palette's colour 2 and reaches the new theme's white
		// within 0.83 s.
		Color offColour = _GLOBAL.color[2];
		Game.Play("tap theme3\nwait 0.33");
		Renderer name = Game.Find("currentThemeName").GetComponent<Renderer>();
		Assert.True(Game.Near(offColour, name.material.color));
		Game.Play("wait 0.5");
		Assert.True(Game.Near(_GLOBAL.white[3], name.material.color));
		Assert.Contains("level 01_Menu", Game.Play("tap themesBack\nwait 1"));
	}

	[Fact]
	public void OptionsToggleSoundAndOpenTheirScreens()
	{
		Game.Start();
		// The first tap mutes the sound and saves MusicIsOn=1; the second unmutes it and saves 0.
		Game.Play("wait 6\ntap menuOptions\nwait 2\ntap optionsSound\nwait 1");
		Assert.True(Game.Find("musicMainMenu").GetComponent<AudioSource>().mute);
		Assert.False(Game.On("optionsSoundOn"));
		Assert.Contains("MusicIsOn=1", Game.Settings());
		Game.Play("tap optionsSound\nwait 1");
		Assert.False(Game.Find("musicMainMenu").GetComponent<AudioSource>().mute);
		Assert.True(Game.On("optionsSoundOn") && Game.Playing("audioMenuForward"));
		Assert.Contains("MusicIsOn=0", Game.Settings());

		// One chain of taps covers the rate link, credits, a back press, options and tutorial; the
		// scene lines must appear in exactly this order.
		string output = Game.Play("tap optionsRate\nwait 2\ntap optionsCredits\nwait 2\nback\nwait 2\ntap optionsBack\nwait 2\ntap menuOptions\nwait 2\ntap optionsTutorial\nwait 2");
		Assert.Contains("open https://play.google.com/store/apps/details?id=YOUR_PACKAGE_NAME&hl=en\nlevel 04_Options\nlevel 06_Credits\nlevel 04_Options\nlevel 01_Menu\nlevel 04_Options\nlevel 05_Tutorial", output.Replace("\r", ""));
		Assert.Contains("Tutorial State=1", Game.Settings());

		Game.Start();
		Application.platform = RuntimePlatform.IPhonePlayer;
		Assert.Matches("open https://itunes.apple.com/us/app/[a-z]+/idYOUR_APP_ID", Game.Play("wait 11\ntap menuOptions\nwait 2\ntap optionsRate\nwait 2"));
	}

	[Fact]
	public void CreditsOpenTheirLinksAndGoBack()
	{
		Game.Start();
		// Each credit link prints an open line, and back returns to options.
		string output = Game.Play("wait 6\ntap menuOptions\nwait 2\ntap optionsCredits\nwait 2\ntap creditsLinkOne\ntap creditsLinkTwo\ntap creditsBack\nwait 2");
		Assert.Contains("open http://www.twitter.com/example_creator_one\nopen http://www.twitter.com/example_creator_two\nlevel 04_Options", output.Replace("\r", ""));
	}
}
