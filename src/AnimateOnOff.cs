/*
 * Slides an object between an off and an on position along one axis while blending its material
 * colour between two entries of the global palette. Start places it at the chosen end. Update
 * keeps both target positions matched to the current position on the other axes, so AnimateOn and
 * AnimateOff drive only z for objects or y for text. Both coroutines ease with a doubled
 * SmoothStep and snap to their final values at the end.
 */
using UnityEngine;
using System.Collections;

public class AnimateOnOff : MonoBehaviour {

	public bool startInOffPosition = true;
	public int offColourNum;
	public int onColourNum = 1;
	public float offPositionVal;
	public float onPositionVal = -1f;
	/// <summary>
	/// Read from the global setting when the component is created. ChangeTimeToFinish re-reads it
	/// later.
	/// </summary>
	public float timeToFinish = _GLOBAL.animSpeed;
	public bool isText;
	private float colorTime = 0.3f;

	private Vector3 offPos;
	private Vector3 onPos;
	private float elapsedTime;

	void Start () {
		offPos = transform.position;
		onPos = transform.position;

		//--- If not text, object is GameObject that moves in z, otherwise object is GUIText that moves in y
		if (!isText) {
			offPos.z = offPositionVal;
			onPos.z = onPositionVal;
		} else {
			offPos.y = offPositionVal;
			onPos.y = onPositionVal;
		}

		// The colour change takes half the move. With a timeToFinish of 0.6, it runs for 0.3
		// seconds.
		colorTime = (timeToFinish / 2);

		if(startInOffPosition) {
			GetComponent<Renderer>().material.color = _GLOBAL.color[offColourNum];
			transform.position = offPos;
		} else {
			GetComponent<Renderer>().material.color = _GLOBAL.color[onColourNum];
			transform.position = onPos;
		}
	}

	void Update () {
		onPos.x = transform.position.x;
		offPos.x = transform.position.x;

		//--- If not text, object is GameObject that moves in z, otherwise object is GUIText that moves in y
		if (!isText) {
			onPos.y = transform.position.y;
			offPos.y = transform.position.y;
		} else {
			onPos.z = transform.position.z;
			offPos.z = transform.position.z;
		}
	}

	IEnumerator AnimateOn () {
		elapsedTime = 0.0f;

		while(elapsedTime < timeToFinish) {
			if (elapsedTime < colorTime) {
				// The colour blends during the first half of the move and then holds the on
				// colour.
				GetComponent<Renderer>().material.color = Color.Lerp(_GLOBAL.color[offColourNum], _GLOBAL.color[onColourNum], Mathf.SmoothStep(0f, 1f, Mathf.SmoothStep(0f, 1f, (elapsedTime/(colorTime)))));
			} else {
				GetComponent<Renderer>().material.color = _GLOBAL.color[onColourNum];
			}

			transform.position = Vector3.Lerp(offPos, onPos, Mathf.SmoothStep(0f, 1f, Mathf.SmoothStep(0f, 1f, (elapsedTime/timeToFinish))));

			elapsedTime += Time.deltaTime;
				yield return (0f);
			}
		// The loop can end just short of t = 1, so the end state is set explicitly.
		GetComponent<Renderer>().material.color = _GLOBAL.color[onColourNum];
		transform.position = onPos;
	}

	IEnumerator AnimateOff () {
		elapsedTime = 0.0f;
		float elapsedColorTime = 0.0f;

		while(elapsedTime < timeToFinish) {
			// Holds the on colour for the first half, then blends to the off colour using its own
			// counter starting at zero, so the fade spans the second half.
			if (elapsedTime < colorTime) {
				GetComponent<Renderer>().material.color = _GLOBAL.color[onColourNum];
			} else {
				GetComponent<Renderer>().material.color = Color.Lerp(_GLOBAL.color[onColourNum], _GLOBAL.color[offColourNum], Mathf.SmoothStep(0f, 1f, Mathf.SmoothStep(0f, 1f, (elapsedColorTime/(colorTime)))));
				elapsedColorTime += Time.deltaTime;
			}

			transform.position = Vector3.Lerp(onPos, offPos, Mathf.SmoothStep(0f, 1f, Mathf.SmoothStep(0f, 1f, (elapsedTime/timeToFinish))));

			elapsedTime += Time.deltaTime;
				yield return (0f);
			}
		transform.position = offPos;
		GetComponent<Renderer>().material.color = _GLOBAL.color[offColourNum];
	}

	void ChangeTimeToFinish () {
		timeToFinish = _GLOBAL.animSpeed;
		colorTime = (timeToFinish / 2);
	}
}
