/*
 * Runs the rate-the-game prompt. Its text names the store that fits the platform (Google Play on
 * Android, the App Store otherwise). After four text items and six option items animate in, a
 * touch ray that hits one of the first three options chooses rate now, later, or never. Each
 * choice writes the result to _GLOBAL.ratePopup and to the "Rate Popup" PlayerPrefs key, animates
 * out and loads the game scene; rate now also opens the store page first.
 */
using UnityEngine;
using System.Collections;

public class _07_RateGame_Manager : MonoBehaviour
{
	public GameObject[] optionsItems = new GameObject[9];
	public GameObject[] menuTextItems = new GameObject[4];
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

	void Start()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			// The blank lines in the text leave vertical room, presumably for the option items
			// placed between the heading and the closing line.
			menuTextItems[0].GetComponent<TextMesh>().text = "Enjoying Hecticube?\nPlease take a moment to rate it\non Google Play.\n\n\n\n\n\n\n\nThanks for your support!";
		}
		else
		{
			menuTextItems[0].GetComponent<TextMesh>().text = "Enjoying Hecticube?\nPlease take a moment to rate it\non the App Store.\n\n\n\n\n\n\n\nThanks for your support!";
		}
	}

	void Update()
	{
		if (animateOn == true)
		{
			StartCoroutine (AnimateAll());
			animateOn = false;
		}
		
		// Only touches in their Began phase are tested; the first option hit handles the touch and
		// ends this frame's input handling.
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
							if (hit.collider.gameObject == optionsItems[j])
							{
								SelectOption(j);
								j = optionsItems.Length;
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
		playerCanGoBack = false;
		touchable = false;
		// Only the first four text items and the first six option items are animated in.
		for (int i = 0; i < 4; i++)
		{
			menuTextItems[i].SendMessage("AnimateOn");
		}
		for (int i = 0; i < 6; i++)
		{
			optionsItems[i].SendMessage("AnimateOn");
		}
		// Touches are ignored until the intro animation has finished.
		yield return new WaitForSeconds (_GLOBAL.animSpeed);
		playerCanGoBack = true;
		touchable = true;
	}

	/// <summary>
	/// Indices outside 0 to 2 do nothing.
	/// </summary>
	void SelectOption(int j)
	{
		if (j == 0)
		{
			StartCoroutine(RateNow());
		}
		else if (j == 1)
		{
			StartCoroutine (RateLater());
		}
		else if (j == 2)
		{
			StartCoroutine (DoNotRate());
		}
	}

	private IEnumerator RateNow()
	{
		sound = GameObject.Find("audioMenuForward").GetComponent<AudioSource>();
		sound.Play ();
		
		// A value of -1 is stored both for rating now and for never rating, while rate later
		// stores 0, so those choices are told apart only by ratePopup.
		_GLOBAL.ratePopup = -1;
		PlayerPrefs.SetInt ("Rate Popup", -1);
		// Saved at once, so the choice is kept even if the app leaves during the store redirect.
		PlayerPrefs.Save ();
		touchable = false;
		playerCanGoBack = false;
		BroadcastMessage ("AnimateOff");
		yield return new WaitForSeconds (_GLOBAL.animSpeed);
		// A store page opens only on iPhone and Android; on other platforms the scene change still
		// happens.
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			Application.OpenURL("https://itunes.apple.com/us/app/hecticube/idYOUR_APP_STORE_ID?ls=1&mt=8");
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_PACKAGE_ID&hl=en");
		}
		// Waits one frame after opening the store before the scene change.
		yield return null;
		Application.LoadLevel ("02_Game");
	}

	private IEnumerator RateLater()
	{
		sound = GameObject.Find("audioMenuBackward").GetComponent<AudioSource>();
		sound.Play ();
		
		_GLOBAL.ratePopup = 0;
		PlayerPrefs.SetInt ("Rate Popup", 0);
		PlayerPrefs.Save ();
		touchable = false;
		playerCanGoBack = false;
		BroadcastMessage ("AnimateOff");
		yield return new WaitForSeconds (_GLOBAL.animSpeed);
		PlayerPrefs.Save();
		Application.LoadLevel ("02_Game");
	}

	private IEnumerator DoNotRate()
	{
		sound = GameObject.Find("audioMenuBackward").GetComponent<AudioSource>();
		sound.Play ();
		
		_GLOBAL.ratePopup = -1;
		PlayerPrefs.SetInt ("Rate Popup", -1);
		PlayerPrefs.Save ();
		touchable = false;
		playerCanGoBack = false;
		BroadcastMessage ("AnimateOff");
		yield return new WaitForSeconds (_GLOBAL.animSpeed);
		PlayerPrefs.Save();
		Application.LoadLevel ("02_Game");
	}
}
