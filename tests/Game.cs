// Runs the game as the example's host does, one run at a time: the engine's state is static.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
	static StringWriter output;
	static string prefsFile;
	static Dictionary<FieldInfo, object> initialStatics;

	static object Copy(object value)
	{
		return value is Array ? ((Array)value).Clone() : value;
	}

	// A new run of the program, over a settings file holding the lines given: the scripts' static
	// fields go back to what they held before the first run
	public static void Start(params string[] settings)
	{
		if (initialStatics == null)
		{
			initialStatics = new Dictionary<FieldInfo, object>();
			foreach (Type type in typeof(_GLOBAL).Assembly.GetTypes())
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (!field.IsLiteral)
					{
						initialStatics[field] = Copy(field.GetValue(null));
					}
				}
			}
		}
		foreach (KeyValuePair<FieldInfo, object> pair in initialStatics)
		{
			pair.Key.SetValue(null, Copy(pair.Value));
		}
		prefsFile = Path.Combine(Path.GetTempPath(), "playerprefs-" + Guid.NewGuid() + ".txt");
		if (settings.Length > 0)
		{
			File.WriteAllLines(prefsFile, settings);
		}
		output = new StringWriter();
		Host.Start(prefsFile, output);
	}

	// Plays input lines and returns all that the run has printed
	public static string Play(string script)
	{
		foreach (string line in script.Split('\n'))
		{
			Host.Play(line);
		}
		Assert.DoesNotContain("Exception", output.ToString());
		return output.ToString();
	}

	// The settings file, saved as the engine saves at quit
	public static string Settings()
	{
		PlayerPrefs.Save();
		return File.ReadAllText(prefsFile);
	}

	public static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	public static bool On(string name)
	{
		return Find(name).GetComponent<Renderer>().enabled;
	}

	public static bool Near(Color a, Color b)
	{
		return Math.Abs(a.r - b.r) < 0.05f && Math.Abs(a.g - b.g) < 0.05f && Math.Abs(a.b - b.b) < 0.05f;
	}

	// From a launch past the tutorial, through the menu to the game: choice is the lines that
	// pick the mode
	public static void StartGame(string choice, params string[] settings)
	{
		Start(settings.Length > 0 ? settings : new[] { "First Time Load=1", "Tutorial State=1" });
		Play("wait 6\ntap menuPlay\nwait 2\n" + choice + "\nwait 2");
	}

	// Player one drags a new shot from the middle of the bottom half to x and fires it
	public static void ShootAt(float x)
	{
		Play("drag touchRegionBottom " + x.ToString(System.Globalization.CultureInfo.InvariantCulture) + " 0 0.1");
	}

	public static bool Playing(string sound)
	{
		return Find(sound).GetComponent<AudioSource>().isPlaying;
	}

	// Plays frame by frame until the condition holds, for at most the seconds given
	public static bool Until(Func<bool> condition, float seconds)
	{
		for (int frame = 0; frame < seconds * 60; frame++)
		{
			if (condition())
			{
				return true;
			}
			Play("wait 0.017");
		}
		return condition();
	}

	// Player one shoots at the cube until a goal has taken its fifth hit
	public static bool ShootUntilGameOver()
	{
		for (int shot = 0; shot < 100 && Find("endTextBottom(Clone)") == null; shot++)
		{
			ShootAt(Find("Cube").transform.position.x);
			Until(() => Find("endTextBottom(Clone)") != null, 0.5f);
		}
		return Find("endTextBottom(Clone)") != null;
	}
}
