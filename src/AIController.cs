/*
 * Drives a computer-controlled shooter that spawns shots near a tracked cube. Each frame, Update
 * calls Locator to refresh a jittered, clamped spawn x. It then starts the Shooter coroutine when
 * the shot timer has expired, play is on and no shot is charging. Shooter either fires at once or
 * holds the shot in a charging loop, which follows the cube's predicted x and tilts with its
 * motion until the shot's ShotController reports it charged, and then schedules the next shot. A
 * separate coroutine spends a charged power-up in bar slot 1 after a short random delay.
 */
using UnityEngine;
using System.Collections;

public class AIController : MonoBehaviour {

	public GameObject cube;
	public GameObject shot;
	public Transform shotSpawnBase;
	public bool gameIsInPlay;
	public float shotRatio;

	private Vector3 shotSpawnPosition;
	private Quaternion correctShotRotation = Quaternion.identity;

	private float cubePosX;
	private float cubePosY;
	private float cubeVelocity;
	private float distance;
	private bool isCharging;
	private GameObject currentShot;

	private float defaultZRotation = 180;
	public float nextShotTimeMin;
	public float nextShotTimeMax;
	private float nextShotTime;
	private ShotController shotController;
	private PlayerController playerController;
	private PowerupBarControl powerBarController;
	private float lastPosition;
	private float newDefaultZRotation;
	private bool powerUpActive;

	void Awake () {
		// Shots spawn rotated 180 degrees about z, and this is also the resting angle the charging
		// tilt eases back to.
		correctShotRotation.eulerAngles = new Vector3(0,0,defaultZRotation);
		shotSpawnPosition = shotSpawnBase.position;
		playerController = GetComponent<PlayerController>();
		powerBarController = GetComponent<PowerupBarControl>();

		// Overwrites any Inspector values for the shot interval with the global settings.
		nextShotTimeMin = _GLOBAL.nextShotTimeMin;
		nextShotTimeMax = _GLOBAL.nextShotTimeMax;
	}

	void Update () {
		Locator ();

		//--- Run a new shooting instance when required
		if(Time.time > nextShotTime && gameIsInPlay && !isCharging) {
			// isCharging keeps a second Shooter from starting while a shot is held. nextShotTime
			// starts at 0, so the first shot begins as soon as gameIsInPlay is set.
			StartCoroutine(Shooter());
		}

		//--- Run a new powerup instance when required
		if(powerBarController.charged[1] && !powerUpActive) {
			StartCoroutine(UsePowerup());
			// Set in the same frame so the next Update does not start a second coroutine while the
			// first is still waiting.
			powerUpActive = true;
		}
	}

	void Locator () {
		cubePosX = cube.transform.position.x;
		cubePosY = cube.transform.position.y;
		cubeVelocity = cube.GetComponent<Rigidbody>().velocity.x;
		distance = shotSpawnBase.position.y - cube.transform.position.y;

		// Adds up to half a unit of random error, then clamps to the two spawn limits. For
		// example, a cube at x 3.8 with a jitter of +0.4 gives 4.2, which becomes the right
		// limit's x if that limit is 4.
		float xPos = cubePosX + Random.Range(-0.5f,0.5f);

		if(xPos < playerController.spawnLimits[0].position.x) {
			xPos = playerController.spawnLimits[0].position.x;
		} else if (xPos > playerController.spawnLimits[1].position.x) {
			xPos = playerController.spawnLimits[1].position.x;
		}

		shotSpawnPosition.x = xPos;
	}

	IEnumerator Shooter () {
		currentShot = Instantiate(shot, shotSpawnPosition, correctShotRotation) as GameObject;
		currentShot.transform.parent = GameObject.Find("02_GameManager").transform;
		lastPosition = currentShot.transform.position.x;
		newDefaultZRotation = defaultZRotation;
		shotController = currentShot.GetComponent<ShotController>();

		float shotShouldCharge = Random.Range(0.0f,10.0f);
		// With a shotRatio of 3, a draw in [0,10) falls below it about 30% of the time, so that
		// share of shots fire without charging.
		if(shotShouldCharge < shotRatio) {
			currentShot.SendMessage("MoveShotForward");
		} else {
			isCharging = true;

			float accuracy = Random.Range(0.4f,0.8f);

			while (!shotController.shotCharged) {
				Vector3 tempPos = currentShot.transform.position;
				// Leads the cube by its x velocity scaled by a random factor between 0.4 and 0.8,
				// chosen once per shot.
				tempPos.x = cube.transform.position.x + cube.GetComponent<Rigidbody>().velocity.x * accuracy;

				// Checks/restricts for x position
				if(tempPos.x  < playerController.spawnLimits[0].position.x) {
					tempPos.x = playerController.spawnLimits[0].position.x;
				} else if (tempPos.x > playerController.spawnLimits[1].position.x) {
					tempPos.x = playerController.spawnLimits[1].position.x;
				}
					
				// Eases toward the target at a rate of 4.5 times the frame time instead of
				// snapping to it.
				currentShot.transform.position = Vector3.Lerp(currentShot.transform.position, tempPos, Time.deltaTime * 4.5f);
				Vector3 tempRotation = currentShot.transform.eulerAngles;

				// Amount of Xpositional change since last AIController position update
				float posDiff = currentShot.transform.position.x - lastPosition;
				// Adds positional change to current resting point
				newDefaultZRotation += posDiff * 30;

				// Max/Min the default resting point
				if(newDefaultZRotation > defaultZRotation || newDefaultZRotation < defaultZRotation) {
					// Shrinks the offset from 180 to 75% of itself every frame, so the tilt decays
					// back to rest. For example, a 0.2 move gives 186, which becomes 184.5.
					newDefaultZRotation = defaultZRotation + ((newDefaultZRotation - defaultZRotation) * 0.75f);
					tempRotation = new Vector3(0,0,newDefaultZRotation);
				}
				currentShot.transform.eulerAngles = tempRotation;
				lastPosition = currentShot.transform.position.x;

				yield return null;
			}		
			currentShot.SendMessage("MoveShotForward");	
			isCharging = false;
		}
		// Scheduled after the shot is released, so the wait is measured from release rather than
		// from spawn.
		nextShotTime = (Random.Range(nextShotTimeMin, nextShotTimeMax) + Time.time);
	}

	IEnumerator UsePowerup () {
		yield return new WaitForSeconds(Random.Range(0.5f,1f));
		powerBarController.charged[1] = false;
		powerBarController.depleting[1] = true;
		powerUpActive = false;
	}

	public void AIToggle () {
		if(gameIsInPlay) {
			gameIsInPlay = false;
			// Turning play off also disables this component, which stops Update. Turning play back
			// on only sets the flag.
			GetComponent<AIController>().enabled = false;
		} else {
			gameIsInPlay = true;
		}
	}
	
}
