/*
 * Runs the in-game tutorial as a step machine driven from Update. stepInTutorial indexes the
 * dialogue array, and each step waits for a condition: a timer, five shots fired, a charged shot
 * existing, a goal being hit, or a pause followed by a resume. When that condition holds,
 * AnimateText fades the current line out, moves to the next step and shows its line.
 * stateInTransition blocks a second advance while a fade is still running. Once the step passes
 * the last dialogue entry, tutorialInSession turns false, and only then can a deferred Reload go
 * on to save the tutorial state and load the next scene.
 */
using UnityEngine;
using System.Collections;

public class _05_Tutorial_Manager : MonoBehaviour
{
	public GameObject[] stageObjects = new GameObject[14];
	public GameObject background;
	public GameObject pauseFilter;
	public GameObject[] dialogue = new GameObject[9];
	public GameObject[] tutorialElements = new GameObject[20];
	public int goalNumber;
	public Transform spawnPointTopMin;
	public Transform spawnPointTopMax;
	public Transform spawnPointBottomMin;
	public Transform spawnPointBottomMax;
	public Transform spawnPointLeftMin;
	public Transform spawnPointRightMax;
	public bool playerCanGoBack;
	private AudioSource menuMusic;
	private AudioSource preGameMusic;
	private AudioSource sound;

		
	/// <summary>
	/// SetParameters uses 0.6 to size the background, filter, game lines and power-up bars, and
	/// 1.85 to size the four button lines.
	/// </summary>
	private float screenSizeMultiplier01 = 0.6f;
	private float screenSizeMultiplier02 = 1.85f;
	private float powerUpBarOffPos;
	private float powerUpBarOnPos;
	/// <summary>
	/// Lets the intro animation start only once, on the first Update.
	/// </summary>
	private bool animateOn = true;
	private int tutorialState = 0;
	/// <summary>
	/// Starts at -1 so the first AnimateText call skips the fade-out and shows dialogue[0]; once it
	/// reaches dialogue.Length (9), the tutorial is over.
	/// </summary>
	private int stepInTutorial = -1;
	/// <summary>
	/// Set again by every step change, so a step's one-time enabling block runs on that step's
	/// first frame only.
	/// </summary>
	private bool loadElements = true;
	private float startTime;
	private PlayerController playerController;
	private AIController aiController;
	/// <summary>
	/// Absolute Time.time at which the timed steps (0, 3, 5, 6 and 8) may advance.
	/// </summary>
	private float timeTillOff;
	/// <summary>
	/// Read by AnimateText when it leaves a step, so the value set during step N times step N+1.
	/// For example, step 4 sets 6, so step 5 advances 6 seconds after its line appears.
	/// </summary>
	private float addToTime = 1.75f;
	/// <summary>
	/// True for the whole of AnimateText, so Update's advance checks cannot start it again in the
	/// next frames.
	/// </summary>
	private bool stateInTransition;
	private bool gamePaused;
	private bool tutorialInSession = true;
	/// <summary>
	/// Set by Reload when it is called during the tutorial; Update reruns Reload once the session
	/// ends.
	/// </summary>
	private bool reloadLater;

	void Awake()
	{
		SetParameters ();
		// Both controllers must be on this same GameObject; the AI stays idle until step 8 enables
		// it.
		playerController = GetComponent<PlayerController> ();
		aiController = GetComponent<AIController> ();
	}
		
	void Start()
	{
		menuMusic = GameObject.Find ("musicMainMenu").GetComponent<AudioSource>();
		// Mutes the menu track and brings the pre-game track to full volume for this scene.
		menuMusic.volume = 0;
		preGameMusic = GameObject.Find ("musicPreGame").GetComponent<AudioSource>();
		preGameMusic.volume = 1;
	}
		
