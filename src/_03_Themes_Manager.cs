/*
 * Runs the theme picker screen, where tapping one of the first nine items recolours the scene to
 * that theme and stores the choice, while item 9 returns to the main menu. Awake sizes the
 * background, Start marks the saved theme in _GLOBAL.colorNum with a selector, and the first
 * Update starts the entry animation that later unlocks input. Update raycasts new touches into
 * SelectThemeOption, which locks input and starts ChangeTheme or LoadMenu. The touchable and
 * playerCanGoBack flags are shared by these coroutines; ChangeTheme and AnimateAllOn unlock them
 * when they finish.
 */
using System;
using UnityEngine;
using System.Collections;

public class _03_Themes_Manager : MonoBehaviour
{
	//variables - HUD
	public GameObject[] themesItems = new GameObject[10];

	//the black background
	public GameObject background;
	
	public String[] themeNames = new String[9];
	public GameObject currentThemeName;
	
	public GameObject screenWipe;
	public GameObject screenWipePivot;

	private float screenSizeMultiplier01 = 0.6f;
	
	private int activeTheme;
	/// <summary>
	/// Both flags start false, so taps and the back key are ignored until AnimateAllOn finishes.
	/// </summary>
	private bool touchable;
	private bool playerCanGoBack;
	private bool changeThemeText;

	private bool animateOn = true;
	
	/// <summary>
	/// World positions of screen corners for the wipe pivot: offPos is bottom-right and onPos is
	/// top-right, both set in Start; ChangeTheme slides the pivot from one to the other.
	/// </summary>
	private Vector3 offPos;
	private Vector3 onPos;
	private Vector3 offRotation;
	private Vector3 onRotation;
	
	//sounds
	private AudioSource sound;
	
	//prefabs
	public GameObject menuSelectorPrefab;
	
	//other scene objects not connected to prefabs
	private GameObject[] menuSelector = new GameObject[9];

	void Awake()
	{
		SetParameters();
	}
	
