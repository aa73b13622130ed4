/*
 * Plays a randomly chosen explosion sound when the global music setting is 0. Grows the object
 * from zero to its original scale, then destroys it.
 */
using UnityEngine;
using System.Collections;

public class DestroyExplosion : MonoBehaviour {

	private AudioSource sound;
	private bool soundHasPlayed;
	public AudioClip[] audioExplosion = new AudioClip[10];

	void Start () {
		sound = GetComponent<AudioSource>();
		// Integer Random.Range excludes its maximum, so Length reaches the last clip.
		sound.clip = audioExplosion[Random.Range(0,audioExplosion.Length)];
		StartCoroutine(ScaleExplosion());
	}

	IEnumerator ScaleExplosion () {
		float scaleTime = 0f;

		Vector3 ExplosionStartSize = Vector3.zero;
		Vector3 ExplosionEndSize = transform.localScale;

		if(_GLOBAL.musicIsOn == 0 && !soundHasPlayed) {
			sound.Play();
			soundHasPlayed = true;
		}
		
		while(scaleTime <= 1f) {
			// Advances by frame time divided by 0.1, so the growth takes about a tenth of a
			// second.
			scaleTime += Time.deltaTime / 0.1f;
			transform.localScale = Vector3.Lerp(ExplosionStartSize, ExplosionEndSize, scaleTime);
			yield return null;
		}
		Destroy(gameObject);
	}
}
