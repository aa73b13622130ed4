// this script is associated with the msPowerupPlaceholder (MS - Metal Stick) that hovers above and is parented to the powerup bar

using UnityEngine;

/// <summary>
/// Passes the index of a matching name in the list to ReceiveCollisionInfo on this object or a
/// parent.
/// </summary>
public class PowerupBarCollisionDetector : MonoBehaviour {

	public GameObject[] powerupBar = new GameObject[2];
	/// <summary>
	/// Hides Object.name, so inside this class "name" means this array, not the GameObject's name.
	/// </summary>
	public string[] name = new string[4];		// assign the projectile name here to use this script on different projectile types
	private Vector3 newPos = Vector3.zero;

	//======================================================================
	void Awake ()
	{
		// init
		newPos = powerupBar[1].transform.position;
	}

	//======================================================================
	void Update ()
	{
		// Empty check: nothing happens when the bar moves.
		if (powerupBar[1].transform.position != newPos)
		{
		}
	}
	
	//======================================================================
	void OnCollisionEnter (Collision collision)
	{
		for (int i = 0; i < name.Length; i++)
		{
			// Null slots are skipped; duplicate names send one message per matching index.
			if (name[i] != null && collision.gameObject.name == name[i])
			{
				gameObject.SendMessageUpwards("ReceiveCollisionInfo", i);
			}
		}
	}
}