	void Start ()
	{
		offPos = new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x, Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).y, 0f);

		screenWipePivot.transform.position = offPos;
		
		onPos = new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x, Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y, 0f);
		
		screenWipePivot.transform.position = onPos;
		
		// ChangeTheme rotates the wipe pivot about z from 90 degrees to 0.
		offRotation = new Vector3(0, 0, 90);
		onRotation = new Vector3(0, 0, 0);
		
		//change HUD to current colour
		activeTheme = _GLOBAL.colorNum;
		// The saved colour number indexes themeNames, so it must lie in 0 to 8.
		currentThemeName.GetComponent<TextMesh>().text = themeNames[activeTheme];

		//add selection effect to currently selected theme
		menuSelector[_GLOBAL.colorNum] = Instantiate(menuSelectorPrefab) as GameObject;
		Vector3 temp = themesItems[_GLOBAL.colorNum].transform.position;
		// The marker keeps the prefab's own depth so it is drawn on its own z layer rather than at
		// the item's.
		temp.z = menuSelector[_GLOBAL.colorNum].transform.position.z;
		menuSelector[_GLOBAL.colorNum].transform.position = temp;
	}
	
	void Update()
	{
		// Runs on the first frame only, so the entry animation starts once.
		if(animateOn)
		{
			StartCoroutine(AnimateAllOn());
			animateOn = false;
		}
		
		if (Application.platform == RuntimePlatform.Android)
		{
			// GetKey stays true while the key is held, but LoadMenu clears playerCanGoBack before
			// its first yield, so only one load starts.
			if (Input.GetKey (KeyCode.Escape) && playerCanGoBack)
			{
				sound = GameObject.Find("audioMenuBackward").GetComponent<AudioSource>();
				sound.Play();
				
				StartCoroutine(LoadMenu());
			}
		}

		Debug.Log("touch count = " + Input.touchCount);

		int i = 0;
		// Only touches that begin this frame are tested, and only finger 0 counts; the first hit
		// on an item ends Update through return, so one tap is handled per frame.
		while(Input.touchCount > i)
		{
			Touch touch = Input.GetTouch(i);

			if (touch.phase == TouchPhase.Began)
			{
				Ray touchRay = Camera.main.ScreenPointToRay(touch.position);
				RaycastHit touchHit;

				if (Physics.Raycast(touchRay, out touchHit, 1000))
				{
					for(int j = 0; j < themesItems.Length; j++)
					{
			    		if (touchHit.collider.gameObject == themesItems[j] && touchable && touch.fingerId == 0)
			    		{
							// Tapping the theme that is already active does nothing.
							if(j != activeTheme)
								SelectThemeOption(j);
							j = themesItems.Length;
							
							return;
			       	}
					}
				}
			}
			i ++;
		}

	}
		
	//switch on menu selection
	void SelectThemeOption(int j)
	{
		// Indices 0 to 8 are themes, 9 goes back, and any other index is ignored.
		if (j <= 8)
		{
			activeTheme = j;
		
			changeThemeText = true;
			touchable = false;
			playerCanGoBack = false;
			StartCoroutine(ChangeTheme(j));
		}
		else if (j == 9)
		{
			touchable = false;
			playerCanGoBack = false;
			StartCoroutine(LoadMenu());
			playerCanGoBack = false;
		}
	}
	
	void SetParameters()
	{	
		if(background != null)
		{
			// Scales x and z by the world coordinates of a point 60% across and 60% up the screen,
			// then centres the background at the origin; this runs in Awake, before Start.
			background.transform.localScale = new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * screenSizeMultiplier01, 0, 0)).x, 1, Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height * screenSizeMultiplier01, 0)).y);
			background.transform.position = new Vector3(0.0f, 0.0f, 0.0f);
		}
		
		if(screenWipePivot != null)
		{
			screenWipePivot.transform.position = new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x, Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).y, -0.01f);
		}
	}

	IEnumerator AnimateAllOn()
	{
		BroadcastMessage("AnimateOn");
		// Waits 1.2 times the shared animation length so the broadcast AnimateOn animations end
		// before the wipe is shown and input is unlocked.
		yield return new WaitForSeconds(_GLOBAL.animSpeed * 1.2f);
			screenWipe.GetComponent<MeshRenderer>().enabled = true;
			touchable = true;
			playerCanGoBack = true;
	}

	IEnumerator ChangeTheme(int j)
	{
		// Theme j plays the sound object named with j+1, e.g. theme 0 uses audioPaletteSelect01.
		sound = GameObject.Find("audioPaletteSelect0" + (j+1)).GetComponent<AudioSource>();
		sound.Play();
		
		//define current HUD color
		Color currentWhite = _GLOBAL.color[0];
		// These colours are read before colorNum changes, so they are the start points of the
		// blends below.
		Color tempWhite = currentWhite;
		Color currentOffColor = _GLOBAL.color[2];

		_GLOBAL.colorNum = j;
		PlayerPrefs.SetInt("Main Colour", j);
		
		_GLOBAL.changeColor = true;

		float elapsedTime = 0f;
		float elapsedColorTime = 0f;
		
		// With animSpeed 1: the wipe rotates over 0.9 s, the name fades out within 0.45 s, and
		// from 0.5 s it fades back in over another 0.45 s.
		float rotationTime = _GLOBAL.animSpeed *0.9f;
		float colorTime = rotationTime / 2;

		bool menuSelectorAnimated = false;
		
		bool deleteOldSelector = true;

		int m = 0;

		while(elapsedTime < _GLOBAL.animSpeed)
		{
			//delete old menu selector
			if(deleteOldSelector)
			{
				// m is declared outside the while loop and never reset, so this scan runs in the
				// first frame only, sending AnimateInnerSquare to every existing selector.
				for(; m < menuSelector.Length; m ++)
				{
					if(menuSelector[m] != null)
					{
						menuSelector[m].SendMessage("AnimateInnerSquare");
						deleteOldSelector = false;
					}
				}
			}

			//animate screen wipe
			if(elapsedTime < rotationTime)
			{
				screenWipePivot.transform.eulerAngles = Vector3.Lerp(offRotation, onRotation, Mathf.SmoothStep(0f, 1f, Mathf.SmoothStep(0f, 1f, elapsedTime / (rotationTime))));
				
				//change theme options colour
				for(int i = 0; i < themesItems.Length; i ++)
				{
					// The target is read every frame, so the items blend toward whatever
					// _GLOBAL.color[0] holds during the animation; nesting SmoothStep gives a
					// stronger ease in and out than one call.
					Color newWhite = _GLOBAL.color[0];
					tempWhite = Color.Lerp(currentWhite, newWhite, Mathf.SmoothStep(0f, 1f, Mathf.SmoothStep(0f, 1f, elapsedTime / (rotationTime))));
					themesItems[i].GetComponent<Renderer>().material.SetColor("_Color", tempWhite);
				}
			}

			//make new menu selector
			if(elapsedTime > _GLOBAL.animSpeed * 0.1f && !menuSelectorAnimated)
			{
				if(menuSelector[j] == null)
				{
					menuSelector[j] = Instantiate(menuSelectorPrefab) as GameObject;
				}
				
				Vector3 pos1 = themesItems[j].transform.position;
				pos1.z = menuSelector[j].transform.position.z;
				menuSelector[j].transform.position = pos1;
				
				menuSelectorAnimated = true;
			}
				
			//animate HUD
			if(elapsedTime < _GLOBAL.animSpeed * 0.5f)
			{
				currentThemeName.GetComponent<Renderer>().material.color = Color.Lerp(currentWhite, currentOffColor,  Mathf.SmoothStep(0f, 1f, Mathf.SmoothStep(0f, 1f, elapsedTime / (colorTime))));
			}
			else if(elapsedTime > _GLOBAL.animSpeed * 0.5f)
			{
				currentThemeName.GetComponent<TextMesh>().text = themeNames[j];
				currentThemeName.GetComponent<Renderer>().material.color = Color.Lerp(currentOffColor, _GLOBAL.color[0],  Mathf.SmoothStep(0f, 1f, Mathf.SmoothStep(0f, 1f, elapsedColorTime / (colorTime))));
				elapsedColorTime += Time.deltaTime;
			}
				
			screenWipe.SendMessage("ChangeColor");
			screenWipePivot.transform.position = Vector3.Lerp(offPos, onPos, Mathf.SmoothStep(0f, 1f, Mathf.SmoothStep(0f, 1f, elapsedTime / _GLOBAL.animSpeed)));

			elapsedTime += Time.deltaTime;
			yield return 0f;
		}

		// The background recolours only after the loop ends, and the 0.2 s wait keeps input locked
		// a little longer.
		background.SendMessage("ChangeColor");

		yield return new WaitForSeconds(0.2f);

		touchable = true;
		playerCanGoBack = true;
	}
	
	IEnumerator LoadMenu()
	{
		sound = GameObject.Find("audioMenuBackward").GetComponent<AudioSource>();
		sound.Play();

		touchable = false;
		playerCanGoBack = false;

		// Start and ChangeTheme each create the selector for the active theme, so this slot holds
		// one.
		menuSelector[activeTheme].SendMessage("AnimateInnerSquare");

		BroadcastMessage("AnimateOff");
		yield return new WaitForSeconds(_GLOBAL.animSpeed);

		// The scene loads only after the AnimateOff animations have had animSpeed seconds.
		Application.LoadLevel("01_Menu");
	}
}