	void Update()
	{		
		startTime += Time.deltaTime;

		if (animateOn == true)
		{
			StartCoroutine (AnimateAllOn());
			animateOn = false;
		}

		// Step 0 is timed: it advances 1.75 s after it starts, the initial addToTime.
		if (stepInTutorial == 0 && Time.time >= timeTillOff && stateInTransition == false)
		{
			StartCoroutine (AnimateText());
		}

		if (stepInTutorial == 1)
		{
			if (loadElements == true)
			{
				// Step 1 enables the collider of tutorialElements[0] and advances once the player
				// has fired at least five shots.
				tutorialElements[0].GetComponent<BoxCollider>().enabled = true;
				loadElements = false;
			}
			
			if (playerController.shotsFired >= 5 && stateInTransition == false)
			{
				StartCoroutine (AnimateText());
			}
		}

		if (stepInTutorial == 2)
		{
			// Step 2 advances as soon as any object tagged ShotCharged exists.
			if (GameObject.FindGameObjectWithTag("ShotCharged") != null && stateInTransition == false)
			{
				StartCoroutine (AnimateText());
			}

			// Applied every frame of step 2 but only read at the transition, so step 3 lasts 5 s.
			addToTime = 5f;
		}

		if (stepInTutorial == 3 && Time.time >= timeTillOff && stateInTransition == false)
		{
			StartCoroutine (AnimateText());
		}

		if (stepInTutorial == 4)
		{
			if (loadElements == true)
			{
				// Step 4 reveals the element at index 1, turns on the trails at indices 5 and 6,
				// and reveals both goals at indices 2 and 3 with their colliders.
				tutorialElements[1].GetComponent<MeshRenderer>().enabled = true;
				tutorialElements[1].GetComponent<CapsuleCollider>().enabled = true;
				tutorialElements[1].SendMessage("AnimateOn");
				tutorialElements[5].GetComponent<TrailRenderer>().enabled = true;
				tutorialElements[6].GetComponent<TrailRenderer>().enabled = true;

				tutorialElements[2].GetComponent<MeshRenderer>().enabled = true;
				tutorialElements[2].GetComponent<BoxCollider>().enabled = true;
				tutorialElements[2].SendMessage("AnimateOn");

				tutorialElements[3].GetComponent<MeshRenderer>().enabled = true;
				tutorialElements[3].GetComponent<BoxCollider>().enabled = true;
				tutorialElements[3].SendMessage("AnimateOn");

				loadElements = false;
			}

			// A hit on either goal is enough to advance; each goal's GoalControl raises
			// notifyTutorial.
			bool goalOneHit = tutorialElements[2].GetComponent<GoalControl>().notifyTutorial;
			bool goalTwoHit = tutorialElements[3].GetComponent<GoalControl>().notifyTutorial;
		
			if ((goalOneHit == true && stateInTransition == false) ||
				(goalTwoHit == true && stateInTransition == false))
			{
				StartCoroutine (AnimateText());
			}

			// Gives step 5 its 6 s duration.
			addToTime = 6f;
		}

		if (stepInTutorial == 5)
		{
			if (Time.time >= timeTillOff && stateInTransition == false)
			{
				StartCoroutine (AnimateText());
			}

			// Gives step 6 its 4 s duration.
			addToTime = 4f;
		}

		if (stepInTutorial == 6 && Time.time >= timeTillOff && stateInTransition == false)
		{
			StartCoroutine (AnimateText());
		}

		if (stepInTutorial == 7)
		{
			// Step 7 turns off the collider of element 0 on every frame and enables the collider
			// of element 4 once.
			tutorialElements[0].GetComponent<BoxCollider>().enabled = false;
	
			if (loadElements == true)
			{
				tutorialElements[4].GetComponent<BoxCollider>().enabled = true;
				loadElements = false;
			}

			// Remembers that a pause happened, so the step advances on the first frame after the
			// game is resumed and not while it is still paused.
			if (_GLOBAL.paused == true)
			{
				gamePaused = true;
			}

			if (gamePaused == true && _GLOBAL.paused == false)
			{
				gamePaused = false;
				StartCoroutine (AnimateText());
			}

			// Gives step 8 its 6 s duration.
			addToTime = 6f;
		}
	
		if (stepInTutorial == 8)
		{
			// Step 8 turns element 0's collider back on and starts the AI; when its timer runs
			// out, the step goes past the last dialogue and the tutorial ends.
			tutorialElements[0].GetComponent<BoxCollider>().enabled = true;
			aiController.enabled = true;
			aiController.gameIsInPlay = true;

			if (Time.time >= timeTillOff && stateInTransition == false)
			{
				StartCoroutine (AnimateText());
			}
		}

		// Completes a Reload that was requested during the tutorial; reloadLater is cleared first
		// so the coroutine starts only once.
		if (reloadLater == true && tutorialInSession == false)
		{
			reloadLater = false;
			StartCoroutine (Reload());
		}
	}

