// this script toggles off any audio that are playing at the same time the game is paused

using UnityEngine;

/// <summary>
/// Pauses only the "Audio"-tagged sources that were playing when the game paused, and resumes only
/// those on unpause.
/// </summary>
public class PauseAudio : MonoBehaviour {

	private GameObject[] audioSources;
	private int i;
	/// <summary>
	/// Sized on each pause to the number of tagged sources, so each playing one has a slot.
	/// </summary>
	private GameObject[] pausedAudioSources = new GameObject[25];
	private bool trigger = true;

	//======================================================================

	void Update ()
	{
		// if paused, then set it to mute
		if (_GLOBAL.paused == true && trigger == true)
		{
			// trigger makes each call happen once per change of _GLOBAL.paused, not every frame.
			GameAudioPause();
			trigger = false;
		}
		else if (_GLOBAL.paused == false && trigger == false)
		{
			GameAudioPlay();
			trigger = true;
		}
	}

	//======================================================================

	void GameAudioPause ()
	{
		// Resets the write index so each pause fills the list from the start.
		i = 0;		// reset i if pausing multiple times
		audioSources = GameObject.FindGameObjectsWithTag("Audio");
		pausedAudioSources = new GameObject[audioSources.Length];

		foreach (GameObject audioSrc in audioSources)
		{
			// check to see if audio is playing first, if so, pause it
			if (audioSrc.GetComponent<AudioSource>().isPlaying == true)
			{
				// Only sources already playing are stored, so ones stopped before the pause stay
				// silent afterward.
				pausedAudioSources[i] = audioSrc;
				audioSrc.GetComponent<AudioSource>().Pause();
				i++;
			}
		}
	}

	//======================================================================

	void GameAudioPlay ()
	{
		// only play paused audio, bypassing any audio that might have been disabled beforehand
		for (int i = 0; i < pausedAudioSources.Length; i++)
		{
			// Slots are nulled after use, so a later pause with fewer sources can't resume stale
			// ones.
			if (pausedAudioSources[i] != null)
			{
				pausedAudioSources[i].GetComponent<AudioSource>().UnPause();
				pausedAudioSources[i] = null;
			}
		}

		// reset array
		for (int i = 0; i < audioSources.Length; i++)
		{
			if (audioSources[i] != null)
			{
				// Only clears the array, keeping the entries from resuming anything later.
				audioSources[i] = null;
			}
		}
		
		i = 0;
	}

	//======================================================================

	public void GameAudioOnOff ()
	{
		i = 0;
		audioSources = GameObject.FindGameObjectsWithTag("Audio");
		
		// toggles sound on or off
		foreach (GameObject audioSrc in audioSources)
		{
			// musicIsOn 0 unmutes and 1 mutes; other values leave the mute state alone.
			if (_GLOBAL.musicIsOn == 0)			audioSrc.GetComponent<AudioSource>().mute = false;
			else if (_GLOBAL.musicIsOn == 1) 	audioSrc.GetComponent<AudioSource>().mute = true;
			i++;
		}
	}
}
