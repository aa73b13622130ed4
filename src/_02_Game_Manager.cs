using UnityEngine;
using System.Collections;

public class _02_Game_Manager : MonoBehaviour
{
	public GameObject background;
	public GameObject pauseFilter;
	public GameObject[] stageObjects = new GameObject[14];
	public int goalNumber;
	
	float screenSizeMultiplier01 = 0.6f;
	float screenSizeMultiplier02 = 1.85f;
	
	public Transform spawnPointTopMin;
	public Transform spawnPointTopMax;
	public Transform spawnPointBottomMin;
	public Transform spawnPointBottomMax;
	public Transform spawnPointLeftMin;
	public Transform spawnPointRightMax;
	
	bool animateOn = true;
	public bool playerCanGoBack = false;
	
	AudioSource menuMusic;
	AudioSource preGameMusic;
	AudioSource sound;
	
	float powerUpBarOffPos;
	float powerUpBarOnPos;
	
	void Awake()
	{
		SetParameters();
		
		if (_GLOBAL.modeSelect == 0)
		{
			GetComponent<AIController>().enabled = true;
		}
		
		else if (_GLOBAL.modeSelect == 1)
		{
			GetComponent<AIController>().enabled = false;
		}
	}
	
	void Start()
	{
		menuMusic = GameObject.Find("musicMainMenu").GetComponent<AudioSource>();
		menuMusic.volume = 0f;
		
		preGameMusic = GameObject.Find("musicPreGame").GetComponent<AudioSource>();
		preGameMusic.volume = 1f;
	}
	
