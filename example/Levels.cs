// The host's builders for the eight levels, in place of the engine's scene files: each makes the
// objects that the scripts of that level look up or are wired to, with their inspector values.
using System.Collections.Generic;
using UnityEngine;

public static class Levels
{
	public static void Register()
	{
		Engine.AddLevel("00_Load", Load);
		Engine.AddLevel("01_Menu", Menu);
		Engine.AddLevel("02_Game", () => Game(false));
		Engine.AddLevel("03_Themes", Themes);
		Engine.AddLevel("04_Options", Options);
		Engine.AddLevel("05_Tutorial", () => Game(true));
		Engine.AddLevel("06_Credits", Credits);
		Engine.AddLevel("07_RateTheGame", RateTheGame);
	}

	static GameObject Make(string name, GameObject parent, float x, float y, float z, float width = 1f, float height = 1f)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
		}
		go.transform.position = new Vector3(x, y, z);
		go.transform.localScale = new Vector3(width, height, 1f);
		return go;
	}

	static BoxCollider Box(GameObject go, bool on = true, bool trigger = false)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.enabled = on;
		box.isTrigger = trigger;
		return box;
	}

	static void Mesh(GameObject go, bool on = true)
	{
		go.AddComponent<MeshRenderer>().enabled = on;
	}

	// A shown item that the manager animates in and out
	static GameObject Item(string name, GameObject parent, float x, float y, bool tapped = false, bool on = true)
	{
		GameObject go = Make(name, parent, x, y, 0f, 3f, 1f);
		Mesh(go, on);
		go.AddComponent<AnimateOnOff>();
		if (tapped)
		{
			Box(go, on);
		}
		return go;
	}

	static void Text(GameObject go, string text)
	{
		go.AddComponent<TextMesh>().text = text;
	}

	static void Camera()
	{
		GameObject go = Make("Main Camera", null, 0f, 0f, -10f);
		go.tag = "MainCamera";
		go.AddComponent<Camera>().orthographicSize = 6.4f;
	}

	static GameObject Background(GameObject parent)
	{
		GameObject go = Make("background", parent, 0f, 0f, 1f);
		Mesh(go);
		go.AddComponent<SetColour>().colorNum = 2;
		return go;
	}

	static Color Hue(float h, float s, float v)
	{
		h = (h % 1f) * 6f;
		int i = (int)h;
		float f = h - i;
		float p = v * (1 - s);
		float q = v * (1 - s * f);
		float t = v * (1 - s * (1 - f));
		float[][] rgb = { new[] { v, t, p }, new[] { q, v, p }, new[] { p, v, t }, new[] { p, q, v }, new[] { t, p, v }, new[] { v, p, q } };
		return new Color(rgb[i][0], rgb[i][1], rgb[i][2], 1f);
	}

	static Color[] Palette(float hueShift, float s, float v)
	{
		Color[] colours = new Color[9];
		for (int i = 0; i < 9; i++)
		{
			colours[i] = Hue(i / 9f + hueShift, s, v);
		}
		return colours;
	}

	static AudioClip[] Clips(string name, int count)
	{
		AudioClip[] clips = new AudioClip[count];
		for (int i = 0; i < count; i++)
		{
			clips[i] = new AudioClip();
			clips[i].name = name + (i + 1);
		}
		return clips;
	}

	static void Load()
	{
		Camera();
		GameObject holder = Make("_GLOBAL", null, 0f, 0f, 0f);
		GameObject light = Make("mainLight", holder, 0f, 0f, 0f);
		holder.AddComponent<_GLOBAL>().mainLightGroup = light;
		holder.AddComponent<PauseAudio>();
		List<string> sounds = new List<string> { "musicMainMenu", "musicPreGame", "musicHecticube", "musicGameOver", "audioLogoAnimate", "audioMenuAppear",
			"audioMenuForward", "audioMenuBackward", "audioPlayGame", "audioBackToMenu", "audioGameStart", "audioGameOver",
			"audioGameOverTransition", "audioPowerupBarFull", "audioPowerupActivated" };
		for (int i = 1; i <= 9; i++)
		{
			if (i <= 5)
			{
				sounds.Add("audioGoal0" + i);
			}
			sounds.Add("audioPaletteSelect0" + i);
		}
		foreach (string sound in sounds)
		{
			GameObject source = Make(sound, holder, 0f, 0f, 0f);
			source.tag = "Audio";
			source.AddComponent<AudioSource>();
		}

		_00_Load_Manager manager = Make("_00_Load_Manager", null, 0f, 0f, 0f).AddComponent<_00_Load_Manager>();
		manager.setWhite = Palette(0f, 0.08f, 1f);
		manager.setWhiteShadow = Palette(0f, 0.08f, 0.7f);
		manager.setPrimaryColour = Palette(0f, 0.8f, 0.9f);
		manager.setPrimaryColourShadow = Palette(0f, 0.8f, 0.6f);
		manager.setSecondaryColour = Palette(0.15f, 0.8f, 0.9f);
		manager.setSecondaryColourShadow = Palette(0.15f, 0.8f, 0.6f);
		manager.setPlayerOneShotColour = Palette(0.4f, 0.9f, 1f);
		manager.setPlayerOneShotColourShadow = Palette(0.4f, 0.9f, 0.7f);
		manager.setPlayerTwoShotColour = Palette(0.7f, 0.9f, 1f);
		manager.setPlayerTwoShotColourShadow = Palette(0.7f, 0.9f, 0.7f);
		manager.sceneToOpen = 1;
	}

	static void Menu()
	{
		Camera();
		GameObject root = Make("_01_Menu_Manager", null, 0f, 0f, 0f);
		_01_Menu_Manager manager = root.AddComponent<_01_Menu_Manager>();
		manager.background = Background(root);
		for (int i = 0; i < manager.letters.Length; i++)
		{
			manager.letters[i] = Item("letter" + i, root, -2.4f + i * 0.6f, 4.5f);
			manager.letters[i].transform.localScale = new Vector3(0.5f, 0.8f, 1f);
		}
		string[] items = { "Play", "Themes", "Options", "OnePlayer", "TwoPlayers", "Easy", "Medium", "Hard" };
		float[] rows = { 1.5f, 0f, -1.5f, 1.5f, 0f, 1.5f, 0f, -1.5f };
		manager.menuItems = new GameObject[items.Length];
		for (int i = 0; i < items.Length; i++)
		{
			bool shown = i < 3;
			manager.menuItems[i] = Item("menu" + items[i], root, 0f, rows[i], true, shown);
			manager.menuItemIcons[i] = Item("icon" + items[i], root, -2f, rows[i], false, shown);
			manager.menuTextItems[i] = Item("text" + items[i], root, 0.5f, rows[i], false, shown);
		}
		manager.backButton = Item("menuBack", root, 0f, -4.5f, true, false);
	}

	static void Themes()
	{
		Camera();
		GameObject root = Make("_03_Themes_Manager", null, 0f, 0f, 0f);
		_03_Themes_Manager manager = root.AddComponent<_03_Themes_Manager>();
		manager.background = Background(root);
		for (int i = 0; i < 9; i++)
		{
			manager.themesItems[i] = Item("theme" + i, root, -2.2f + (i % 3) * 2.2f, 3f - (i / 3) * 2.2f, true);
			manager.themesItems[i].transform.localScale = new Vector3(1.6f, 1.6f, 1f);
		}
		manager.themesItems[9] = Item("themesBack", root, 0f, -4.5f, true);
		manager.themeNames = new string[] { "RED", "ORANGE", "YELLOW", "GREEN", "TEAL", "BLUE", "INDIGO", "VIOLET", "PINK" };
		GameObject themeName = Item("currentThemeName", root, 0f, 5.2f);
		Text(themeName, "");
		manager.currentThemeName = themeName;
		manager.screenWipePivot = Make("screenWipePivot", root, 0f, 0f, 0f);
		GameObject wipe = Make("screenWipe", manager.screenWipePivot, 0f, 0f, 0.5f, 8f, 14f);
		Mesh(wipe, false);
		wipe.AddComponent<SetColour>().colorNum = 3;
		manager.screenWipe = wipe;

		GameObject selector = Make("menuSelector", null, 0f, 0f, -0.5f);
		ExplosionAnimator animator = selector.AddComponent<ExplosionAnimator>();
		animator.innerSquare = Make("innerSquare", selector, 0f, 0f, -0.5f);
		animator.outerSquare = Make("outerSquare", selector, 0f, 0f, -0.5f);
		Mesh(animator.innerSquare);
		Mesh(animator.outerSquare);
		Engine.MakePrefab(selector);
		manager.menuSelectorPrefab = selector;
	}

	static void Options()
	{
		Camera();
		GameObject root = Make("_04_Options_Manager", null, 0f, 0f, 0f);
		_04_Options_Manager manager = root.AddComponent<_04_Options_Manager>();
		manager.background = Background(root);
		string[] items = { "optionsBack", "optionsSound", "optionsSoundOn", "optionsRate", "labelRate", "optionsTutorial", "labelTutorial", "optionsCredits", "labelCredits" };
		float[] rows = { -4.5f, 3f, 3f, 1.5f, 1.5f, 0f, 0f, -1.5f, -1.5f };
		float[] columns = { 0f, 0f, 1.5f, 0f, 2f, 0f, 2f, 0f, 2f };
		for (int i = 0; i < items.Length; i++)
		{
			bool tapped = i == 0 || i == 1 || i == 3 || i == 5 || i == 7;
			manager.optionsItems[i] = Item(items[i], root, columns[i], rows[i], tapped);
		}
		for (int i = 0; i < 4; i++)
		{
			manager.menuTextItems[i] = Item("optionsText" + i, root, -2f, 3f - i * 1.5f);
		}
	}

	static void Credits()
	{
		Camera();
		GameObject root = Make("_06_Credits_Manager", null, 0f, 0f, 0f);
		_06_Credits_Manager manager = root.AddComponent<_06_Credits_Manager>();
		manager.background = Background(root);
		manager.creditsItems[0] = Item("creditsLinkOne", root, 0f, 1.5f, true);
		manager.creditsItems[1] = Item("creditsLinkTwo", root, 0f, 0f, true);
		manager.creditsItems[2] = Item("creditsBack", root, 0f, -4.5f, true);
	}

	static void RateTheGame()
	{
		Camera();
		GameObject root = Make("_07_RateGame_Manager", null, 0f, 0f, 0f);
		_07_RateGame_Manager manager = root.AddComponent<_07_RateGame_Manager>();
		manager.background = Background(root);
		string[] items = { "rateNow", "rateLater", "rateNever", "labelRateNow", "labelRateLater", "labelRateNever" };
		for (int i = 0; i < items.Length; i++)
		{
			manager.optionsItems[i] = Item(items[i], root, i < 3 ? 0f : 2f, -1f - (i % 3) * 1.5f, i < 3);
		}
		for (int i = 0; i < 4; i++)
		{
			manager.menuTextItems[i] = Item("rateText" + i, root, 0f, 4f - i * 0.8f);
		}
		Text(manager.menuTextItems[0], "");
	}

	static GameObject Goal(string name, GameObject root, int number, float y, bool on)
	{
		GameObject goal = Make(name, root, 0f, y, 0f, 1.6f, 0.4f);
		goal.tag = "Goal";
		Box(goal, on);
		Mesh(goal, on);
		goal.AddComponent<AnimateOnOff>();
		GoalControl control = goal.AddComponent<GoalControl>();
		control.goalNumber = number;
		control.baseGoalSpeed = 1.2f;
		control.goalLimitLeft = Make(name + "LimitLeft", root, -2.6f, y, 0f, 0.2f, 0.4f);
		control.goalLimitRight = Make(name + "LimitRight", root, 2.6f, y, 0f, 0.2f, 0.4f);
		Box(control.goalLimitLeft, true, true);
		Box(control.goalLimitRight, true, true);
		return goal;
	}

	// A wall or goal that tells PowerupBarControl which shot hit it
	static void Detector(GameObject go, GameObject[] bars, int slot, string shotName)
	{
		PowerupBarCollisionDetector detector = go.AddComponent<PowerupBarCollisionDetector>();
		detector.powerupBar = bars;
		detector.name[slot] = shotName;
	}

	static GameObject Shot(string name, int mainColor, GameObject explosion)
	{
		GameObject shot = Make(name, null, 0f, 0f, -0.2f);
		shot.tag = "Shot";
		ShotController controller = shot.AddComponent<ShotController>();
		controller.normalShotSpeed = 9f;
		controller.chargedShotSpeed = 12f;
		controller.chargeSpeed = 1f;
		controller.audioShot = Clips("shot", 18);
		DestroyShotOnCollision destroy = shot.AddComponent<DestroyShotOnCollision>();
		destroy.explosion = explosion;
		destroy.mainColor = mainColor;
		shot.AddComponent<ParticleSystem>();
		Box(shot).size = new Vector3(0.35f, 0.35f, 1f);
		shot.AddComponent<Rigidbody>();
		shot.AddComponent<AudioSource>();
		shot.AddComponent<Animator>();
		Mesh(shot);
		Engine.MakePrefab(shot);
		return shot;
	}

	// 02_Game, and 05_Tutorial with the tutorial's manager, dialogues and hidden elements
	static void Game(bool tutorial)
	{
		Camera();
		GameObject camera = GameObject.Find("Main Camera");
		camera.AddComponent<CameraShake>().camShakeAmount = 0.2f;
		camera.AddComponent<CRTShader>().shader = new Shader();
		camera.AddComponent<Kino.AnalogGlitch>().enabled = false;
		camera.AddComponent<Kino.DigitalGlitch>().enabled = false;
		CameraFollowCube follow = camera.AddComponent<CameraFollowCube>();
		follow.cameraMovementAmount = 8f;

		GameObject root = Make("02_GameManager", null, 0f, 0f, 0f);
		_02_Game_Manager gameManager = tutorial ? null : root.AddComponent<_02_Game_Manager>();
		_05_Tutorial_Manager tutorialManager = tutorial ? root.AddComponent<_05_Tutorial_Manager>() : null;
		AIController ai = root.AddComponent<AIController>();
		ai.enabled = !tutorial;
		PlayerController player = root.AddComponent<PlayerController>();
		PowerupBarControl bars = root.AddComponent<PowerupBarControl>();
		root.AddComponent<Powerups>();

		GameObject background = Background(root);
		TransparencyManager fade = background.AddComponent<TransparencyManager>();
		fade.textureColors = Palette(0f, 0.3f, 0.3f);
		GameObject pauseFilter = Make("pauseFilter", root, 0f, 0f, -2f);
		Mesh(pauseFilter, false);

		GameObject[] stage = new GameObject[14];
		string[] edges = { "Top", "Bottom", "Left", "Right" };
		for (int i = 0; i < 4; i++)
		{
			stage[i * 2] = Make("button" + edges[i], root, 0f, 0f, 0.4f);
			Mesh(stage[i * 2]);
			stage[i * 2].AddComponent<AnimateOnOff>();
			stage[i * 2 + 1] = Make("wall" + edges[i], stage[i * 2], 0f, 0f, 0.4f);
			stage[i * 2 + 1].tag = "Wall";
			Box(stage[i * 2 + 1]);
			Mesh(stage[i * 2 + 1]);
		}
		stage[8] = Make("gameLineTop", root, 0f, 0f, 0f);
		stage[9] = Make("gameLineBottom", root, 0f, 0f, 0f);
		stage[10] = Make("powerupBarTwo", root, 0f, 0f, -1f);
		stage[11] = Make("powerupBarOne", root, 0f, 0f, -1f);
		for (int i = 8; i < 12; i++)
		{
			Mesh(stage[i]);
		}
		stage[8].AddComponent<PairedToCamera>();
		stage[9].AddComponent<PairedToCamera>();
		stage[12] = Make("endTextBottom", null, 0f, 0f, -5f);
		stage[13] = Make("endTextTop", null, 0f, 0f, -5f);
		for (int i = 12; i < 14; i++)
		{
			Text(stage[i], "");
			Mesh(stage[i]);
			Engine.MakePrefab(stage[i]);
		}

		GameObject explosion = Make("Explosion", null, 0f, 0f, -0.2f);
		explosion.AddComponent<DestroyExplosion>().audioExplosion = Clips("explosion", 10);
		explosion.AddComponent<AudioSource>();
		Mesh(explosion);
		Engine.MakePrefab(explosion);
		player.shot[0] = Shot("ShotPlayerOne", 6, explosion);
		player.shot[1] = Shot("ShotPlayerTwo", 8, explosion);

		bars.powerupBar = new GameObject[] { stage[11], stage[10] };
		bars.goal[0] = Goal("goalTop", root, 0, 5.7f, !tutorial);
		bars.goal[1] = Goal("goalBottom", root, 1, -5.7f, !tutorial);
		bars.goal[0].GetComponent<GoalControl>().otherGoal = bars.goal[1];
		bars.goal[1].GetComponent<GoalControl>().otherGoal = bars.goal[0];
		Detector(stage[1], bars.powerupBar, 0, "ShotPlayerOne(Clone)");
		Detector(bars.goal[0], bars.powerupBar, 2, "ShotPlayerOne(Clone)");
		Detector(stage[3], bars.powerupBar, 1, "ShotPlayerTwo(Clone)");
		Detector(bars.goal[1], bars.powerupBar, 3, "ShotPlayerTwo(Clone)");

		GameObject cube = Make("Cube", root, 0f, 0f, -0.2f, 0.6f, 0.6f);
		cube.tag = "Cube";
		Rigidbody body = cube.AddComponent<Rigidbody>();
		body.mass = 3f;
		body.drag = 0.3f;
		cube.AddComponent<CapsuleCollider>().enabled = !tutorial;
		cube.AddComponent<CubeSettings>().pushOffWallForce = 20f;
		cube.GetComponent<CubeSettings>().audioCube = Clips("cube", 15);
		cube.AddComponent<AudioSource>();
		Mesh(cube, !tutorial);
		cube.AddComponent<AnimateOnOff>();
		GameObject[] trails = { Make("cubeTrailOne", cube, 0f, 0f, -0.2f), Make("cubeTrailTwo", cube, 0f, 0f, -0.2f) };
		trails[0].AddComponent<TrailRenderer>().enabled = !tutorial;
		trails[1].AddComponent<TrailRenderer>().enabled = !tutorial;
		follow.ball = cube;
		ai.cube = cube;
		ai.shot = player.shot[1];
		ai.shotRatio = 3f;
		ai.nextShotTimeMin = 0.1f;

		player.touchRegion[0] = Make("touchRegionBottom", root, 0f, -3.2f, -3f, 7.2f, 6.4f);
		player.touchRegion[1] = Make("touchRegionTop", root, 0f, 3.2f, -3f, 7.2f, 6.4f);
		Box(player.touchRegion[0], !tutorial, true);
		Box(player.touchRegion[1], true, true);
		player.pauseRegion = Make("pauseRegion", root, 3f, 0f, -3.5f);
		Box(player.pauseRegion, !tutorial, true);
		Mesh(player.pauseRegion);
		player.pauseScreenFilter = pauseFilter;
		for (int i = 0; i < 3; i++)
		{
			player.pausedText[i] = Make("pausedText" + i, root, 0f, 3f - i * 0.6f, -4f);
			Mesh(player.pausedText[i], false);
		}
		player.buttonResume = Make("buttonResume", root, 0f, 0.5f, -4f, 3f, 1f);
		player.buttonMainMenu = Make("buttonMainMenu", root, 0f, -1f, -4f, 3f, 1f);
		foreach (GameObject button in new[] { player.buttonResume, player.buttonMainMenu })
		{
			Box(button, false, true);
			Mesh(button, false);
		}
		float[][] limits = { new[] { -2.7f, 0f }, new[] { 2.7f, 0f }, new[] { 0f, -4.5f }, new[] { 0f, 0f }, new[] { 0f, 0f }, new[] { 0f, 4.5f } };
		for (int i = 0; i < 6; i++)
		{
			player.spawnLimits[i] = Make("spawnLimit" + i, root, limits[i][0], limits[i][1], 0f).transform;
		}
		ai.shotSpawnBase = player.spawnLimits[5];

		if (!tutorial)
		{
			gameManager.background = background;
			gameManager.pauseFilter = pauseFilter;
			gameManager.stageObjects = stage;
			return;
		}
		tutorialManager.background = background;
		tutorialManager.pauseFilter = pauseFilter;
		tutorialManager.stageObjects = stage;
		for (int i = 0; i < 9; i++)
		{
			tutorialManager.dialogue[i] = Item("dialogue" + i, root, 0f, 2f, false, false);
		}
		tutorialManager.tutorialElements[0] = player.touchRegion[0];
		tutorialManager.tutorialElements[1] = cube;
		tutorialManager.tutorialElements[2] = bars.goal[0];
		tutorialManager.tutorialElements[3] = bars.goal[1];
		tutorialManager.tutorialElements[4] = player.pauseRegion;
		tutorialManager.tutorialElements[5] = trails[0];
		tutorialManager.tutorialElements[6] = trails[1];
	}
}
