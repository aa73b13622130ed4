/*
 * Runs the options screen: items animate in, then a tap or the Android back key starts one
 * coroutine that locks input, animates, and either changes a setting or loads another scene.
 * SelectOption maps tapped indices to actions: 0 back to the menu, 1 music toggle, 3 store page, 5
 * tutorial, 7 credits, and other indices do nothing. Item 2 is a marker whose renderer is shown
 * only while _GLOBAL.musicIsOn is 0. Settings are written to both _GLOBAL and PlayerPrefs, and
 * PlayerPrefs is saved before leaving for the menu, the tutorial or the credits.
 */
using UnityEngine;
using System.Collections;

public class _04_Options_Manager : MonoBehaviour
{
	//variables - HUD
	public GameObject[] optionsItems = new GameObject[9];
	/// <summary>
	/// AnimateAll reads indices 0 to 3 here, so exactly four text items are needed.
	/// </summary>
	public GameObject[] menuTextItems = new GameObject[4];
	
	//the black background
	public GameObject background;

	private float screenSizeMultiplier01 = 0.6f;
	
	private bool animateOn = true;
	/// <summary>
	/// Both flags are false until AnimateAll finishes, and each coroutine clears them while it
	/// runs.
	/// </summary>
	private bool playerCanGoBack;
	private bool touchable;
	
		//sounds
	private AudioSource sound;
	
	void Awake()
	{
		SetParameters();
	}

