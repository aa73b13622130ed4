// this script manages the touch controls for the player to instantiate and move shots

using UnityEngine;
using System.Collections;

/// <summary>
/// Handles touch input for up to two pucks: pause-menu taps, spawning a puck inside its touch
/// region, dragging it, and firing it when the finger lifts.
/// </summary>
public class PlayerController : MonoBehaviour {

	public GameObject[] shot = new GameObject[2];			// holds shot prefab
	public GameObject[] touchRegion = new GameObject[2];	// touch region boxes

	public GameObject pauseRegion;
	public GameObject pauseScreenFilter;
	public GameObject[] pausedText = new GameObject[3];
	public GameObject buttonResume;						// will resume game
	public GameObject buttonMainMenu;					// will go back to main menu
	public Transform[] spawnLimits = new Transform[6];	// puck spawn limit setups

	private bool touchable;
	private bool pauseable;
	private GameObject[] currentShot = new GameObject[2];	// keeps track of which shot is being used based on the touches
	private Ray[] myRay = new Ray[2];						// used to keep track to see if touch region is being hit
	private Transform origin;
	private Transform destination;
	private Touch[] recordedTouch = new Touch[2];			// track each touch
	private bool[] playerIsTouching = new bool[2];			// to check if the player is touching
	private bool[] shotNotInstantiated = new bool[2];		// to check if the shot has been instantiated or not
	private Vector3[] touchStartPosition = new Vector3[2];	// the touch (finger) position at the beginning of touch
	private Vector3[] touchCurrentPosition = new Vector3[2];	// to keep track of touch (finger) position
	private Vector3[] touchFingerPosition = new Vector3[2];	// to keep track of where the finger is in real time
	private Vector3[] extendedTouchPosition = new Vector3[2];
	private Quaternion correctShotRotation = Quaternion.identity;
	private Vector3[] shotSpawnPosition = new Vector3[2];	// set shot position to not exceed the limit if the finger dragged beyond the bounds

	/// <summary>
	/// Holds -1 while no finger controls that slot, after a fire.
	/// </summary>
	private int[] recordedTouchNum = new int[2];		// finger id of the touch controlling each puck
	private Quaternion[] newRotation = new Quaternion[2];
	private GameObject[] arrowhead = new GameObject[2];
	private MeshRenderer[] arrowheadVisible = new MeshRenderer[2];

	private float counter;
	private float distance;
	private float lineDrawSpeed = 6f;					// used to draw the line
	private LineRenderer[] lineRenderer = new LineRenderer[2];

	private AudioSource menuMusic;
	private AudioSource preGameMusic;
	private AudioSource sound;
	private AIController aiController;
	private PowerupBarControl powerupBarControl;
	private Powerups powerups;
	private bool firstTouch = true;
	private float[] lastPosition = new float[2];		// keeps track of last position to compare against the current one for puck's rotational direction (left or right)
	private float[] defaultZRotation = new float[2];	// default z rotation of each puck
	private float[] newDefaultZRotation = new float[2];	// current z rotation of each puck while it is being moved
	private float[] dist = new float[2];

	// shots fired counter for level specific powerups and level completion: a player can only fire 5 shots in a level, the 6th is the charge shot
	public int shotsFired;
	/// <summary>
	/// Counts at most one shot after the first five have been fired.
	/// </summary>
	public int chargeShotFired;

	//======================================================================
	void Awake ()
	{
		myRay[0] = new Ray();
		myRay[1] = new Ray();

		shotNotInstantiated[0] = true;			// no shots have been instantiated yet
		shotNotInstantiated[1] = true;			// no shots have been instantiated yet

		aiController = GetComponent<AIController>();
		powerupBarControl = GetComponent<PowerupBarControl>();
		powerups = GetComponent<Powerups>();
		defaultZRotation[0] = 0f;	
		// Matches the spawn rotation: slot 1's puck is turned 180 degrees.
		defaultZRotation[1] = 180f;	
	}

	//======================================================================
	void Start ()
	{
		// Touch starts off (touchable is false) and TurnTouchOn flips it on after the intro
		// animation.
		StartCoroutine(TurnTouchOn());

		// prevent player from controlling right puck in practice mode
		if (_GLOBAL.modeSelect == 0)
			touchRegion[1].GetComponent<BoxCollider>().enabled = false;
	}

