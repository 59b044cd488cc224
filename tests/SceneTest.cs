/*
 * Gives xUnit scene tests shared helpers over static engine state. The constructor resets the
 * screen, input, quit flag and prefs file and captures console output, and Dispose undoes both.
 * Helpers set input, advance frames, then clear it, and parallel runs are off because all tests
 * share this state.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads the scenes that example/ builds, sets the input and runs frames on the engine stand-in.
public abstract class SceneTest : IDisposable
{
	protected StringWriter printed = new StringWriter();
	TextWriter m_console = Console.Out;

	protected SceneTest()
	{
		Console.SetOut(printed);
		Screen.width = 800;
		Screen.height = 480;
		Input.keys.Clear();
		Input.touches = new Touch[0];
		Application.quit = false;
		// A new GUID per test keeps saved prefs from leaking between tests.
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
	}

	public void Dispose()
	{
		Console.SetOut(m_console);
		File.Delete(PlayerPrefs.path);
	}

	protected static void Run(int frames)
	{
		for(int i = 0; i < frames; i++)
			Engine.Frame();
	}

	protected static void Hold(KeyCode key, int frames)
	{
		Input.keys.Add(key);
		Run(frames);
		Input.keys.Clear();
	}

	protected static void Press(float x, float y, int frames)
	{
		Input.touches = new[] { new Touch { position = new Vector2(x, y) } };
		Run(frames);
		Input.touches = new Touch[0];
	}

	protected static void Click(float x, float y)
	{
		Input.click = new Vector2(x, y);
		Engine.Frame();
	}

	protected static GameObject Find(string name)
	{
		return Engine.objects.First(o => o.name == name);
	}

	protected string[] Lines()
	{
		// Blank lines are dropped and each line is trimmed, so a trailing newline or carriage
		// return adds no entry.
		return printed.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
	}
}
