/*
 * Keeps static settings shared by every scene: animation speed, tutorial and pause state, rating
 * choice, palette colours and difficulty pairs. It also keeps one persistent light rig alive
 * across scene loads. Each frame it rotates that light on any scene other than 0. When other
 * scripts raise changeColor or soundToggle, it copies the chosen palette into color or broadcasts
 * GameAudioOnOff, and then clears the flag.
 */
using UnityEngine;

public class _GLOBAL : MonoBehaviour
{
	public GameObject mainLightGroup;
	/// <summary>
	/// Static link to the surviving light group, used both to detect duplicates and as the target
	/// of rotation and reset.
	/// </summary>
	public static GameObject mainLight;
	/// <summary>
	/// Shared duration in seconds that the scene managers wait for AnimateOn and AnimateOff
	/// transitions.
	/// </summary>
	public static float animSpeed = 0.6f;
	public static bool firstTitleAnimation = true;
	public static Color[] color = new Color[19];
	public static bool changeColor = false;
	public static int colorNum = 0;
	public static Color[] white = new Color[9];
	public static Color[] whiteShadow = new Color[9];
	public static Color[] primaryColour = new Color[9];
	public static Color[] primaryColourShadow = new Color[9];
	public static Color[] secondaryColour = new Color[9];
	public static Color[] secondaryColourShadow = new Color[9];
	public static Color[] playerOneShotColour = new Color[9];
	public static Color[] playerOneShotColourShadow = new Color[9];
	public static Color[] playerTwoShotColour = new Color[9];
	public static Color[] playerTwoShotColourShadow = new Color[9];
	public static bool rotateLight = false;
	public static int modeSelect = 0;
	public static int tutorialState = 0;
	public static bool paused = false;
	public static int musicIsOn = 0;
	public static int firstTimeLoad = 0;

	public static int ratePopup = 0;

	public static bool soundToggle = false;
	public static float nextShotTimeMin = 0.1f;
	public static float nextShotTimeMax = 1.2f;
	/// <summary>
	/// Each difficulty array holds two values, set in Awake: easy 0.15 and 1.2, medium 0.07 and
	/// 0.65, hard 0.03 and 0.3.
	/// </summary>
	public static float[] difficultyEasy = new float[2];
	public static float[] difficultyMedium = new float[2];
	public static float[] difficultyHard = new float[2];

	private float rotateAngle = 0.1f;

	void Awake()
	{
		// When scene 0 loads again, the copy that outlived the first load stays the only one.
		if (mainLight != null && mainLight != mainLightGroup)
		{
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(transform.gameObject);
		// Recording the group makes this instance the one that any later copy compares against and
		// destroys itself for.
		mainLight = mainLightGroup;

		difficultyEasy[0] = 0.15f;
		difficultyEasy[1] = 1.2f;
		difficultyMedium[0] = 0.07f;
		difficultyMedium[1] = 0.65f;
		difficultyHard[0] = 0.03f;
		difficultyHard[1] = 0.3f;
	}

	void Update()
	{
		if (Application.loadedLevel != 0)
		{
			// Once any scene other than 0 has loaded, rotateLight stays true, since nothing here
			// sets it back to false.
			rotateLight = true;
		}

		if (rotateLight == true)
		{
			// Turns 5 degrees per second about the Z axis, starting from 0.1°.
			rotateAngle += 5 * Time.deltaTime;
			mainLight.transform.rotation = Quaternion.Euler(0, 0, rotateAngle);
		}

		if (changeColor == true)
		{
			ChangeColors();
			changeColor = false;
		}

		if (soundToggle == true)
		{
			SoundToggle();
		}
	}

	public static void ResetLight()
	{
		// Sets the light's rotation directly to 15° about Z; it does not change rotateAngle.
		mainLight.transform.rotation = Quaternion.Euler(0, 0, 15f);
	}

	private void ChangeColors()
	{
		// Fills slots 0–9 of color from the palette column selected by colorNum, which must be 0–8
		// to stay inside the nine-entry arrays.
		color[0] = white[colorNum];
		color[1] = whiteShadow[colorNum];
		color[2] = primaryColour[colorNum];
		color[3] = primaryColourShadow[colorNum];
		color[4] = secondaryColour[colorNum];
		color[5] = secondaryColourShadow[colorNum];
		color[6] = playerOneShotColour[colorNum];
		color[7] = playerOneShotColourShadow[colorNum];
		color[8] = playerTwoShotColour[colorNum];
		color[9] = playerTwoShotColourShadow[colorNum];
	}

	private void SoundToggle()
	{
		// Reaches only this object and its children, and clears the flag after one broadcast.
		BroadcastMessage ("GameAudioOnOff");
		soundToggle = false;
	}
}
