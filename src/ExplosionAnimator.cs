/*
 * Grows an outer and an inner square from zero scale when the object is created, with the inner
 * one starting 0.05 seconds later. The outer square reaches full size over timeToFinish. The inner
 * square's path depends on the loaded scene. In the 03_Themes scene it first grows only to a
 * partial size and the object stays. In other scenes it grows to full size and then destroys the
 * whole object.
 */
using UnityEngine;
using System.Collections;

public class ExplosionAnimator : MonoBehaviour {

	public GameObject innerSquare;
	public GameObject outerSquare;
	private bool squareHasAnimated;
	private Vector3 scaleZero = new Vector3(0f,0f,1f);
	private Vector3 scalePartial = new Vector3(0.5f,0.5f,1f);
	private Vector3 scaleFull = new Vector3(0.65f,0.65f,1f);
	/// <summary>
	/// Read from the global animation speed when the component is created.
	/// </summary>
	private float timeToFinish = _GLOBAL.animSpeed;
	private float elapsedTimeInner;
	private float elapsedTimeOuter;

	void Awake () {
		//--- Starts all visible objects from 0 scale
		innerSquare.transform.localScale = scaleZero;
		outerSquare.transform.localScale = scaleZero;

		//--- Scales only on awake
		StartCoroutine(AnimateOuterSquare());
		StartCoroutine(AnimateInnerSquare());
	}

	void Update () {
		
	}

	IEnumerator AnimateOuterSquare () {
		elapsedTimeOuter = 0f;

		while(elapsedTimeOuter < timeToFinish) {
			outerSquare.transform.localScale = Vector3.Lerp(scaleZero, scaleFull, Mathf.SmoothStep(0f, 1f, Mathf.SmoothStep(0f, 1f, (elapsedTimeOuter/timeToFinish))));
			elapsedTimeOuter += Time.deltaTime;
				yield return (0);
			}
		
	}

	IEnumerator AnimateInnerSquare () {
		
		//--- Extended animation on gameLoad
		if (Application.loadedLevelName == "03_Themes") {
			elapsedTimeInner = 0f;

			if(!squareHasAnimated){
				yield return new WaitForSeconds(0.05f);	//--- Wait between coroutines

				// The first run in the themes scene takes 10% longer than the outer square.
				float newTimeToFinish = timeToFinish * 1.1f;

				while(elapsedTimeInner < newTimeToFinish) {
				innerSquare.transform.localScale = Vector3.Lerp(scaleZero, scalePartial, Mathf.SmoothStep(0f, 1f, Mathf.SmoothStep(0f, 1f, (elapsedTimeInner/newTimeToFinish))));
				elapsedTimeInner += Time.deltaTime;	
						yield return (0);
					}
				squareHasAnimated = true;

			} else {
				// This branch runs when squareHasAnimated is already set. The loop stops at half
				// of timeToFinish while progress is measured against the full time, so the square
				// reaches 0.575, halfway from 0.5 to 0.65, before the object is destroyed.
				while(elapsedTimeInner < timeToFinish/2) {
				innerSquare.transform.localScale = Vector3.Lerp(scalePartial, scaleFull, Mathf.SmoothStep(0f, 1f, Mathf.SmoothStep(0f, 1f, (elapsedTimeInner/timeToFinish))));
				elapsedTimeInner += Time.deltaTime;	
						yield return (0);
					}
				//--- Remove object from Hierarchy once it is finished
				Destroy(gameObject);
			}

		} else {
		//--- Animation run on post warmup
			yield return new WaitForSeconds(0.05f);	//--- Wait between coroutines
			elapsedTimeInner = 0f;

			// Grows over the same duration as the outer square but ends 0.05 seconds after it, so
			// the outer square has finished before the destroy.
			while(elapsedTimeInner < timeToFinish) {
			innerSquare.transform.localScale = Vector3.Lerp(scaleZero, scaleFull, Mathf.SmoothStep(0f, 1f, Mathf.SmoothStep(0f, 1f, (elapsedTimeInner/timeToFinish))));
			elapsedTimeInner += Time.deltaTime;	
					yield return (0);
				}
			//--- Delete from Hierarchy once it is finished
			Destroy(gameObject);
		}

		
	}
}