	void Update()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			// LoadMainMenu clears playerCanGoBack before its first yield, so holding the key
			// starts it once.
			if (Input.GetKey (KeyCode.Escape) && playerCanGoBack)
			{
				StartCoroutine(LoadMainMenu());
			}
		}
		
		if(animateOn)
		{
			StartCoroutine(AnimateAll());
			animateOn = false;
		}
		
		int i = 0;
		// Any finger counts here; the first touch that begins on an item is handled, and then
		// Update returns.
		while(Input.touchCount > i && touchable)
		{
			Touch touch = Input.GetTouch(i);
			
			if (touch.phase == TouchPhase.Began)
			{
				Ray touchRay = Camera.main.ScreenPointToRay(touch.position);
				RaycastHit touchHit;
				
				if (Physics.Raycast(touchRay, out touchHit, 1000))
				{
					for(int j = 0; j < optionsItems.Length; j++)
					{
			    		if (touchHit.collider.gameObject == optionsItems[j])
			    		{
								SelectOption(j);
							j = optionsItems.Length;
		    					return;
			       	}
					}
				}
			}
			i ++;
		}
	}
	
	void SetParameters()
	{	
		if(background != null)
		{
			// Same sizing as the themes screen: the x and z scale come from the world coordinates
			// of a point 60% across and 60% up the screen.
			background.transform.localScale = new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * screenSizeMultiplier01, 0, 0)).x, 1, Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height * screenSizeMultiplier01, 0)).y);
			background.transform.position = new Vector3(0.0f, 0.0f, 0.0f);
		}
	}

	IEnumerator AnimateAll()
	{
		playerCanGoBack = false;
		touchable = false;
		for (int i = 0; i < 4; i ++)
			menuTextItems[i].SendMessage("AnimateOn");
		for (int i = 0; i < 2; i ++)
			optionsItems[i].SendMessage("AnimateOn");
		// Item 2 is hidden instead of animated when musicIsOn is not 0, so the screen opens
		// showing the saved music state.
		if(_GLOBAL.musicIsOn == 0)
		{
			optionsItems[2].GetComponent<MeshRenderer>().enabled = true;
			optionsItems[2].SendMessage("AnimateOn");
		}
		else
			optionsItems[2].GetComponent<MeshRenderer>().enabled = false;
		for (int i = 3; i < 9; i ++)
			optionsItems[i].SendMessage("AnimateOn");

		yield return new WaitForSeconds(_GLOBAL.animSpeed);
		
		playerCanGoBack = true;
		touchable = true;
	}

	//switch on menu selection
	void SelectOption(int j)
	{
		if (j == 0)
		{
			StartCoroutine(LoadMainMenu());
		}
		else if (j == 1)
		{
			StartCoroutine(SoundToggle());
		}
		else if (j == 3)
		{
			StartCoroutine(Rate());
		}
		else if (j == 5)
		{
			StartCoroutine(TutorialToggle());
		}
		else if (j == 7)
		{
			StartCoroutine(Credits());
		}	
	}
	
	IEnumerator SoundToggle()
	{
		// Flips musicIsOn between 0 and 1, raising _GLOBAL.soundToggle and storing the value.
		// Going to 1 animates item 2 off and hides its renderer only after the wait; going to 0
		// shows the renderer first so AnimateOn is visible, and only this direction plays a sound.
		if(_GLOBAL.musicIsOn == 0)
		{
			optionsItems[2].SendMessage("AnimateOff");
			touchable = false;
			playerCanGoBack = false;
			
			_GLOBAL.musicIsOn = 1;
			_GLOBAL.soundToggle = true;
			PlayerPrefs.SetInt("MusicIsOn", 1);
			
			yield return new WaitForSeconds(_GLOBAL.animSpeed);
			optionsItems[2].GetComponent<MeshRenderer>().enabled = false;
			
			touchable = true;
			playerCanGoBack = true;
		}
		else
		{
			touchable = false;
			playerCanGoBack = false;
			
			sound = GameObject.Find("audioMenuForward").GetComponent<AudioSource>();
			sound.Play();
			
			optionsItems[2].GetComponent<MeshRenderer>().enabled = true;
			optionsItems[2].SendMessage("AnimateOn");
			_GLOBAL.musicIsOn = 0;
			_GLOBAL.soundToggle = true;
			PlayerPrefs.SetInt("MusicIsOn", 0);
			
			yield return new WaitForSeconds(_GLOBAL.animSpeed);
			
			touchable = true;
			playerCanGoBack = true;
		}
	}

	IEnumerator TutorialToggle()
	{
		sound = GameObject.Find("audioMenuForward").GetComponent<AudioSource>();
		sound.Play();
		
		touchable = false;
		playerCanGoBack = false;
		
		BroadcastMessage("AnimateOff");
		yield return new WaitForSeconds(_GLOBAL.animSpeed);
		
		// The tutorial state is set to 1 and written to disk before the tutorial scene loads.
		_GLOBAL.tutorialState = 1;
		PlayerPrefs.SetInt("Tutorial State", 1);
		PlayerPrefs.Save();
		
		Application.LoadLevel("05_Tutorial");
	}

	IEnumerator LoadMainMenu()
	{
		sound = GameObject.Find("audioMenuBackward").GetComponent<AudioSource>();
		sound.Play();
		
		touchable = false;
		playerCanGoBack = false;
		
		BroadcastMessage("AnimateOff");
		yield return new WaitForSeconds(_GLOBAL.animSpeed);

		// Writes PlayerPrefs to disk, including a music setting changed on this screen, before
		// leaving.
		PlayerPrefs.Save();
		
		Application.LoadLevel("01_Menu");
	}
	
	IEnumerator Credits()
	{
		sound = GameObject.Find("audioMenuForward").GetComponent<AudioSource>();
		sound.Play();
		
		touchable = false;
		playerCanGoBack = false;
		
		BroadcastMessage("AnimateOff");
		yield return new WaitForSeconds(_GLOBAL.animSpeed);
		
		PlayerPrefs.Save();
		
		Application.LoadLevel("06_Credits");
	}
	
	IEnumerator Rate()
	{
		sound = GameObject.Find("audioMenuForward").GetComponent<AudioSource>();
		sound.Play();
		
		touchable = false;
		playerCanGoBack = false;
		
		BroadcastMessage("AnimateOff");
		yield return new WaitForSeconds(_GLOBAL.animSpeed);
		
		//check platform
		//if iOS:
		if (Application.platform == RuntimePlatform.IPhonePlayer)
			Application.OpenURL("https://itunes.apple.com/us/app/hecticube/idYOUR_APP_ID?ls=1&mt=8");

		//if android:
		else if (Application.platform == RuntimePlatform.Android)
			Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_PACKAGE_NAME&hl=en");
		
		// Waits one frame, then reloads this scene, which runs the entry animation again and
		// unlocks input.
		yield return null;
		
		//then reload the options screen
		Application.LoadLevel("04_Options");
	}
}
