/*
 * Gives a shot a hit count and flashes it on every collision. When the count runs out, it replaces
 * the shot with an explosion and destroys it.
 */
using UnityEngine;
using System.Collections;

public class DestroyShotOnCollision : MonoBehaviour {

	public GameObject explosion;
	public int mainColor;
	private float shotLife = 1;
	private bool flashShot;
	private float stopFlash;
	private float speed = 15;
	private bool changeLife = true;

	void Update () {
		if(changeLife && gameObject.tag == "ShotCharged") {
			// Charged shots survive more hits. This runs once, on the first frame the tag is seen.
			shotLife = 3;
			changeLife = false;
		}	

		if(flashShot) {
			// Alternates between the main colour and palette entry 0 for 0.3 seconds.
			GetComponent<Renderer>().material.color =  Color.Lerp(_GLOBAL.color[mainColor], _GLOBAL.color[0], Mathf.PingPong(Time.time * speed, 1f));

			if(Time.time >= stopFlash) {
				flashShot = false;
				GetComponent<Renderer>().material.color = _GLOBAL.color[mainColor];
			}
		}
	}

	void OnCollisionEnter(Collision collision) {
		if(collision.gameObject.tag == "Wall" || collision.gameObject.tag == "ShotCharged" || collision.gameObject.tag == "Goal") {
			// Walls, goals and charged shots end the shot at once. Any other hit removes one, so
			// an uncharged shot ends on its first collision and a charged one on its third.
			shotLife = 0;
		}

		if(shotLife > 0) {
			shotLife--;
		}

		if(shotLife <= 0) {
			StartCoroutine(DisableShot());
		}
		
		stopFlash = Time.time + 0.3f;
		flashShot = true;
	}

	IEnumerator DisableShot () {
		GetComponent<ParticleSystem>().startSize = 0;
		GetComponent<MeshRenderer>().enabled = false;

		Quaternion rotation = Quaternion.identity;
		rotation.eulerAngles = new Vector3(0,0,transform.localEulerAngles.x);
		// The explosion is rotated about z by the shot's local x angle.
		Instantiate(explosion, transform.position, rotation);

		yield return new WaitForSeconds(0.03f);
		// The collider stays on for 0.03 seconds after the explosion spawns, and the object is
		// removed a second later.
		GetComponent<BoxCollider>().enabled = false;
		GetComponent<Rigidbody>().velocity = new Vector3 (0,0,0);
		yield return new WaitForSeconds(1);
		Destroy(gameObject);
	}
}