	private void SetParameters()
	{
		if (background != null) // BACKGROUND
		{
			// Scales the background to the world X and Y of 60% of the screen size, so it follows
			// the resolution and the camera.
			background.transform.localScale = new Vector3 (Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width * screenSizeMultiplier01, 0, 0)).x, 1, Camera.main.ScreenToWorldPoint (new Vector3 (0, Screen.height * screenSizeMultiplier01, 0)).y);
			background.transform.position = new Vector3 (0, 0, 0);
		}

		if (pauseFilter != null) // PAUSE FILTER
		{
			pauseFilter.transform.localScale = new Vector3 (Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width * screenSizeMultiplier01, 0, 0)).x, 1, Camera.main.ScreenToWorldPoint (new Vector3 (0, Screen.height * screenSizeMultiplier01, 0)).y);
			pauseFilter.transform.position = new Vector3 (0, 0, -2);
		}

		if (stageObjects [0] != null) // TOP BUTTON
		{
			// Places the top and bottom buttons at the world Y of the screen's top and bottom
			// edges, and the left and right buttons at its left and right edges.
			stageObjects [0].transform.position = new Vector3 (0, Camera.main.ScreenToWorldPoint (new Vector3 (0, Screen.height, 0)).y, 0.4f);
		}

		if (stageObjects [1] != null) // TOP BUTTON LINE
		{
			stageObjects [1].transform.localScale = new Vector3 (Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width * screenSizeMultiplier02, 0, 0)).x, 1, 1);
		}

		if (stageObjects [2] != null) // BOTTOM BUTTON
		{
			stageObjects [2].transform.position = new Vector3 (0, Camera.main.ScreenToWorldPoint (new Vector3 (0, 0, 0)).y, 0.4f);
		}

		if (stageObjects [3] != null) // BOTTOM BUTTON LINE
		{
			stageObjects [3].transform.localScale = new Vector3 (Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width * screenSizeMultiplier02, 0, 0)).x, 1, 1);
		}

		if (stageObjects [4] != null) 	// LEFT BUTTON
		{
			stageObjects [4].transform.position = new Vector3 (Camera.main.ScreenToWorldPoint (new Vector3 (0, 0, 0)).x, 0, 0.4f);
		}

		if (stageObjects [5] != null) // LEFT BUTTON LINE
		{
			stageObjects [5].transform.localScale = new Vector3 (1, Camera.main.ScreenToWorldPoint (new Vector3 (0, Screen.height * screenSizeMultiplier02, 0)).y, 1);
		}

		if (stageObjects [6] != null) // RIGHT BUTTON
		{
			stageObjects [6].transform.position = new Vector3 (Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width, 0, 0)).x, 0, 0.4f);
		}

		if (stageObjects [7] != null) // RIGHT BUTTON LINE
		{
			stageObjects [7].transform.localScale = new Vector3 (1, Camera.main.ScreenToWorldPoint (new Vector3 (0, Screen.height * screenSizeMultiplier02, 0)).y, 1);
		}

		if (stageObjects [8] != null) // TOP GAME LINE
		{
			// Game lines span 60% of the screen width and sit slightly in front of the background,
			// at z -0.001.
			stageObjects [8].transform.localScale = new Vector3 (Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width * screenSizeMultiplier01, 0, 0)).x, 1, 0.175f);
			stageObjects [8].transform.position = new Vector3 (0, Camera.main.ScreenToWorldPoint (new Vector3 (0, Screen.height, 0)).y, -0.001f);
		}

		if (stageObjects [9] != null) // BOTTOM GAME LINE
		{
			stageObjects [9].transform.localScale = new Vector3 (Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width * screenSizeMultiplier01, 0, 0)).x, 1, 0.175f);
			stageObjects [9].transform.position = new Vector3 (0, Camera.main.ScreenToWorldPoint (new Vector3 (0, 0, 0)).y, -0.001f);
		}

		// Twice the world X of the right screen edge, which is a position outside the view.
		powerUpBarOffPos = Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width, 0, 0)).x * 2;
	
		if (stageObjects [10] != null) // LEFT POWERUP BAR
		{
			stageObjects [10].transform.localScale = new Vector3 (Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width * screenSizeMultiplier01, 0, 0)).x, 1, 0.025f);
			// The bar at index 10 starts off-screen at +offset along the top edge, and the bar at
			// index 11 starts at -offset along the bottom edge.
			stageObjects [10].transform.position = new Vector3 (powerUpBarOffPos, Camera.main.ScreenToWorldPoint (new Vector3 (0, Screen.height, 0)).y, -1);
		}

		if (stageObjects [11] != null) // RIGHT POWERUP BAR
		{
			stageObjects [11].transform.localScale = new Vector3 (Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width * screenSizeMultiplier01, 0, 0)).x, 1, 0.025f);
			stageObjects [11].transform.position = new Vector3 (-powerUpBarOffPos, Camera.main.ScreenToWorldPoint (new Vector3 (0, 0, 0)).y, -1);
		}
	}

	private IEnumerator AnimateAllOn()
	{
		playerCanGoBack = false;
		// Sends AnimateOn to this object and all its children; back navigation stays blocked until
		// it finishes and AnimateText has shown the first line.
		BroadcastMessage ("AnimateOn");
		yield return new WaitForSeconds (_GLOBAL.animSpeed);
		StartCoroutine (AnimateText());
		playerCanGoBack = true;
	}

	private IEnumerator AnimateText()
	{
		stateInTransition = true;
		
		// At step -1 there is no line to hide, so the first call goes straight to showing
		// dialogue[0].
		if(stepInTutorial >= 0 && stepInTutorial < dialogue.Length)
		{
			dialogue[stepInTutorial].SendMessage("AnimateOff");
			// Waits for the fade-out before deactivating, so the animation can finish.
			yield return new WaitForSeconds (_GLOBAL.animSpeed);
			dialogue[stepInTutorial].SetActive (false);
		}

		stepInTutorial++;
		// Starts the next step's timer only after the fade-out, using the addToTime set by the
		// step just left.
		timeTillOff = Time.time + addToTime;
		loadElements = true;							// enables next element activation in the update function

		if (stepInTutorial < dialogue.Length)
		{
			dialogue[stepInTutorial].GetComponent<MeshRenderer>().enabled = true;
			dialogue[stepInTutorial].SendMessage("AnimateOn");
		}
		else
		{
			// Marks the end of the tutorial, which Reload waits for.
			tutorialInSession = false;
		}

		// Keeps stateInTransition set while the new line animates in, so a change takes 2 ×
		// animSpeed in total (1.2 s at the default 0.6).
		yield return new WaitForSeconds (_GLOBAL.animSpeed);

		stateInTransition = false;
	}

	/// <summary>
	/// The goalNumber parameter hides the public field of the same name.
	/// </summary>
	private void EndGame (int goalNumber)
	{
		Vector3 bottom = new Vector3 (0f, -3f, -5f); 
		Vector3 top = new Vector3 (0f, 3f, -5f);
		Quaternion rotate = Quaternion.identity;
		rotate.eulerAngles = new Vector3 (0f, 0f, 180f);
		
		GameObject[] endgameObjects = new GameObject[2];
		// Creates the two result objects from the prefabs at indices 12 and 13: one at the bottom,
		// and one at the top turned 180° so it reads the right way up for the facing player.
		endgameObjects [0] = Instantiate (stageObjects [12], bottom, Quaternion.identity) as GameObject;			// SPG MENU
		endgameObjects [1] = Instantiate (stageObjects [13], top, rotate) as GameObject;							// CPU MENU

		endgameObjects [0].transform.parent = GameObject.Find ("02_GameManager").transform;
		endgameObjects [1].transform.parent = GameObject.Find ("02_GameManager").transform;			
		
		int playerOneScore = PlayerPrefs.GetInt("PlayerOneScore");								// get playerone score
		int playerTwoScore = PlayerPrefs.GetInt("PlayerTwoScore");								// get playertwo score

		// A goal number of 0 gives the bottom side WIN and the top side LOSE, 1 gives the reverse,
		// and any other value leaves both texts as they are.
		if (goalNumber == 0)			// playerOne
		{
			endgameObjects[0].GetComponent<TextMesh>().text = "WIN";
			endgameObjects[1].GetComponent<TextMesh>().text = "LOSE";
		}
		else if (goalNumber == 1)		// playerTwo
		{
			endgameObjects[0].GetComponent<TextMesh>().text = "LOSE";
			endgameObjects[1].GetComponent<TextMesh>().text = "WIN";
		}
		// An early match end fades off the dialogue on screen and jumps to step 7 so AnimateText
		// moves on to step 8 instead of leaving the tutorial stalled.
		if (stepInTutorial < 7)
		{
			dialogue[stepInTutorial].SendMessage("AnimateOff");
		}
		// Any step up to 7 is forced to 7, so AnimateText advances to step 8; at step 8 or later
		// nothing changes.
		if (stepInTutorial <= 7)
		{
			stepInTutorial = 7;
			StartCoroutine (AnimateText());
		}
	}

	private IEnumerator LoadMenu()	// This IS AUTOMATICALLY CALLED BY THE BUTTON TRANSFORMATION :: ButtonClick.cs
	{
		sound = GameObject.Find("musicHecticube").GetComponent<AudioSource>();
	
		if (sound.isPlaying)
		{
			GameObject.Find("musicHecticube").GetComponent<AudioSource>().Stop();
			GameObject.Find("audioGameOverTransition").GetComponent<AudioSource>().Play();
		}
		else
		{
			GameObject.Find ("audioBackToMenu").GetComponent<AudioSource>().Play ();
		}

		// Back navigation is blocked and everything is animated off before the menu scene loads.
		playerCanGoBack = false;
		BroadcastMessage ("AnimateOff");
		yield return new WaitForSeconds (_GLOBAL.animSpeed);
		Application.LoadLevel ("01_Menu");
	}
	
	private IEnumerator Reload()		// LOADS THE GAME :: TITLE MANAGER
	{
		// While the tutorial runs, the request is only recorded; Update calls Reload again after
		// the last step.
		if (tutorialInSession)
		{
			reloadLater = true;
			yield return null;
		}
		else 
		{
			sound = GameObject.Find("musicGameOver").GetComponent<AudioSource>();
			sound.Stop ();
	
			// Restarts the transition sound if it is already playing.
			if (GameObject.Find("audioGameOverTransition").GetComponent<AudioSource>().isPlaying)
			{
				GameObject.Find("audioGameOverTransition").GetComponent<AudioSource>().Stop();
			}
				
			sound = GameObject.Find("audioGameOverTransition").GetComponent<AudioSource>();
			sound.Play ();
		
			playerCanGoBack = false;
			BroadcastMessage ("AnimateOff");
			yield return new WaitForSeconds (_GLOBAL.animSpeed);
		
			// The first completion stores tutorialState 1 in memory and in PlayerPrefs and loads
			// the game scene; later completions return to the menu.
			if (_GLOBAL.tutorialState == 0)
			{
				_GLOBAL.tutorialState = 1;
				PlayerPrefs.SetInt ("Tutorial State", 1);
				Application.LoadLevel ("02_Game");
			}
			else if (_GLOBAL.tutorialState == 1)
			{
				Application.LoadLevel ("01_Menu");
			}
		}
	}
}
