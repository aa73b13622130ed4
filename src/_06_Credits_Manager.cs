/*
 * Runs the credits screen. It fits the background to the screen, animates every child in, and only
 * then allows touches and the Android back key. A touch ray that hits one of the first three
 * credit items picks an action: the first two open external links, and the third, like the back
 * key, plays a sound, animates everything off, saves PlayerPrefs and loads the options scene.
 */
using UnityEngine;
using System.Collections;

public class _06_Credits_Manager : MonoBehaviour
{
	public GameObject[] creditsItems = new GameObject[3];
	public GameObject background;
	private AudioSource sound;

	private float screenSizeMultiplier01 = 0.6f;
	private bool animateOn = true;
	private bool playerCanGoBack;
	private bool touchable;
	
	void Awake()
	{
		SetParameters ();
	}

	void Update()
	{
		// On Android the Escape key acts as the back button, but only once the intro animation has
		// finished.
		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKey(KeyCode.Escape) && playerCanGoBack)
			{
				StartCoroutine (LoadMainMenu());
			}
		}
		
		if (animateOn == true)
		{
			StartCoroutine (AnimateAll());
			animateOn = false;
		}

		// Only touches in their Began phase are tested, against colliders up to 1000 units along
		// the camera ray.
		for (int i = 0; i < Input.touchCount; i++)
		{
			if (touchable == true)
			{
				Touch touch = Input.GetTouch(i);
			
				if(touch.phase == TouchPhase.Began)
				{
					Ray visitLink = Camera.main.ScreenPointToRay(touch.position);
					RaycastHit hit;
					
					if (Physics.Raycast(visitLink, out hit, 1000))
					{
						for (int j = 0; j < 3; j++)
						{
							// The first matching item handles the touch, and the return ends the
							// rest of this frame's touch handling.
							if (hit.collider.gameObject == creditsItems[j])
							{
								SelectOption(j);
								j = creditsItems.Length;
								return;
							}
						}
					}
				}
			}
		}
	}

	private void SetParameters()
	{
		if (background != null) // TOP GAME LINE
		{
			background.transform.localScale = new Vector3 (Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width * screenSizeMultiplier01, 0, 0)).x, 1, Camera.main.ScreenToWorldPoint (new Vector3 (0, Screen.height * screenSizeMultiplier01, 0)).y);
			background.transform.position = new Vector3 (0, 0, 0);
		}
	}

	private IEnumerator AnimateAll()
	{
		// Both input flags stay false while children animate in.
		playerCanGoBack = false;
		touchable = false;
		BroadcastMessage ("AnimateOn");
		yield return new WaitForSeconds (_GLOBAL.animSpeed);
		playerCanGoBack = true;
		touchable = true;
	}

	void SelectOption(int j)
	{
		if (j == 0)
		{
			Application.OpenURL ("http://www.twitter.com/example_creator_one");
		}
		else if (j == 1)
		{
			Application.OpenURL ("http://www.twitter.com/example_creator_two");
		}
		// Main Menu
		else if (j == 2)
		{
			StartCoroutine (LoadMainMenu());
		}
	}

	private IEnumerator LoadMainMenu()
	{
		sound = GameObject.Find("audioMenuBackward").GetComponent<AudioSource>();
		sound.Play ();
		
		// Input is blocked straight away, so further touches cannot start another transition
		// during the fade-out.
		touchable = false;
		playerCanGoBack = false;
		BroadcastMessage ("AnimateOff");
		yield return new WaitForSeconds (_GLOBAL.animSpeed);
		PlayerPrefs.Save();
		Application.LoadLevel ("04_Options");
	}
}
