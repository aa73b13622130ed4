// this script keeps the black bars parented to the main camera, this is so that when the player
// moves the camera to a different level, the bars animate the same direction as the camera

using UnityEngine;

/// <summary>
/// Keeps the object offset from the camera by its start position, following the camera in x and y
/// while its own z stays fixed.
/// </summary>
public class PairedToCamera : MonoBehaviour {

	private Vector3 camPos;
	private Vector3 startPos;

	//======================================================================

	void Start ()
	{
		// set starting position
		startPos = transform.position;
	}
	
	//======================================================================

	void LateUpdate ()
	{
		// set new position for black box
		camPos = Camera.main.transform.position;
		// Every field is assigned before use, as C# requires for a local struct.
		Vector3 camNewPos;
		camNewPos.x = startPos.x + camPos.x;
		camNewPos.y = startPos.y + camPos.y;
		// Keeps the starting z so the bars don't take on the camera's depth and end up behind it.
		camNewPos.z = startPos.z;
		// Runs in LateUpdate so it uses the camera's position after this frame's movement.
		transform.position = camNewPos;
	}
}
