// Plays the engine's part on the stand-in in stubs/: builds the game's scenes and runs them, one line of
// standard input a frame (or N frames where the line begins with N), printing what was drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Example {

	/// <summary>
	/// Input.click is cleared after the first frame, so a click on a line given N frames lands only
	/// in the first of them. Keys and touches stay set for all N. Input.keys is emptied for every
	/// line, so a key is held only while lines name it, and GetKeyDown is true only on the first
	/// frame of a run of held frames.
	/// </summary>
	public static void Main(string[] args) {
		Load(args.Length > 0 ? args[0] : "mainmenu");
		string line;
		while(!Application.quit && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			int frames, i = 0;
			// When the first word is a number it is the frame count, so "5 UpArrow" runs five
			// frames with UpArrow held. Otherwise one frame runs and parsing starts at the first
			// word.
			if(words.Length > 0 && int.TryParse(words[0], out frames))
				i = 1;
			else
				frames = 1;
			List<Touch> touches = new List<Touch>();
			Input.keys.Clear();
			for(; i < words.Length; i++)
			{
				KeyCode key;
				// The words click, touch, screen and load consume the words that follow them. A
				// missing or non-numeric argument throws. Any word that is neither one of these
				// nor a KeyCode name is skipped.
				if(words[i] == "click")
					Input.click = new Vector2(float.Parse(words[++i]), float.Parse(words[++i]));
				else if(words[i] == "touch")
					touches.Add(new Touch { position = new Vector2(float.Parse(words[++i]), float.Parse(words[++i])) });
				else if(words[i] == "screen")
				{
					Screen.width = int.Parse(words[++i]);
					Screen.height = int.Parse(words[++i]);
				}
				else if(words[i] == "load")
					Load(words[++i]);
				else if(Enum.TryParse(words[i], out key))
					Input.keys.Add(key);
			}
			Input.touches = touches.ToArray();
			for(int f = 0; f < frames && !Application.quit; f++)
			{
				// A level requested through Application.LoadLevel during a frame is built before
				// the next frame, so the rest of this line's frames run in the new scene.
				if(Application.levelToLoad != null)
					Load(Application.levelToLoad);
				Engine.Frame();
			}
			GameObject car = GameObject.FindWithTag("Player");
			// The output is the time, then what the last frame's OnGUI drew in order, then the
			// position of the first Player-tagged object if there is one.
			Console.WriteLine(string.Join(" ", new[] { "t=" + Time.time.ToString("F2") }.Concat(GUI.drawn)) + (car == null ? "" : " car " + car.transform.position));
		}
	}

	// Builds a scene as the engine would load it; a level this project does not hold is empty.
	public static void Load(string scene) {
		Engine.Clear();
		// Without this reset, Main would load the same level again before the next frame.
		Application.levelToLoad = null;
		if(scene == "mainmenu")
			new GameObject("menu").AddComponent<MainMenu>();
		else if(scene == "drive")
		{
			GameObject camera = new GameObject("camera") { tag = "MainCamera" };
			camera.AddComponent<Camera>();
			camera.AddComponent<SmoothFollow2>();
			GameObject coin = new GameObject("coin");
			// The coin is removed from the scene list, so Engine.Frame never updates, draws or
			// collides it. It serves only as the object handed to CashGenerator's money field.
			Engine.objects.Remove(coin);
			coin.AddComponent<Collider>().radius = 1;
			coin.AddComponent<AudioSource>();
			coin.AddComponent<AutoRotate>();
			coin.AddComponent<Cash>().moneyTakeSound = new AudioClip { name = "money" };
			GameObject car = new GameObject("car") { tag = "Player" };
			car.transform.position = new Vector3(200, 0, 0);
			car.AddComponent<Collider>().radius = 2;
			car.AddComponent<AudioSource>();
			car.AddComponent<EngineSound>().engineRunningSound = new AudioClip { name = "engine" };
			car.AddComponent<CarController>();
			car.AddComponent<CashGenerator>().money = coin;
			GameObject traffic = new GameObject("traffic") { tag = "TrafficCar" };
			// The traffic car is 400 ahead and 6 to the side of the car's start. Their radii sum
			// to 4, so they touch only when their centres come closer than 4.
			traffic.transform.position = new Vector3(194, 0, 400);
			traffic.AddComponent<Collider>().radius = 2;
		}
		else if(scene == "guiegg")
		{
			GameObject listener = new GameObject("listener");
			listener.AddComponent<Listener>();
			// Layout: root has the children first and an unnamed button with no action, and first
			// has third. The pie menu is a separate root anchored bottom right, with slice as its
			// child.
			GUIEggButton root = Widget<GUIEggButton>(null, 10, 10, "root", listener);
			GUIEggButton first = Widget<GUIEggButton>(root, 0, 70, "first", listener);
			Widget<GUIEggButton>(root, 0, 140, "", listener);
			Widget<GUIEggButton>(first, 110, 0, "third", listener);
			GUIEggPieMenu pie = Widget<GUIEggPieMenu>(null, 10, 10, "pie", listener);
			pie.properties.screen.anchor = GUIEggScreenAnchorPosition.BottomRight;
			Widget<GUIEggButton>(pie, 110, 0, "slice", listener);
		}
	}

	/// <summary>
	/// Each widget's object is named after its action, so tests can find it by that name. Every
	/// widget gets its own fresh properties, set to vibrate, play the click sound and report to the
	/// listener.
	/// </summary>
	static T Widget<T>(GUIEggButton parent, float x, float y, string action, GameObject listener) where T : GUIEggButton, new() {
		GameObject o = new GameObject(action);
		if(parent != null)
			o.transform.parent = parent.transform;
		T button = o.AddComponent<T>();
		button.position = new Vector2(x, y);
		button.size = new Vector2(100, 50);
		button.action = action;
		button.properties = new GUIEggProperties();
		button.properties.vibrate.vibrateOnClick = true;
		button.properties.sound.soundClick = new AudioClip { name = "click" };
		button.properties.events.eventListener = listener;
		return button;
	}
}

// Receives the widgets' actions.
public class Listener : MonoBehaviour {
	/// <summary>
	/// Each method name matches an action string given in Load. Engine.Call looks up non-public
	/// methods by name, so these private methods can still be reached.
	/// </summary>
	void root() { Console.WriteLine("action root"); }
	void first() { Console.WriteLine("action first"); }
	void third() { Console.WriteLine("action third"); }
	void pie() { Console.WriteLine("action pie"); }
	void slice() { Console.WriteLine("action slice"); }
}
