// this is the script attached to both goal GameObjects

using UnityEngine;
using System.Collections;

/// <summary>
/// Sits on each goal; a hit from an object tagged "Cube" plays a horn, shakes the camera, speeds
/// the goal up, flashes it and shrinks its width, and the fifth hit starts the game-over sequence.
/// </summary>
public class GoalControl : MonoBehaviour {

	public float baseGoalSpeed = 0.01f;			// the goal's speed
	public float goalImmunityTime = 1f;			// goal's immunity time, it won't get hit while this number of seconds elapse when it moves away from the cube
	public float speedIncrement = 0.01f;
	public static float goalResetTime = 2f;		// used for goal lerp fx
	public GameObject goalLimitLeft;			// ensures goal on left can't move too far to the right
	public GameObject goalLimitRight;			// ensures goal on right can't move too far to the left
	public GameObject otherGoal;				// for 5-hit gameover, need to disable the goal's collider

	public int goalNumber;						// which goal is this? 0 = left, 1 = right
	public bool goalScored;						// has the goal been scored on?
	public bool notifyTutorial;					// goal hit counter that notifies the tutorial tip script

	private float currentGoalSpeed;				// used for goal movement lerp
	private float sizeIncrement = 0.15f;		// increment to shrink goal after hit
	private float sizeIncrementFinal = 0.4f;	// increment to shrink goal after 5th and final hit
	private float speed = 15f;					// used for goal's alpha lerp
	private float fastSpeed = 8f;				// speeds up goal when 5th hit and final one
	private float scaleSpeed = 1f;				// speeds up goal scaling after being hit
	private bool isGoingRight;					// used to determine which direction the goal needs to go
	private Vector3 goalPosition;				// goal's position
	private Vector3 currentGoalSize;			// goal's current size when scaling down
	private float goalHitCounter;				// counter for number of times hit
	private _02_Game_Manager gameManager;		// reference to this script
	private bool flashGoal;						// flag to flash the goal
	private bool gameover;						// so the gameover screen and such only happens once
	private float stopFlash;					// time to stop flashing after 5th and final goal hit
	private Vector3 goalStartPosition;			// goal's starting position
	private AudioSource sound;					// holds a reference to randomly chosen goal horn sound

	//======================================================================

	void Start () {

		// see if goal is facing left or right
		if (goalNumber == 0) isGoingRight = false;
		else if (goalNumber == 1) isGoingRight = true;

		// Stored but never read in this script.
		goalStartPosition = transform.position;			// set starting postion
		currentGoalSpeed = baseGoalSpeed;				// for goal movement lerp

		// set specific game manager only for level 02 because it's the only level with 5 hit max
		if (Application.loadedLevelName == "02_Game")
			gameManager = GameObject.Find("02_GameManager").GetComponent<_02_Game_Manager>();
	}
	
	//======================================================================

	void Update () {

		// Read every frame even before the intro animation ends, so the screen-edge check below
		// always uses the current position.
		goalPosition = transform.position;

		// only perform this after the animation lerp is done
		if (Time.time > _GLOBAL.animSpeed)
		{
			// goal on the left or right goal
			if (isGoingRight == false)					goalPosition.x -= currentGoalSpeed * Time.deltaTime;
			else if (isGoingRight == true)				goalPosition.x += currentGoalSpeed * Time.deltaTime;
			// Speed is in world units per second, so the base 0.01 moves the goal only 0.01 units
			// each second.
			transform.position = goalPosition;
		}

		// this makes sure the goal doesn't run off the screen when the game is paused and the player
		// changes the screen ratio to a bigger one, which would increase the world's screen to pixel ratio
		if (goalPosition.x <= Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x ||
			goalPosition.x >= Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x)
		{
			// Snaps the goal to world x = 0 rather than clamping it, so a goal pushed past either
			// screen edge jumps to the middle.
			goalPosition.x = 0;
			transform.position = goalPosition;
		}

		// flash goal, similar to cube
		if (flashGoal)
		{
			// PingPong at speed 15 swings the colour between color[0] and color[4] about 7.5 times
			// a second.
			GetComponent<Renderer>().material.color = Color.Lerp(_GLOBAL.color[0], _GLOBAL.color[4], Mathf.PingPong(Time.time * speed, 1f));
			
			// stopFlash is set on the hit to Time.time + goalResetTime, so the flash lasts 2
			// seconds by default.
			if (Time.time >= stopFlash)
			{
				flashGoal = false;
				// Restores the base colour so the goal doesn't stay stuck partway through the
				// blend.
				GetComponent<Renderer>().material.color = _GLOBAL.color[0];
			}		
		}
	}

	// used for left and right goal directions
	//======================================================================
	void OnTriggerEnter (Collider other)
	{
		// The limit objects act as triggers that flip direction; a goal that never touches one
		// keeps moving one way until the screen-edge snap in Update.
		if (other.gameObject == goalLimitLeft)				isGoingRight = true;
		else if (other.gameObject == goalLimitRight)		isGoingRight = false;
	}

	//======================================================================
	void OnCollisionEnter (Collision collision)
	{
		// if the goal is hit by the cube
		if (goalScored == false && collision.gameObject.tag == "Cube")
		{
			// Random.Range with ints excludes the upper bound, so this picks one of audioGoal01 to
			// audioGoal05.
			sound = GameObject.Find("audioGoal0" + Random.Range(1, 6)).GetComponent<AudioSource>();
			sound.Play();

			// Counted before the coroutines start, since both read it to tell a normal hit from
			// the fifth.
			goalHitCounter++;	// increment goal counter

			Camera.main.SendMessage("CameraShakeTrigger");		// shake the main camera

			StartCoroutine(GoalScored());		// speed up goal
			StartCoroutine(ScaleGoalDown());	// scale down goal

			// Uses the static goalResetTime, shared by both goals, so the flash matches the speed
			// and scale lerps.
			stopFlash = Time.time + goalResetTime;
			flashGoal = true;

			// notify tutorial that goal has been hit
			if (Application.loadedLevelName == "05_Tutorial" &&
				notifyTutorial == false)
				notifyTutorial = true;
		}
	}

