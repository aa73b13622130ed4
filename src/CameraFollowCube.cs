/*
 * Each frame after movement, sets the camera's x and y to the ball's position divided by
 * cameraMovementAmount and keeps z. A ball at x 4 with an amount of 8 puts the camera at 0.5.
 */
using UnityEngine;

public class CameraFollowCube : MonoBehaviour {

	public GameObject ball;
	public float cameraMovementAmount;

	void LateUpdate () {
		Vector3 newPos = transform.position;
		newPos.x = ball.transform.position.x / cameraMovementAmount;
		newPos.y = ball.transform.position.y / cameraMovementAmount;
		transform.position = newPos;
	}
}
