// The host's part: starts the game from level 0, runs 60 frames a second and plays input lines
// of touches on named objects, printing what a person would see happen.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Host
{
	public static bool running;
	static TextWriter output;
	static int urlsPrinted;

	public static void Start(string prefsFile, TextWriter writer)
	{
		output = writer;
		Debug.output = writer;
		Engine.Reset();
		Engine.levelLoaded = name => output.WriteLine("level " + name);
		Levels.Register();
		PlayerPrefs.Open(prefsFile);
		UnityEngine.Random.InitState(1);
		urlsPrinted = 0;
		running = true;
		Engine.LoadFirstLevel();
	}

	// The engine saves the settings when the run ends
	public static void End()
	{
		PlayerPrefs.Save();
		running = false;
	}

	static void Frame()
	{
		if (!running)
		{
			return;
		}
		Engine.Step();
		for (; urlsPrinted < Application.openedURLs.Count; urlsPrinted++)
		{
			output.WriteLine("open " + Application.openedURLs[urlsPrinted]);
		}
		if (Application.quitCalled)
		{
			output.WriteLine("quit");
			End();
		}
	}

	static void Frames(float seconds)
	{
		for (int i = (int)Math.Round(seconds * 60); i > 0; i--)
		{
			Frame();
		}
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	// One touch with finger 0: it begins on the object's centre, moves by dx, dy world units over
	// the seconds given, then ends
	static void Touch(GameObject target, float dx, float dy, float seconds, TouchPhase phase)
	{
		Vector3 start = target.transform.position;
		int frames = (int)Math.Round(seconds * 60);
		for (int i = 0; i <= frames + 1; i++)
		{
			float part = frames == 0 ? 1f : Math.Min(1f, i / (float)frames);
			Vector3 at = Camera.main.WorldToScreenPoint(start + new Vector3(dx, dy, 0f) * part);
			Touch touch = new Touch();
			touch.phase = i == 0 ? TouchPhase.Began : (i > frames ? TouchPhase.Ended : phase);
			touch.position = new Vector3(at.x, at.y, 0f);
			Input.touches.Add(touch);
			Frame();
			Input.touches.Clear();
		}
	}

	public static void Play(string line)
	{
		string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#") || !running)
		{
			return;
		}
		GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
		if (words.Length > 1 && words[0] != "wait" && target == null)
		{
			output.WriteLine("no object " + words[1]);
		}
		else if (words[0] == "wait")
		{
			Frames(Number(words[1]));
		}
		else if (words[0] == "tap")
		{
			Touch(target, 0f, 0f, 0f, TouchPhase.Stationary);
		}
		else if (words[0] == "hold")
		{
			Touch(target, 0f, 0f, Number(words[2]), TouchPhase.Stationary);
		}
		else if (words[0] == "drag")
		{
			Touch(target, Number(words[2]), Number(words[3]), Number(words[4]), TouchPhase.Moved);
		}
		else if (words[0] == "back")
		{
			Input.escape = true;
			Frame();
			Input.escape = false;
		}
		else if (words[0] == "show")
		{
			output.WriteLine(Show(target));
		}
		else
		{
			output.WriteLine("unknown line: " + line);
		}
	}

	static string Show(GameObject go)
	{
		string line = go.name + " position " + go.transform.position + " scale " + go.transform.localScale;
		Renderer renderer = go.GetComponent<Renderer>();
		Collider collider = go.GetComponent<Collider>();
		TextMesh text = go.GetComponent<TextMesh>();
		if (renderer != null)
		{
			line += " colour " + renderer.material.color + " renderer " + (renderer.enabled ? "on" : "off");
		}
		if (collider != null)
		{
			line += " collider " + (collider.enabled ? "on" : "off");
		}
		if (text != null)
		{
			line += " text \"" + text.text.Replace("\n", "\\n") + "\"";
		}
		return line;
	}
}