	//======================================================================
	IEnumerator GoalScored ()
	{
		// While true, OnCollisionEnter ignores further hits, so one hit can't be counted twice
		// during the 2-second reset.
		goalScored = true;		// flag to notify goal has been scored on

		float elapsedTime = 0f;

		// speed and scale for 5th and final goal hit
		if (goalHitCounter >= 5)
		{
			// On the fifth hit the start speed becomes 0, so the goal eases from standing still up
			// to base speed instead of bursting forward.
			fastSpeed = 0f;
			scaleSpeed = 0.5f;
		}

		// lerp to make goal move faster when it's hit
		while(elapsedTime < goalResetTime)
		{
			// The double SmoothStep gives a steeper ease; at half time t = 0.5 the blend factor is
			// still 0.5, and it flattens harder near both ends.
			currentGoalSpeed = Mathf.Lerp(fastSpeed, baseGoalSpeed, Mathf.SmoothStep(0.0f, 1.0f, Mathf.SmoothStep(0.0f, 1.0f, elapsedTime / goalResetTime)));
			elapsedTime += Time.deltaTime;
			yield return 0f;
		}

		// Sets the exact base speed, since the last lerp frame can stop just short of t = 1.
		currentGoalSpeed = baseGoalSpeed;
		
		yield return new WaitForSeconds(goalImmunityTime);

		goalScored = false;
	}

	//======================================================================
	IEnumerator ScaleGoalDown ()
	{
		// lerp to scale down goal after being hit
		float scaleTime = 0f;		// used for lerp

		// Starts from the current scale, so each hit shrinks the goal further from wherever it
		// was.
		currentGoalSize = transform.localScale;
		Vector3 newGoalSize = currentGoalSize;

		// set final sizes
		if (goalHitCounter < 5)
			newGoalSize.x -= sizeIncrement;
		else if (goalHitCounter == 5)
			newGoalSize.x -= sizeIncrementFinal;

		// The loop runs for goalResetTime, but with scaleSpeed 0.5 the lerp argument reaches 1
		// halfway, so the final shrink finishes in 1 second and then holds.
		while(scaleTime < goalResetTime)
		{
			// Example: scale x 1.0 shrinks to 0.85 on a normal hit, or by 0.4 on the fifth.
			transform.localScale = Vector3.Lerp(currentGoalSize, newGoalSize, Mathf.SmoothStep(0.0f, 1.0f, Mathf.SmoothStep(0.0f, 1.0f, scaleTime / (goalResetTime * scaleSpeed))));
			scaleTime += Time.deltaTime;

			// game over section
			if (goalHitCounter >= 5 && scaleTime >= goalResetTime)
			{
				// Only runs on the loop's last frame, after the shrink has finished.
				GetComponent<MeshRenderer>().enabled = false;							// hide goal
				otherGoal.GetComponent<BoxCollider>().enabled = false;		// disable other goal's box collider
			}

			// game over only once, not for every remaining loop of this IEnumerator
			if (goalHitCounter >= 5 && gameover == false)
			{
				// Set first, so the music and end-game calls below run once and not on every later
				// frame of this loop.
				gameover = true;

				// gameManager is only looked up in 02_Game, so every use of it has to stay behind
				// this same level check.
				if (Application.loadedLevelName == "02_Game")
					gameManager.playerCanGoBack = false;			// can't go back to pause menu

				// level specific music cut offs
				if (Application.loadedLevelName == "02_Game")
					GameObject.Find("musicHecticube").GetComponent<AudioSource>().Stop();
				else if (Application.loadedLevelName == "05_Tutorial")
					GameObject.Find("musicPreGame").GetComponent<AudioSource>().volume = 0f;

				// cut off music and directly play these sounds (can't use SendMessageUpwards, it sends it to the goal in the other direction and the audio
				// would play for 5 seconds, which is not desirable)
				GameObject.Find("musicHecticube").GetComponent<AudioSource>().Stop();
				// Lookups by name throw if the object isn't in the loaded scene, so every level
				// that reaches five hits needs these objects.
				GameObject.Find("audioGameOver").GetComponent<AudioSource>().Play();
				GameObject.Find("musicGameOver").GetComponent<AudioSource>().Play();

				// Runs on its own so the shrink loop can keep going during the 3-second delay
				// before reload.
				StartCoroutine(EndGameTemp());
			}
			yield return null;
		}
	}

	//======================================================================
	IEnumerator EndGameTemp ()
	{
		// Waits on no Time.timeScale condition: this delay uses scaled time, so pausing would
		// delay the reload.
		GameObject.Find("Cube").SendMessage("SlowCubeDown");		// slow down cube
		// SendMessageUpwards needs a receiver on this object or a parent, or Unity logs an error.
		gameObject.SendMessageUpwards("TurnTouchOff");				// turn touch control off to prevent more shot instantiation during the game over
		gameObject.SendMessageUpwards("AIToggle");					// turn AI off (or disable AI controller)
		gameObject.SendMessageUpwards("EndGame", goalNumber);		// display game over / victory text
		// Scaled time: pausing stretches this delay.
		yield return new WaitForSeconds(3f);
		// Reload is whatever the parent handler does; it is sent only after the text has been
		// shown for 3 seconds.
		gameObject.SendMessageUpwards("Reload");					// load level again
	}
}
