// Runs the game as the example's host does, one run at a time: the engine's state is static.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
	static StringWriter output;
	static string prefsFile;

	// A new run of the program, over a settings file holding the lines given
	public static void Start(params string[] settings)
	{
		foreach (Type type in typeof(_GLOBAL).Assembly.GetTypes())
		{
			if (type.TypeInitializer != null)
			{
				type.TypeInitializer.Invoke(null, null);
			}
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

	// The settings file as the run leaves it
	public static string Settings()
	{
		Host.End();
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
}