	void Update()
	{
		if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape) && playerCanGoBack && !_GLOBAL.paused)
		{
			StartCoroutine(LoadMenu());
		}
		
		if (animateOn == true)
		{
			StartCoroutine(AnimateAllOn());
			animateOn = false;
		}
	}
	
	void SetParameters ()
	{
		if (background != null)
		{
			background.transform.localScale = new Vector3((Camera.main.ScreenToWorldPoint(new Vector3((Screen.width * screenSizeMultiplier01), 0, 0)).x), 1, Camera.main.ScreenToWorldPoint(new Vector3(0, (Screen.height * screenSizeMultiplier01), 0)).y);
			background.transform.position = new Vector3(0, 0, 0);
		}
		
		if (pauseFilter != null)
		{
			pauseFilter.transform.localScale = new Vector3((Camera.main.ScreenToWorldPoint(new Vector3((Screen.width * screenSizeMultiplier01), 0, 0)).x), 1, Camera.main.ScreenToWorldPoint(new Vector3(0, (Screen.height * screenSizeMultiplier01), 0)).y);
			pauseFilter.transform.position = new Vector3(0, 0, -2);
		}
		
		if (stageObjects[0] != null)
		{
			stageObjects[0].transform.position = new Vector3(0, Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y, 0.4f);
		}
		
		if (stageObjects[1] != null)
		{
			stageObjects[1].transform.localScale = new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * screenSizeMultiplier02, 0, 0)).x, 1, 1);
		}
		
		if (stageObjects[2] != null)
		{
			stageObjects[2].transform.position = new Vector3(0, Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).y, 0.4f);
		}
		
		if (stageObjects[3] != null)
		{
			stageObjects[3].transform.localScale = new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * screenSizeMultiplier02, 0, 0)).x, 1, 1);
		}
		
		if (stageObjects[4] != null)
		{
			stageObjects[4].transform.position = new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x, 0, 0.4f);
		}
		
		if (stageObjects[5] != null)
		{
			stageObjects[5].transform.localScale = new Vector3(1, Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height * screenSizeMultiplier02, 0)).y, 1);
		}
		
		if (stageObjects[6] != null)
		{
			stageObjects[6].transform.position = new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x, 0, 0.4f);
		}
		
		if (stageObjects[7] != null)
		{
			stageObjects[7].transform.localScale = new Vector3(1, Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height * screenSizeMultiplier02, 0)).y, 1);
		}
		
		if (stageObjects[8] != null)
		{
			stageObjects[8].transform.localScale = new Vector3((Camera.main.ScreenToWorldPoint(new Vector3((Screen.width * screenSizeMultiplier01), 0, 0)).x), 1, 0.175f);
			stageObjects[8].transform.position = new Vector3(0, Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y, -0.001f);
		}
		
		if (stageObjects[9] != null)
		{
			stageObjects[9].transform.localScale = new Vector3((Camera.main.ScreenToWorldPoint(new Vector3((Screen.width * screenSizeMultiplier01), 0, 0)).x), 1, 0.175f);
			stageObjects[9].transform.position = new Vector3(0, Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).y, -0.001f);
		}
		
		powerUpBarOffPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x * 2;
		
		if (stageObjects[10] != null)
		{
			stageObjects[10].transform.localScale = new Vector3((Camera.main.ScreenToWorldPoint(new Vector3((Screen.width * screenSizeMultiplier01), 0, 0)).x), 1, 0.025f);
			stageObjects[10].transform.position = new Vector3(powerUpBarOffPos, Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y, -1);
		}
		
		if (stageObjects[11] != null)
		{
			stageObjects[11].transform.localScale = new Vector3((Camera.main.ScreenToWorldPoint(new Vector3((Screen.width * screenSizeMultiplier01), 0, 0)).x), 1, 0.025f);
			stageObjects[11].transform.position = new Vector3(-powerUpBarOffPos, Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).y, -1);
		}
	}
	
	IEnumerator AnimateAllOn()
	{
		playerCanGoBack = false;
		BroadcastMessage("AnimateOn");
		yield return new WaitForSeconds(_GLOBAL.animSpeed);
		playerCanGoBack = true;
	}
	
	void EndGame (int goalNumber)
	{
		Vector3 textPos1 = new Vector3 (0, -3, -5);
		Vector3 textPos2 = new Vector3 (0, 3, -5);
		
		Quaternion rotation = Quaternion.identity;
		rotation.eulerAngles = new Vector3(0, 0, 180);
		
		GameObject[] goalScoreAdd = new GameObject[2];
		goalScoreAdd[0] = Instantiate(stageObjects[12], textPos1, Quaternion.identity) as GameObject;
		goalScoreAdd[1] = Instantiate(stageObjects[13], textPos2, rotation) as GameObject;
		goalScoreAdd[0].transform.parent = GameObject.Find("02_GameManager").transform;
		goalScoreAdd[1].transform.parent = GameObject.Find("02_GameManager").transform;
		
		int playerOneScore = PlayerPrefs.GetInt("PlayerOneScore");
		int playerTwoScore = PlayerPrefs.GetInt("PlayerTwoScore");
		
		if (goalNumber == 0)
		{
			playerOneScore++;
			PlayerPrefs.SetInt("PlayerOneScore", playerOneScore);
		}
		
		else if (goalNumber == 1)
		{
			playerTwoScore++;
			PlayerPrefs.SetInt("PlayerTwoScore", playerTwoScore);
		}
		
		if (playerOneScore == 1)
		{
			goalScoreAdd[0].GetComponent<TextMesh>().text = playerOneScore + " WIN";
		}
		
		else
		{
			goalScoreAdd[0].GetComponent<TextMesh>().text = playerOneScore + " WINS";
		}
		
		if (playerTwoScore == 1)
		{
			goalScoreAdd[1].GetComponent<TextMesh>().text = playerTwoScore + " WIN";
		}
		
		else
		{
			goalScoreAdd[1].GetComponent<TextMesh>().text = playerTwoScore + " WINS";
		}
	}
	
	IEnumerator LoadMenu()
	{
		sound = GameObject.Find("musicHecticube").GetComponent<AudioSource>();
		GameObject.Find("musicHecticube").GetComponent<AudioSource>().Stop();
		
		GameObject.Find("audioGameOverTransition").GetComponent<AudioSource>().Play();
		playerCanGoBack = false;
		BroadcastMessage("AnimateOff");
		yield return new WaitForSeconds(_GLOBAL.animSpeed);
		Application.LoadLevel("01_Menu");
	}
	
	IEnumerator Reload()
	{
		sound = GameObject.Find("musicGameOver").GetComponent<AudioSource>();
		sound.Stop();
		
		if (GameObject.Find("audioGameOverTransition").GetComponent<AudioSource>().isPlaying == true)
		{
			GameObject.Find("audioGameOverTransition").GetComponent<AudioSource>().Stop();
		}
		
		sound = GameObject.Find("audioGameOverTransition").GetComponent<AudioSource>();
		sound.Play();
		playerCanGoBack = false;
		BroadcastMessage("AnimateOff");
		yield return new WaitForSeconds(_GLOBAL.animSpeed);
		
		if (_GLOBAL.ratePopup > -1)
		{
			if (_GLOBAL.ratePopup < 2)
			{
				_GLOBAL.ratePopup++;
				PlayerPrefs.SetInt("Rate Popup", _GLOBAL.ratePopup);
				PlayerPrefs.Save();
				Application.LoadLevel("02_Game");
			}
			
			else
			{
				Application.LoadLevel("07_RateTheGame");
			}
		}
		
		else
		{
			Application.LoadLevel("02_Game");
		}
	}
}
