/*
 * Shakes the camera when CameraShakeTrigger is called, with the analog glitch turned on for the
 * duration. LateUpdate moves the camera through a series of legs: five random offsets within
 * camShakeAmount of the start position, one return to it, and a final step that restores the
 * position and ends the shake.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {

	public float camShakeAmount;
	public CRTShader crtShader;
	public Kino.DigitalGlitch digitalGlitch;
	public Kino.AnalogGlitch analogGlitch;
	Vector3 camShakeXYZ = new Vector3(0,0,0);
	Vector3 camOriginalPosition = new Vector3(0,0,0);

	private int camShakeCount;
	private float camShakeFloat;
	private bool cameraIsShaking;

	void Awake () {
		camOriginalPosition = GetComponent<Camera>().transform.position;
		camShakeXYZ = camOriginalPosition;
		crtShader = GetComponent<CRTShader>();
		digitalGlitch = GetComponent<Kino.DigitalGlitch>();
		analogGlitch = GetComponent<Kino.AnalogGlitch>();
	}

	void CameraShakeTrigger () {
		cameraIsShaking = true;
		camShakeCount = 0;
		camShakeXYZ = camOriginalPosition;
	}

	void LateUpdate () {
		if(cameraIsShaking) {
			analogGlitch.enabled = true;
			if (camShakeFloat <= 1f) {
				// Dividing by 0.01 means a leg finishes after 0.01 seconds of frame time, usually
				// within one or two frames.
				camShakeFloat += (Time.deltaTime / 0.01f);
				GetComponent<Camera>().transform.position = Vector3.Lerp(GetComponent<Camera>().transform.position, camShakeXYZ, camShakeFloat);
			} else {
				camShakeFloat = 0f;

				if(camShakeCount < 5) {
					camShakeXYZ.x = camOriginalPosition.x + Random.Range(-camShakeAmount, camShakeAmount);
					camShakeXYZ.y = camOriginalPosition.y + Random.Range(-camShakeAmount, camShakeAmount);
					camShakeXYZ.z = camOriginalPosition.z;
				} else if (camShakeCount == 5) {
					camShakeXYZ = camOriginalPosition;
				} else {
					// Reached at the seventh leg end. The count is incremented afterwards, but
					// CameraShakeTrigger resets it to zero.
					camShakeCount = 0;
					analogGlitch.enabled = false;
					GetComponent<Camera>().transform.position = camOriginalPosition;
					cameraIsShaking = false;
				}
				camShakeCount++;
			}
		}
	}
}
