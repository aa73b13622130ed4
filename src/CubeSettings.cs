using UnityEngine;

/// <summary>
/// Cube physics: wall push-off, spin-driven curve, rising angular drag, and hit sounds.
/// </summary>
public class CubeSettings : MonoBehaviour {

	public float pushOffWallForce;
	private float dragIncrease = 0.08f;
	private float dragReset;

	private AudioSource sound;
	public AudioClip[] audioCube = new AudioClip[15];

	void Start () {
		sound = GetComponent<AudioSource>();
		// Integer Random.Range excludes its upper bound, so this picks from every clip but the
		// last.
		sound.clip = audioCube[Random.Range(0,audioCube.Length-1)];
	}

	void OnCollisionEnter(Collision ColInfo) {
		if(ColInfo.gameObject.tag == "Wall") {
			// Each wall hit adds 0.08 angular drag. Any other contact sets it to dragReset, which
			// stays 0 here.
			GetComponent<Rigidbody>().angularDrag = GetComponent<Rigidbody>().angularDrag + dragIncrease;
		} else {
			GetComponent<Rigidbody>().angularDrag = dragReset;
		}

		if(ColInfo.gameObject.tag == "ShotCharged") {
			Camera.main.SendMessage("CameraShakeTrigger");
		}

		//--- Sound Effects
		sound.clip = audioCube[Random.Range(0,14)];
		// The clip index above runs 0 to 13, so audioCube needs at least 14 entries.
		sound.Play();
	}

	void OnCollisionStay(Collision ColInfo) {
		//--- Restrict to sides and bottom
		if(ColInfo.gameObject.tag == "Wall") {
			// A wall's side is judged by its sign of x. A wall at exactly 0 gets no push.
			if(ColInfo.gameObject.transform.position.x < 0) { //--- Left wall
				GetComponent<Rigidbody>().AddForce(pushOffWallForce, 0 , 0);
			} else if (ColInfo.gameObject.transform.position.x > 0) { //-- Right wall
				GetComponent<Rigidbody>().AddForce(-pushOffWallForce, 0, 0);
			}
		}

		if(ColInfo.gameObject.tag == "Wall" || ColInfo.gameObject.tag == "Goal" ) {
			if(ColInfo.gameObject.transform.position.y < 0) { //--- Bottom wall
				GetComponent<Rigidbody>().AddForce(0, pushOffWallForce, 0);
			} else if (ColInfo.gameObject.transform.position.y > 0) { //-- Top wall
				GetComponent<Rigidbody>().AddForce(0, -pushOffWallForce, 0);
			}
		}
	}

	void FixedUpdate () {
		//--- Create a impact force factor in proportion to ball's velocity amount over Z axis
		Vector3 ballRotation = GetComponent<Rigidbody>().angularVelocity;
		// Force is velocity crossed with scaled spin. Spin z 7 becomes -2, and with velocity x 4
		// this gives an upward force of 8.
		ballRotation.z =  ballRotation.z / -3.5f; //--- Formula kind of works out to produce appropriate parabola
		GetComponent<Rigidbody>().AddForce(Vector3.Cross(GetComponent<Rigidbody>().velocity, ballRotation), ForceMode.Force);

		//--- Increase angular drag over time for tension
		if (GetComponent<Rigidbody>().angularDrag <= 3f) {
			GetComponent<Rigidbody>().angularDrag = GetComponent<Rigidbody>().angularDrag + dragIncrease;
		}
	}

	void SlowCubeDown () {
		// Linear drag 1.6 slows the cube. Nothing here resets it.
		GetComponent<Rigidbody>().drag = 1.6f;
	}

}
