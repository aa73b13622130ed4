using UnityEngine;
using System.Collections;

public class _01_Menu_Manager : MonoBehaviour
{
	
	[Header ("Background & Logo")]
	public GameObject background;
	public GameObject[] letters = new GameObject[9];
	public GameObject backButton;
	
	[Header ("Menu Buttons & Text")]
	public GameObject[] menuItems = new GameObject[11];
	public GameObject[] menuTextItems = new GameObject[8];
	public GameObject[] menuItemIcons = new GameObject[8];
	float screenSizeMultiplier01 = 0.6f;
	
	AudioSource menuMusic;
	AudioSource preGameMusic;
	AudioSource sound;
	
	bool logoSoundHasPlayed = false;
	bool menuSoundHasPlayed = false;
	bool menuMusicHasStarted = false;
	
	float nextTime = 0f;
	float nextTimeAdd = 0f;
	bool textIsAnimating = false;
	bool menuItemsAreAnimating = false;
	bool titleHasAnimated = false;
	
	int i = 0;
	
	bool playerCanGoBack = false;
	bool touchable = false;
	
	int menuState = 0;
	
	void Awake()
	{
		SetParameters();
		textIsAnimating = true;
		PlayerPrefs.SetInt("PlayerOneScore", 0);
		PlayerPrefs.SetInt("PlayerTwoScore", 0);
	}
	
