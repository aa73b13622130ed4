using UnityEngine;
using System.Collections;


/// <summary>
/// Runs first on load: fills the global palettes, sets the frame rate, handles first-run saved
/// settings, then opens sceneToOpen after the splash delay.
/// </summary>
public class _00_Load_Manager : MonoBehaviour
{
	public bool resetAll;

	// Colour palettes set in the inspector
	public Color[] setWhite                        = new Color[9];
	public Color[] setWhiteShadow                  = new Color[9];
	public Color[] setPrimaryColour                = new Color[9];
	public Color[] setPrimaryColourShadow          = new Color[9];
	public Color[] setSecondaryColour              = new Color[9];
	public Color[] setSecondaryColourShadow        = new Color[9];
	public Color[] setPlayerOneShotColour          = new Color[9];
	public Color[] setPlayerOneShotColourShadow    = new Color[9];
	public Color[] setPlayerTwoShotColour          = new Color[9];
	public Color[] setPlayerTwoShotColourShadow    = new Color[9];
	public int sceneToOpen = 1;
	
	void Awake()
    {
        // Frame rate has to go high because there were frame rate issues with unity 5
        Application.targetFrameRate = 60;
        // targetFrameRate only applies when vSync is off.
        QualitySettings.vSyncCount  = 0;

        // We have to initialize these values on awake because if we did on start, DifferentPowerups.cs 
        // would set specific values on awake that would be overriden when _00_LoadManager calls start
        // And this way, we initialize all variables and values on awake 
        for (int i = 0; i < 9; ++i)
        {
            _GLOBAL.white[i]                        = setWhite[i];
            _GLOBAL.whiteShadow[i]                  = setWhiteShadow[i];
            _GLOBAL.primaryColour[i]                = setPrimaryColour[i];
            _GLOBAL.primaryColourShadow[i]          = setPrimaryColourShadow[i];
            _GLOBAL.secondaryColour[i]              = setSecondaryColour[i];
            _GLOBAL.secondaryColourShadow[i]        = setSecondaryColourShadow[i];
            _GLOBAL.playerOneShotColour[i]          = setPlayerOneShotColour[i];
            _GLOBAL.playerOneShotColourShadow[i]    = setPlayerOneShotColourShadow[i];
            _GLOBAL.playerTwoShotColour[i]          = setPlayerTwoShotColour[i];
            _GLOBAL.playerTwoShotColourShadow[i]    = setPlayerTwoShotColourShadow[i];
        }
        // Index 0 is white, 1 is darker shadow version of white etc.
        int index = 10;
        // Primary colours go to color slots 10 to 18 (9 entries, starting at index 10). The lower
        // slots are not set here.
        for(int i = 0; i < 9; ++i)
        {
            _GLOBAL.color[index] = setPrimaryColour[i];
            ++index;   
        }
    }

	void Start ()
    {
        // Set int values - Saves Data
        // Must go in Start();
        _GLOBAL.firstTimeLoad     = PlayerPrefs.GetInt("First Time Load");
        
        // First time loading game
        if (_GLOBAL.firstTimeLoad == 0)
        {

            // Runs only when the "First Time Load" key is missing or 0; it wipes all saved data
            // before writing defaults.
            PlayerPrefs.DeleteAll();
            _GLOBAL.firstTimeLoad = 1;
            PlayerPrefs.SetInt("First Time Load", 1); 

            PlayerPrefs.SetInt("Tutorial State", 0);
            // This reads a different key from the one just written, so it returns the default 0.
            // Start sets tutorialState again from "Tutorial State" below.
            _GLOBAL.tutorialState     = PlayerPrefs.GetInt("Turotial State");

            PlayerPrefs.SetInt("Music Is On", 0);
            _GLOBAL.musicIsOn         = PlayerPrefs.GetInt("Music Is On");

            PlayerPrefs.SetFloat("Next Shot Time Max", 1.0f);
            _GLOBAL.nextShotTimeMax     = PlayerPrefs.GetFloat("Next Shot Time Max");

            PlayerPrefs.SetInt("Rate Popup", 0);
            _GLOBAL.ratePopup     = PlayerPrefs.GetInt("Rate Popup");
        }

        // Must Deleat Score At Start
        PlayerPrefs.SetInt("PlayerOneScore", 0);
        PlayerPrefs.SetInt("PlayerTwoScore", 0);

        // Set Main Colour
        _GLOBAL.colorNum          = PlayerPrefs.GetInt("Main Colour");
        _GLOBAL.changeColor       = true;
        _GLOBAL.nextShotTimeMax   = PlayerPrefs.GetFloat("Next Shot Time Max");
        _GLOBAL.tutorialState     = PlayerPrefs.GetInt("Tutorial State");
        // This key differs from the "Music Is On" key written above; a missing key reads 0, which
        // counts as sound on in ShotController.
        _GLOBAL.musicIsOn         = PlayerPrefs.GetInt("MusicIsOn");
        _GLOBAL.soundToggle       = true;
        _GLOBAL.ratePopup         = PlayerPrefs.GetInt("Rate Popup");

        // Never Add A Coroutine Delay In An Update Function. It Will Screw Up AnimateIn/AnimateOut Pairing.
        StartCoroutine(SplashScreen());

	}
    
    // TEST
	void Update() 
	{
        // Inspector toggle: clears all saved data once, then turns itself off.
        if (resetAll == true)
        {   

            PlayerPrefs.DeleteAll();
            resetAll = false;

            Debug.Log("reset!");
        }
		
	}
	
	IEnumerator SplashScreen() 
	{
        // On Android or in the Windows editor
        if ((Application.platform == RuntimePlatform.Android) ||
            (Application.platform == RuntimePlatform.WindowsEditor))
        {
            // Android and the Windows editor wait animSpeed + 0.5 s; other platforms wait
            // animSpeed + 6 s.
            yield return new WaitForSeconds(_GLOBAL.animSpeed + 0.5f);   
        }
        else // other platforms
        {
            yield return new WaitForSeconds(_GLOBAL.animSpeed + 6.0f);
        }

        Application.LoadLevel (sceneToOpen);
	}
}