	//======================================================================
	void Update ()
	{
		// run through all touches
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch recordedTouch = Input.GetTouch(i);	// store each touch
			
			// run through only two touches
			for (int count = 0; count < Input.touchCount && count < 2; count++)
			{
				// PAUSE BUTTON
				if (recordedTouch.phase == TouchPhase.Began)
					{
						// Runs once per value of count, so one began touch can be raycast twice,
						// and a tap on a toggle can toggle twice.
						PauseGame(recordedTouch, i, count);
					}
			}
		
			// run through only two touches
			for (int count = 0; count < 2; count++)
			{
				// PLAYER LOCATE TOUCH
				// locate the touches within the touch region, this runs only once at the beginning, 
				// then jumps to move shot when second touch condition is true
				if (playerIsTouching[count] == false
					&& recordedTouch.phase == TouchPhase.Began)
					{
						// Every slot whose finger is free tests the same touch, but
						// LocateTouchPosition only takes it when the ray hits that slot's
						// touchRegion.
						LocateTouchPosition(recordedTouch, i, count);
					}
			}
			
			// run through only two touches
			for (int count = 0; count < 2; count++)
			{
				// PLAYER MOVES
				// adjust shot's x position if player moves on the touch screen, automatically jumps to this on second touch
				// if player lifts finger (finger is touching if second touch is true), then it fires
				// else statement is needed if player lifts finger outside the touch region
				if (playerIsTouching[count] == true
					&& recordedTouch.fingerId == recordedTouchNum[count])
					{
						// Stationary counts as movement so a held finger keeps updating rotation
						// and charge.
						if ((recordedTouch.phase == TouchPhase.Moved && touchable == true)
							|| (recordedTouch.phase == TouchPhase.Stationary && touchable == true) )
							{
								MoveShot(recordedTouch, count);
							}
						else if (recordedTouch.phase == TouchPhase.Ended || recordedTouch.phase == TouchPhase.Canceled || touchable == false)
							{
								// Also fires when the system cancels the touch or touch has been
								// turned off, such as on pause or game over, so a held puck is
								// released.
								FireShot(count);
							}
					}
			}
		}
	}

	// PAUSE GAME
	//======================================================================
	void PauseGame (Touch recordedTouch, int i, int count)
	{
		// prevent PauseGame from running before the screen has completed adjusting after resuming
		if (pauseable == true)
		{
			// Only the first hit within 1000 units is checked, so anything in front of a button
			// blocks it.
			myRay[count] = Camera.main.ScreenPointToRay(recordedTouch.position);		// shoot virtual ray into touch position
			RaycastHit hit;																// keep track of where the ray ends
			if (Physics.Raycast(myRay[count], out hit, 1000))							// if something is hit along the way
			{
				// toggle pause so that the touch screen can't be played when pause screen is on
				if (hit.collider.gameObject == pauseRegion)
				{
					if (touchable == true)
					{
						// A timeScale of 0 stops physics and scaled-time waits until resume sets
						// it back to 1.
						Time.timeScale = 0.0f;
						_GLOBAL.paused = true;
						pauseRegion.GetComponent<BoxCollider>().enabled = false;
						pauseScreenFilter.GetComponent<MeshRenderer>().enabled = true;
						for (int j = 0; j < 3; j++)
							pausedText[j].GetComponent<MeshRenderer>().enabled = true;
						buttonResume.GetComponent<MeshRenderer>().enabled = true;
						buttonResume.GetComponent<BoxCollider>().enabled = true;
						buttonMainMenu.GetComponent<MeshRenderer>().enabled = true;
						buttonMainMenu.GetComponent<BoxCollider>().enabled = true;
					}
					
					// Called even if touchable was already false; a second tap then turns it back
					// on without unpausing.
					TouchableToggle();

					// AI mode on/off
					if (_GLOBAL.modeSelect == 0)
					{
						if (aiController.enabled)
							aiController.enabled = false;
					}
				}
				
				// resume button: on main game screen when paused, this texture shows and toggles the pause back
				if (hit.collider.gameObject == buttonResume)
				{
					if (touchable == false)
					{
						Time.timeScale = 1.0f;
						_GLOBAL.paused = false;
						pauseRegion.GetComponent<BoxCollider>().enabled = true;
						pauseScreenFilter.GetComponent<MeshRenderer>().enabled = false;
						for (int j = 0; j < 3; j++)
							pausedText[j].GetComponent<MeshRenderer>().enabled = false;
						buttonResume.GetComponent<MeshRenderer>().enabled = false;
						buttonResume.GetComponent<BoxCollider>().enabled = false;
						buttonMainMenu.GetComponent<MeshRenderer>().enabled = false;
						buttonMainMenu.GetComponent<BoxCollider>().enabled = false;
					}

					// Flips touchable back on only if the unpause branch just ran while touchable
					// was false.
					TouchableToggle();

					// AI mode on/off
					if (_GLOBAL.modeSelect == 0)
					{
						if (!aiController.enabled)
							aiController.enabled = true;
					}
				}

				// main menu button: on main game screen when paused, this texture shows and toggles to load main menu
				if (hit.collider.gameObject == buttonMainMenu)
				{
					// timeScale must go back to 1 before leaving, or the next scene would start
					// frozen.
					Time.timeScale = 1.0f;
					_GLOBAL.paused = false;
					pauseScreenFilter.GetComponent<MeshRenderer>().enabled = false;
					for (int j = 0; j < 3; j++)
						pausedText[j].GetComponent<MeshRenderer>().enabled = false;
					buttonResume.GetComponent<MeshRenderer>().enabled = false;
					buttonResume.GetComponent<BoxCollider>().enabled = false;
					buttonMainMenu.GetComponent<MeshRenderer>().enabled = false;
					buttonMainMenu.GetComponent<BoxCollider>().enabled = false;
	
					SendMessageUpwards("LoadMenu");
					
					// Blocks further pause taps while the menu loads.
					pauseable = false;
				} 
			}
		}
	}


	// LOCATE & LOAD PUCK POSITION
	//======================================================================
	void LocateTouchPosition (Touch recordedTouch, int i, int count)
	{
		// The touchable check follows the raycast, so the ray is still cast while touch is off.
		myRay[count] = Camera.main.ScreenPointToRay(recordedTouch.position);			// shoot virtual ray into touch position
		RaycastHit hit;																	// keep track of where the ray ends
		if (Physics.Raycast(myRay[count], out hit, 1000) && 							// if something is hit along the way
			touchable == true &&
			hit.collider.gameObject == touchRegion[count] && playerIsTouching[count] == false)
		{
			// turn BG volume down and set gameplay music to overlap prequel music
			if (firstTouch == true && Application.loadedLevelName == "02_Game")
			{
				// On the first valid touch in 02_Game, the pre-game music is silenced, the game
				// music starts and the AI is toggled on once.
				GameObject.Find("musicPreGame").GetComponent<AudioSource>().volume = 0f;
				GameObject.Find("musicHecticube").GetComponent<AudioSource>().Play();
				GameObject.Find("audioGameStart").GetComponent<AudioSource>().Play();
				firstTouch = false;
				aiController.AIToggle();
			}

			playerIsTouching[count] = true;						// trigger for playerTouch: so that player movement can be tracked in update.
			// Ties this slot to this finger id so later phases of only this finger move and fire
			// it.
			recordedTouchNum[count] = recordedTouch.fingerId;	// record touch number
			LoadShot(recordedTouch, count);						// load puck into the touch position
		}
	}

	//======================================================================
	void LoadShot (Touch recordedTouch, int count)
	{
		// keep track of where the player's first touch (finger) position
		touchStartPosition[count] = Camera.main.ScreenToWorldPoint(recordedTouch.position);
		
		// Clamped to spawnLimits[0] and [1] in x; y comes from the slot's own row.
		shotSpawnPosition[count] = touchStartPosition[count];	// prepare puck's spawn position
		
		// set x to not exceed the limit if the finger dragged beyond the bounds
		if (touchStartPosition[count].x < spawnLimits[0].position.x)
			shotSpawnPosition[count].x = spawnLimits[0].position.x;
		else if (touchStartPosition[count].x > spawnLimits[1].position.x)
			shotSpawnPosition[count].x = spawnLimits[1].position.x;
		
		// each player uses two pucks, this make sure that the second player's puck is initially rotated 180 degree and sets the spawn position
		if (count == 0)
			{
				shotSpawnPosition[count].y = spawnLimits[2].position.y;
			}
			if (count == 1)
			{
				shotSpawnPosition[count].y = spawnLimits[5].position.y;
				// Slot 1 spawns turned 180 degrees; slot 0 uses newRotation[0], which stays at
				// default identity.
				newRotation[count].eulerAngles = new Vector3(0, 0, 180);
			}
		
		// All pucks sit on z = -0.2, whatever depth ScreenToWorldPoint returned.
		touchStartPosition[count].z = -0.2f;	// make sure z is properly set in 3D environment
		shotSpawnPosition[count].z = -0.2f;	// make sure z is properly set in 3D environment

		// instantiate shot / puck
		currentShot[count] = Instantiate(shot[count], shotSpawnPosition[count], newRotation[count]) as GameObject;

		// organize all the pucks (4: 2 for each player) into the game manager so that they're not all
		// over the place in name and can be easily read in the editor's hierarchy
		currentShot[count].transform.parent = GameObject.Find("02_GameManager").transform;
		
		lastPosition[count] = currentShot[count].transform.position.x;	// used to check puck's rotation
		// Marks a live puck so FireShot sends it forward exactly once.
		shotNotInstantiated[count] = false;	// turn shot not instantiated flag off since it's been instantiated
		newDefaultZRotation[count] = defaultZRotation[count];
	}

	//======================================================================
	void MoveShot (Touch recordedTouch, int count)
	{
		myRay[count] = Camera.main.ScreenPointToRay(recordedTouch.position);	// shoot virtual ray into touch position
		RaycastHit hit;															// keep track of where the ray ends
		if (Physics.Raycast(myRay[count], out hit, 1000))							// if something is hit along the way
		{
			touchCurrentPosition[count] = Camera.main.ScreenToWorldPoint(recordedTouch.position);
			touchCurrentPosition[count].z = -0.2f;	// make sure z is properly set in 3D environment
			// Only y is stored, for the charge distance below; the puck's own y is fixed to its
			// row next.
			touchFingerPosition[count].y = touchCurrentPosition[count].y;

			// keep track of the touch (finger) position in real time; this will be used to get distance between puck and finger
			float distance = Vector3.Distance(touchStartPosition[count], touchCurrentPosition[count]);
			
			// keep track of where the player is touching to position the puck
			if(count == 0)
				touchCurrentPosition[count].y = spawnLimits[2].position.y;
			else
				touchCurrentPosition[count].y = spawnLimits[5].position.y;
				
			// A charged puck's limits are 0.15 inside the spawn limits on each side.
			float[] xPosLimit = new float[2];		// detects puck x pos limits

			xPosLimit[0] = spawnLimits[0].position.x;	// Left bound			
			xPosLimit[1] = spawnLimits[1].position.x;	// Right bound

			// Assumes the spawned puck has a ShotController; without one this throws.
			if (currentShot[count].GetComponent<ShotController>().shotCharged)
			{
				xPosLimit[0] = spawnLimits[0].position.x + 0.15f;	// Left bound			
				xPosLimit[1] = spawnLimits[1].position.x - 0.15f;	// Right bound
			}
			else
			{
				xPosLimit[0] = spawnLimits[0].position.x;	// Left bound			
				xPosLimit[1] = spawnLimits[1].position.x;	// Right bound
			}
			
			// this if statement keeps the puck from going beyond the bounds when the player's finger goes past it
			if (touchCurrentPosition[count].x < xPosLimit[0])
				touchCurrentPosition[count].x = xPosLimit[0];
			else if (touchCurrentPosition[count].x > xPosLimit[1])
				touchCurrentPosition[count].x = xPosLimit[1];
			
			// move the puck around
			currentShot[count].transform.position = touchCurrentPosition[count];
			
			// Increment z rotation based on x delta rotation
			Vector3 newRotation = currentShot[count].transform.eulerAngles;		// keeps track of the puck's rotation
			
			// distance the puck has travelled since its first spawn is used to determine how much the puck should spin
			float travelDistance = currentShot[count].transform.position.x - lastPosition[count];
			
			// this tells the puck how much to rotate relative to its travelled distance
			newDefaultZRotation[count] = newDefaultZRotation[count] + travelDistance * 30;
			
			// Spin is 30 degrees per unit of x moved, damped by 0.75 each frame toward the default
			// so it settles back when the finger stops.
			if (count == 0)
			{
				// only rotate when the puck's rotation differs from its default rotation
				if (newDefaultZRotation[count] > defaultZRotation[count] || newDefaultZRotation[count] < defaultZRotation[count])
				{
					// Example: moving 0.2 units adds 6 degrees, then damping leaves 4.5.
					newDefaultZRotation[count] = newDefaultZRotation[count] * 0.75f;
					newRotation = new Vector3(0, 0, -newDefaultZRotation[count]);
				}
			}
			else if (count == 1)
			{
				// only rotate when the puck's rotation differs from its default rotation
				if (newDefaultZRotation[count] > defaultZRotation[count] || newDefaultZRotation[count] < defaultZRotation[count])
				{
					// Slot 1 damps its offset from 180 instead, so it settles back at 180 rather
					// than 0.
					newDefaultZRotation[count] = defaultZRotation[count] + (newDefaultZRotation[count] - defaultZRotation[count]) * 0.75f;
					newRotation = new Vector3(0, 0, newDefaultZRotation[count]);
				}
			}

			// detect powerup charge
			if (powerupBarControl.charged[count])
			{
				// Vertical drag from the touch's start; 2 world units either way spends the
				// charge.
				dist[count] = touchFingerPosition[count].y - touchStartPosition[count].y;
				
				// positive or negative hit
				if (dist[count] < 0)
					dist[count] = dist[count] * -1;
				
				if (dist[count] >= 2)
				{
					// Charge is used up the moment the drag reaches 2 units, not on release.
					powerupBarControl.charged[count] = false;
					powerupBarControl.depleting[count] = true;
				}
			}	

			// Rebuilt from scratch each frame, so x and y rotation are always 0.
			currentShot[count].transform.eulerAngles = newRotation;		// only rotates the z direction
			lastPosition[count] = currentShot[count].transform.position.x;
		}	
	}

	//======================================================================
	void FireShot (int count)
	{
		if (playerIsTouching[count] == true)
			{
				// send fire command to puck to fire it upward
				if (shotNotInstantiated[count] == false)
				{
					// AI player's puck has a different initial rotation than the player's
					if (count == 0)
						newRotation[count].eulerAngles = new Vector3(0, 0, 0);
					else
						newRotation[count].eulerAngles = new Vector3(0, 0, 180);

					// The puck moves itself; this script only tells it to go once.
					currentShot[count].SendMessage("MoveShotForward");
					// Set back to true so this same finger can't fire the puck again.
					shotNotInstantiated[count] = true;
					
					// count the number of shots for level specific powerups: 5 shots + 1 charge shot
					if (shotsFired < 5)
						shotsFired++;
					else if (chargeShotFired < 1)
						chargeShotFired++;
				}
				
				// reset rotational value
				newDefaultZRotation[count] = defaultZRotation[count];
				
				// reset touch numbers / make player not touching
				recordedTouchNum[count] = -1;
				// Frees the slot for a new began touch to spawn the next puck.
				playerIsTouching[count] = false;
			}

	}


	//======================================================================
	IEnumerator TurnTouchOn ()
	{
		// Uses scaled time, so a timeScale of 0 would stop this wait.
		yield return new WaitForSeconds(_GLOBAL.animSpeed);	// wait for animation to end before turning touch on
		pauseable = true;
		// Toggles rather than sets, so it relies on touchable starting false.
		TouchableToggle();
	}


	// this is here because there's no animation for gameover on the main screen like there is with the level
	//======================================================================
	void TurnTouchOff ()
	{
		pauseable = false;
		// A toggle: if touch is already off when this arrives, it turns touch back on.
		TouchableToggle();
	}

	//======================================================================
	void TouchableToggle ()
	{
		// Every call flips the state, so callers must pair on and off, for pause and resume alike.
		if (touchable == true)
			touchable = false;
		else
			touchable = true;
	}
}