	void Update()
	{
		if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape) && playerCanGoBack)
		{
			StartCoroutine(ExitGame());
		}
		
		if (titleHasAnimated == false)
		{
			if (_GLOBAL.firstTitleAnimation == false && titleHasAnimated == false)
			{
				for (int j = 0; j < letters.Length; j++)
				{
					letters[j].SendMessage("ChangeTimeToFinish");
				}
				
				preGameMusic = GameObject.Find("musicPreGame").GetComponent<AudioSource>();
				preGameMusic.volume = 0f;
				
				menuMusic = GameObject.Find("musicMainMenu").GetComponent<AudioSource>();
				menuMusic.volume = 1f;
				
				StartCoroutine(AnimateAll());
				titleHasAnimated = true;
			}
			
			else if (_GLOBAL.firstTitleAnimation == true && titleHasAnimated == false)
			{
				if (i < letters.Length && textIsAnimating == true && Time.time >= nextTime)
				{
					if (logoSoundHasPlayed == false)
					{
						sound = GameObject.Find("audioLogoAnimate").GetComponent<AudioSource>();
						sound.Play();
						logoSoundHasPlayed = true;
					}
					
					letters[i].SendMessage("AnimateOn");
					i++;
					nextTime = Time.time + nextTimeAdd;
					nextTimeAdd = nextTimeAdd + 0.02f;
				}
			
				else if (i >= letters.Length && textIsAnimating == true)
				{
					textIsAnimating = false;
					menuItemsAreAnimating = true;
					i = 0;
					nextTime = nextTime + 1.5f;
					
					for (int j = 0; j < letters.Length; j++)
					{
						letters[j].SendMessage("ChangeTimeToFinish");
					}
				}
			
				if (i < 3 && Time.time >= nextTime && menuItemsAreAnimating == true)
				{
					if (menuSoundHasPlayed == false)
					{
						sound = GameObject.Find("audioMenuAppear").GetComponent<AudioSource>();
						sound.Play();
						menuSoundHasPlayed = true;
					}
					
					menuItems[i].SendMessage("AnimateOn");
					menuItemIcons[i].SendMessage("AnimateOn");
					menuTextItems[i].SendMessage("AnimateOn");
					i++;
					nextTime = Time.time + nextTimeAdd;
				}
			
				else if (i >= 3 && menuItemsAreAnimating == true)
				{
					if (menuMusicHasStarted == false)
					{
						preGameMusic = GameObject.Find("musicPreGame").GetComponent<AudioSource>();
						preGameMusic.Play();
						preGameMusic.volume = 0f;
						
						menuMusic = GameObject.Find("musicMainMenu").GetComponent<AudioSource>();
						menuMusic.Play();
						menuMusic.volume = 1f;
						menuMusicHasStarted = true;
					}
					
					menuItemsAreAnimating = false;
					nextTime = nextTime + _GLOBAL.animSpeed;
				}
			}
			
			if (textIsAnimating == false && menuItemsAreAnimating == false && Time.time >= nextTime)
			{
				_GLOBAL.firstTitleAnimation = false;
				titleHasAnimated = true;
				touchable = true;
				playerCanGoBack = true;
			}
		}
		
		if (touchable)
		{
			for (int j2 = 0; j2 < Input.touchCount; j2++)
			{
				Touch touch = Input.GetTouch(j2);
			
				if (touch.phase == TouchPhase.Began)
				{
					Ray ray = Camera.main.ScreenPointToRay(touch.position);
					RaycastHit objectHit;
				
					if (Physics.Raycast(ray, out objectHit, 1000f))
					{
						for (int j3 = 0; j3 < menuItems.Length; j3++)
						{
							if (objectHit.collider.gameObject == menuItems[j3])
							{
								this.SelectMenuOption(j3);
								j3 = menuItems.Length;
								return;
							}
						}
						
						if (objectHit.collider.gameObject == backButton)
						{
							SelectMenuOption(99);
						}
					}
				}
			}
		}	
	}
	
	void SetParameters ()
	{
		if (background != null)
		{
			background.transform.localScale = new Vector3((Camera.main.ScreenToWorldPoint(new Vector3((Screen.width * screenSizeMultiplier01), 0, 0)).x), 1, Camera.main.ScreenToWorldPoint(new Vector3(0, (Screen.height * screenSizeMultiplier01), 0)).y);
			background.transform.position = new Vector3(0, 0, 0);
		}
	}
	
	IEnumerator AnimateAll()
	{
		playerCanGoBack = false;
		touchable = false;
		BroadcastMessage("AnimateOn");
		yield return new WaitForSeconds(_GLOBAL.animSpeed);
		playerCanGoBack = true;
		touchable = true;
	}
	
	void SelectMenuOption (int j)
	{
		// GO TO GAME MODES
		if (j == 0)
		{
			sound = GameObject.Find("audioMenuForward").GetComponent<AudioSource>();
			sound.Play();
			StartCoroutine(ModeSelect());
		}
		
		// GO TO THEMES
		else if (j == 1)
		{
			sound = GameObject.Find("audioMenuForward").GetComponent<AudioSource>();
			sound.Play();
			StartCoroutine(LoadThemes());
		}
		
		// GO TO OPTIONS
		else if (j == 2)
		{
			sound = GameObject.Find("audioMenuForward").GetComponent<AudioSource>();
			sound.Play();
			StartCoroutine(LoadOptions());
		}
		
		// GO TO DIFFICULTY SELECT
		else if (j == 3)
		{
			sound = GameObject.Find("audioMenuForward").GetComponent<AudioSource>();
			sound.Play();
			_GLOBAL.modeSelect = 0;
			StartCoroutine(DifficultySelect());
		}
		
		// GO TO GAME - 2 PLAYER
		else if (j == 4)
		{
			sound = GameObject.Find("audioPlayGame").GetComponent<AudioSource>();
			sound.Play();
			_GLOBAL.modeSelect = 1;
			StartCoroutine(LoadGame());
		}
		
		// GO TO GAME - 1 PLAYER (CPU EASY)
		else if (j == 5)
		{
			sound = GameObject.Find("audioPlayGame").GetComponent<AudioSource>();
			sound.Play();
			_GLOBAL.nextShotTimeMin = _GLOBAL.difficultyEasy[0];
			_GLOBAL.nextShotTimeMax = _GLOBAL.difficultyEasy[1];
			StartCoroutine (LoadGame());
		}
		
		// GO TO GAME - 1 PLAYER (CPU MEDIUM)
		else if (j == 6)
		{
			sound = GameObject.Find("audioPlayGame").GetComponent<AudioSource>();
			sound.Play();
			_GLOBAL.nextShotTimeMin = _GLOBAL.difficultyMedium[0];
			_GLOBAL.nextShotTimeMax = _GLOBAL.difficultyMedium[1];
			StartCoroutine(LoadGame());
		}
		
		// GO TO GAME - 1 PLAYER (CPU HARD)
		else if (j == 7)
		{
			sound = GameObject.Find("audioPlayGame").GetComponent<AudioSource>();
			sound.Play();
			_GLOBAL.nextShotTimeMin = _GLOBAL.difficultyHard[0];
			_GLOBAL.nextShotTimeMax = _GLOBAL.difficultyHard[1];
			StartCoroutine(LoadGame());
		}
		
		// BACK BUTTON
		else if (j == 99)
		{
			sound = GameObject.Find("audioMenuBackward").GetComponent<AudioSource>();
			sound.Play();
			
			if (menuState == 1)
			{
				StartCoroutine(BackToMain());
			}
			
			else if (menuState == 2)
			{
				StartCoroutine(ModeSelect());
			}
		}
	}
	
	IEnumerator ModeSelect ()
	{
		touchable = false;
		playerCanGoBack = false;
		
		if (menuState == 0)
		{
			for (int j = 0; j < 3; j++)
			{
				menuItems[j].SendMessage("AnimateOff");
				menuItemIcons[j].SendMessage("AnimateOff");
				menuTextItems[j].SendMessage("AnimateOff");
			}
			
			yield return new WaitForSeconds(_GLOBAL.animSpeed);
			
			for (int j = 0; j < 3; j++)
			{
				menuItems[j].GetComponent<MeshRenderer>().enabled = false;
				menuItems[j].GetComponent<BoxCollider>().enabled = false;
				menuItemIcons[j].GetComponent<MeshRenderer>().enabled = false;
				menuTextItems[j].GetComponent<MeshRenderer>().enabled = false;
			}
		}
		
		else if (menuState == 2)
		{
			for (int j = 5; j < 8; j++)
			{
				menuItems[j].SendMessage("AnimateOff");
				menuItemIcons[j].SendMessage("AnimateOff");
				menuTextItems[j].SendMessage("AnimateOff");
			}
			
			yield return new WaitForSeconds(_GLOBAL.animSpeed);
			
			for (int j = 5; j < 8; j++)
			{
				menuItems[j].GetComponent<MeshRenderer>().enabled = false;
				menuItems[j].GetComponent<BoxCollider>().enabled = false;
				menuItemIcons[j].GetComponent<MeshRenderer>().enabled = false;
				menuTextItems[j].GetComponent<MeshRenderer>().enabled = false;
			}
		}
		
		for (int j = 3; j < 5; j++)
		{
			menuItems[j].GetComponent<MeshRenderer>().enabled = true;
			menuItems[j].GetComponent<BoxCollider>().enabled = true;
			menuItems[j].SendMessage("AnimateOn");
			menuItemIcons[j].GetComponent<MeshRenderer>().enabled = true;
			menuItemIcons[j].SendMessage("AnimateOn");
			menuTextItems[j].GetComponent<MeshRenderer>().enabled = true;
			menuTextItems[j].SendMessage("AnimateOn");
		}
		
		if (menuState == 0)
		{
			backButton.GetComponent<MeshRenderer>().enabled = true;
			backButton.GetComponent<BoxCollider>().enabled = true;
			backButton.SendMessage("AnimateOn");
		}
		
		yield return new WaitForSeconds(_GLOBAL.animSpeed);
		playerCanGoBack = true;
		touchable = true;
		menuState = 1;
	}
	
	IEnumerator DifficultySelect ()
	{
		touchable = false;
		playerCanGoBack = false;
		
		for (int j = 3; j < 5; j++)
		{
			menuItems[j].SendMessage("AnimateOff");
			
			if (j < menuTextItems.Length)
			{
				menuItemIcons[j].SendMessage("AnimateOff");
				menuTextItems[j].SendMessage("AnimateOff");
			}
		}
		
		yield return new WaitForSeconds(_GLOBAL.animSpeed);
		
		for (int j = 3; j < 5; j++)
		{
			menuItems[j].GetComponent<MeshRenderer>().enabled = false;
			menuItems[j].GetComponent<BoxCollider>().enabled = false;
			menuItemIcons[j].GetComponent<MeshRenderer>().enabled = false;
			menuTextItems[j].GetComponent<MeshRenderer>().enabled = false;
		}
		
		for (int j = 5; j < 8; j++)
		{
			menuItems[j].GetComponent<MeshRenderer>().enabled = true;
			menuItems[j].GetComponent<BoxCollider>().enabled = true;
			menuItems[j].SendMessage("AnimateOn");
			menuItemIcons[j].GetComponent<MeshRenderer>().enabled = true;
			menuItemIcons[j].SendMessage("AnimateOn");
			menuTextItems[j].GetComponent<MeshRenderer>().enabled = true;
			menuTextItems[j].SendMessage("AnimateOn");
		}
		
		yield return new WaitForSeconds(_GLOBAL.animSpeed);
		playerCanGoBack = true;
		touchable = true;
		menuState = 2;
	}
	
	IEnumerator BackToMain ()
	{
		touchable = false;
		playerCanGoBack = false;
		
		for (int j = 3; j < 5; j++)
		{
			menuItems[j].SendMessage("AnimateOff");
			
			if (j < menuTextItems.Length)
			{
				menuItemIcons[j].SendMessage("AnimateOff");
				menuTextItems[j].SendMessage("AnimateOff");
			}
		}
		
		backButton.SendMessage("AnimateOff");
		
		yield return new WaitForSeconds(_GLOBAL.animSpeed);
		
		for (int j = 3; j < 5; j++)
		{
			menuItems[j].GetComponent<MeshRenderer>().enabled = false;
			menuItems[j].GetComponent<BoxCollider>().enabled = false;
			menuItemIcons[j].GetComponent<MeshRenderer>().enabled = false;
			menuTextItems[j].GetComponent<MeshRenderer>().enabled = false;
		}
		
		backButton.GetComponent<MeshRenderer>().enabled = false;
		backButton.GetComponent<BoxCollider>().enabled = false;
		
		for (int j = 0; j < 3; j++)
		{
			menuItems[j].GetComponent<MeshRenderer>().enabled = true;
			menuItems[j].GetComponent<BoxCollider>().enabled = true;
			menuItems[j].SendMessage("AnimateOn");
			menuItemIcons[j].GetComponent<MeshRenderer>().enabled = true;
			menuItemIcons[j].SendMessage("AnimateOn");
			menuTextItems[j].GetComponent<MeshRenderer>().enabled = true;
			menuTextItems[j].SendMessage("AnimateOn");
		}
		
		yield return new WaitForSeconds(_GLOBAL.animSpeed);
		playerCanGoBack = true;
		touchable = true;
		menuState = 0;
	}
	
	IEnumerator LoadGame()
	{
		touchable = false;
		playerCanGoBack = false;
		BroadcastMessage("AnimateOff");
		yield return new WaitForSeconds(_GLOBAL.animSpeed);
		
		if (_GLOBAL.tutorialState == 0)
		{
			Application.LoadLevel("05_Tutorial");
		}
		
		else
		{
			Application.LoadLevel("02_Game");
		}
	}
	
	IEnumerator LoadThemes()
	{
		touchable = false;
		playerCanGoBack = false;
		BroadcastMessage("AnimateOff");
		yield return new WaitForSeconds(_GLOBAL.animSpeed);
		Application.LoadLevel("03_Themes");
	}
	
	IEnumerator LoadOptions()
	{
		touchable = false;
		playerCanGoBack = false;
		BroadcastMessage("AnimateOff");
		yield return new WaitForSeconds(_GLOBAL.animSpeed);
		Application.LoadLevel("04_Options");
	}
	
	IEnumerator ExitGame()
	{
		sound = GameObject.Find("audioMenuBackward").GetComponent<AudioSource>();
		sound.Play();
		touchable = false;
		playerCanGoBack = false;
		BroadcastMessage("AnimateOff");
		yield return new WaitForSeconds(_GLOBAL.animSpeed);
		Application.Quit();
	}
}
