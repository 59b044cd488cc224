// A plain stand-in for the Unity engine, the host of the game's scripts, which is not rebuilt here: only the
// types and members that the scripts call, and Engine, which keeps the scene and runs it one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public enum KeyCode { UpArrow, DownArrow, LeftArrow, RightArrow, Escape }
public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
public enum Space { World, Self }
public class ExecuteInEditMode : Attribute {}

public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
	public static float Distance(Vector3 a, Vector3 b) { Vector3 d = a - b; return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }
	public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
}

public struct Quaternion {
	public float x, y, z, w;
	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
	// The engine's order: about z, then x, then y.
	public static Quaternion Euler(Vector3 e) { return Axis(new Vector3(0, 1, 0), e.y) * Axis(new Vector3(1, 0, 0), e.x) * Axis(new Vector3(0, 0, 1), e.z); }
	static Quaternion Axis(Vector3 axis, float degrees) {
		double half = degrees * Math.PI / 360;
		Vector3 v = axis * (float)Math.Sin(half);
		return new Quaternion(v.x, v.y, v.z, (float)Math.Cos(half));
	}
	public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
	public static Quaternion operator *(Quaternion a, Quaternion b) {
		return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	}
	public static Vector3 operator *(Quaternion q, Vector3 v) {
		Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
		return new Vector3(r.x, r.y, r.z);
	}
	internal Quaternion Normalized() {
		float n = (float)Math.Sqrt(x * x + y * y + z * z + w * w);
		return new Quaternion(x / n, y / n, z / n, w / n);
	}
}

public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
}

public struct Rect {
	public float x, y, width, height;
	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
	public override string ToString() { return string.Format("[{0:F0},{1:F0},{2:F0},{3:F0}]", x, y, width, height); }
}

public static class Mathf {
	public static float Round(float f) { return (float)Math.Round(f); }
	public static float Min(float a, float b) { return Math.Min(a, b); }
}

public static class Random {
	static System.Random s_random = new System.Random();
	public static int Range(int min, int max) { return s_random.Next(min, max); }
}

public static class Time {
	/// <summary>
	/// Every frame is counted as exactly 0.02 s, so time is frame times 0.02, unlike Unity, where
	/// deltaTime is the real time the last frame took.
	/// </summary>
	public static float time { get { return Engine.frame * deltaTime; } }
	public static float deltaTime { get { return 0.02f; } }
}

public static class Screen {
	/// <summary>
	/// These fields can be assigned to resize the screen. In Unity, Screen.width and Screen.height
	/// are read-only.
	/// </summary>
	public static int width = 800, height = 480;
}

public struct Touch {
	public Vector2 position;
}

public static class Input {
	// What the player does this frame: the keys held, the touches, and a mouse click at a GUI point.
	public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
	public static Touch[] touches = new Touch[0];
	public static Vector2? click;
	internal static HashSet<KeyCode> s_lastKeys = new HashSet<KeyCode>();
	public static bool GetKey(KeyCode key) { return keys.Contains(key); }
	public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !s_lastKeys.Contains(key); }
}

public class Object {
	public string name;

	public static void Destroy(Object obj, float t = 0) {
		GameObject o = obj as GameObject;
		// A component is removed at once and its delay t is ignored, unlike Unity, which delays
		// destruction until after the current Update loop and honours the delay.
		if(o == null)
			((Component)obj).gameObject.m_components.Remove((Component)obj);
		else
			o.m_destroyAt = Math.Min(o.m_destroyAt, Time.time + t);
	}

	/// <summary>
	/// Only the prefab's non-Transform components are copied, shallowly with MemberwiseClone, and
	/// children are not cloned, unlike Unity, which clones the whole hierarchy. The call also
	/// prints a line.
	/// </summary>
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
		GameObject prefab = (GameObject)original, clone = new GameObject(prefab.name);
		clone.tag = prefab.tag;
		foreach(Component c in prefab.m_components)
			if(!(c is Transform)) clone.Add((Component)c.MemberwiseClone());
		clone.transform.position = position;
		clone.transform.rotation = rotation;
		Console.WriteLine("Instantiate " + prefab.name + " " + position);
		return clone;
	}
}

public class GameObject : Object {
	public string tag = "Untagged";
	public Transform transform;
	internal List<Component> m_components = new List<Component>();
	internal float m_destroyAt = float.MaxValue;

	public GameObject(string name) {
		this.name = name;
		transform = AddComponent<Transform>();
		Engine.objects.Add(this);
	}
	public bool activeInHierarchy { get { return Engine.objects.Contains(this) && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
	/// <summary>
	/// An undefined tag simply gives null in this stub, unlike Unity, which throws.
	/// </summary>
	public static GameObject FindWithTag(string tag) { return Engine.objects.FirstOrDefault(o => o.tag == tag); }
	public T AddComponent<T>() where T : Component, new() { T c = new T(); Add(c); return c; }
	internal void Add(Component c) { c.gameObject = this; m_components.Add(c); }
	public T GetComponent<T>() { return m_components.OfType<T>().FirstOrDefault(); }
	public T[] GetComponents<T>() { return m_components.OfType<T>().ToArray(); }
	public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
	public void SendMessage(string methodName, object value, SendMessageOptions options) {
		bool received = false;
		foreach(MonoBehaviour b in GetComponents<MonoBehaviour>())
			received |= Engine.Call(b, methodName, value);
		if(!received && options == SendMessageOptions.RequireReceiver)
			Console.Error.WriteLine("SendMessage " + methodName + " has no receiver!");
	}
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform { get { return gameObject.transform; } }
	public string tag { get { return gameObject.tag; } }
	public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
}

public class Transform : Component {
	public Vector3 localPosition;
	Quaternion m_rotation = Quaternion.identity;
	Transform m_parent;
	List<Transform> m_children = new List<Transform>();

	public Vector3 position {
		get { return m_parent == null ? localPosition : m_parent.position + m_parent.rotation * localPosition; }
		set { localPosition = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * (value - m_parent.position); }
	}
	public Quaternion rotation { get { return m_rotation; } set { m_rotation = value.Normalized(); } }
	public Transform parent {
		get { return m_parent; }
		set {
			if(m_parent != null) m_parent.m_children.Remove(this);
			m_parent = value;
			if(value != null) value.m_children.Add(this);
		}
	}
	public int childCount { get { return m_children.Count; } }
	public Transform GetChild(int index) { return m_children[index]; }
	public void Rotate(Vector3 eulerAngles) { rotation = rotation * Quaternion.Euler(eulerAngles); }
	public void Translate(Vector3 translation) { localPosition = localPosition + rotation * translation; }
}

public class Behaviour : Component {
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
	internal bool m_started;
	public void StartCoroutine(IEnumerator routine) { Engine.Resume(this, routine); }
}

public class WaitForSeconds {
	public float seconds;
	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public class Camera : Behaviour {
	public static Camera main { get { GameObject o = GameObject.FindWithTag("MainCamera"); return o == null ? null : o.GetComponent<Camera>(); } }
}

public class Collider : Component {
	public float radius;
}

public class AudioClip : Object {}
public class Texture2D : Object {}

public class AudioSource : Behaviour {
	public void PlayOneShot(AudioClip clip) { Console.WriteLine("Sound " + clip.name); }
	/// <summary>
	/// Position and volume are ignored and only the clip's name is printed. Unity plays the clip
	/// from a temporary object at that point.
	/// </summary>
	public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { Console.WriteLine("Sound " + clip.name); }
}

public static class Handheld {
	public static void Vibrate() { Console.WriteLine("Vibrate"); }
}

public static class Application {
	public static string levelToLoad;
	public static bool quit;
	public static bool isEditor { get { return false; } }
	public static bool isPlaying { get { return true; } }
	/// <summary>
	/// This only records the name and prints it. Example.Main builds the scene before the next
	/// frame.
	/// </summary>
	public static void LoadLevel(string name) { Console.WriteLine("LoadLevel " + name); levelToLoad = name; }
	public static void Quit() { Console.WriteLine("Quit"); quit = true; }
}

public static class PlayerPrefs {
	// Save writes the ints here; the first use in a later run reads them back.
	public static string path = "PlayerPrefs.txt";
	static Dictionary<string, int> s_ints;
	static string s_loadedFrom;

	/// <summary>
	/// Only ints are kept, as key=value lines in a text file that is read again whenever path
	/// changes. Unity keeps PlayerPrefs in a platform store.
	/// </summary>
	static Dictionary<string, int> Ints() {
		if(s_loadedFrom != path) {
			s_loadedFrom = path;
			s_ints = new Dictionary<string, int>();
			if(File.Exists(path))
				foreach(string[] pair in File.ReadAllLines(path).Select(line => line.Split('=')))
					s_ints[pair[0]] = int.Parse(pair[1]);
		}
		return s_ints;
	}
	public static void SetInt(string key, int value) { Ints()[key] = value; }
	public static int GetInt(string key, int defaultValue = 0) { int value; return Ints().TryGetValue(key, out value) ? value : defaultValue; }
	public static void Save() { File.WriteAllLines(path, Ints().Select(kv => kv.Key + "=" + kv.Value)); }
}

public class GUIStyleState {
	public Texture2D background;
}

public class GUIStyle {
	public int fontSize;
	public GUIStyleState normal = new GUIStyleState();
}

public static class GUI {
	public static Color color = new Color(1, 1, 1, 1);
	// What OnGUI drew this frame, in order: a label's text, a box's, button's or texture's rect.
	public static List<string> drawn = new List<string>();
	public static void Label(Rect position, string text, GUIStyle style) { drawn.Add(text); }
	public static void Box(Rect position, string text, GUIStyle style) { drawn.Add(position.ToString()); }
	public static void DrawTexture(Rect position, Texture2D image) { drawn.Add(position.ToString()); }
	public static bool Button(Rect position, string text, GUIStyle style) {
		drawn.Add(position.ToString());
		// A click counts on the frame it is given, whereas Unity's GUI.Button returns true when
		// the mouse is released over the button.
		return Input.click.HasValue && position.Contains(Input.click.Value);
	}
}

// The engine's part: the scene's objects and the frame loop that calls the scripts.
public static class Engine {
	public static List<GameObject> objects = new List<GameObject>();
	public static int frame;
	static List<Tuple<MonoBehaviour, IEnumerator, float>> s_coroutines = new List<Tuple<MonoBehaviour, IEnumerator, float>>();
	static HashSet<Tuple<Collider, Collider>> s_touching = new HashSet<Tuple<Collider, Collider>>();
	// Times are sums of float steps, so they are compared with this much play.
	const float Slack = 0.001f;

	public static void Clear() {
		objects.Clear();
		s_coroutines.Clear();
		s_touching.Clear();
	}

	public static void Frame() {
		foreach(GameObject o in objects.ToArray())
			if(o.m_destroyAt <= Time.time + Slack) {
				objects.Remove(o);
				Console.WriteLine("Destroy " + o.name);
			}
		GameObject[] scene = objects.ToArray();
		foreach(MonoBehaviour b in Behaviours(scene))
			if(!b.m_started) {
				b.m_started = true;
				Call(b, "Start");
			}
		Send(scene, "Update");
		foreach(Tuple<MonoBehaviour, IEnumerator, float> c in s_coroutines.ToArray())
			if(c.Item3 <= Time.time + Slack) {
				s_coroutines.Remove(c);
				if(objects.Contains(c.Item1.gameObject)) Resume(c.Item1, c.Item2);
			}
		// Triggers fire here, after Update and coroutines, for any two colliders closer than their
		// summed radii. In Unity they fire in the physics step before Update and need a Rigidbody
		// on one side.
		Collider[] colliders = scene.SelectMany(o => o.GetComponents<Collider>()).ToArray();
		for(int i = 0; i < colliders.Length; i++)
			for(int j = i + 1; j < colliders.Length; j++) {
				Collider a = colliders[i], b = colliders[j];
				Tuple<Collider, Collider> pair = Tuple.Create(a, b);
				if(Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius)
					s_touching.Remove(pair);
				else if(s_touching.Add(pair)) {
					a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
					b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
				}
			}
		Send(scene, "LateUpdate");
		GUI.drawn.Clear();
		Send(scene, "OnGUI");
		Input.s_lastKeys = new HashSet<KeyCode>(Input.keys);
		Input.click = null;
		frame++;
	}

	static IEnumerable<MonoBehaviour> Behaviours(GameObject[] scene) {
		return scene.SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => b.enabled).ToArray();
	}

	static void Send(GameObject[] scene, string message) {
		foreach(MonoBehaviour b in Behaviours(scene))
			if(b.m_started) Call(b, message);
	}

	// Runs a coroutine to its next yield and keeps it until its wait is over.
	internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
		if(routine.MoveNext()) {
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			s_coroutines.Add(Tuple.Create(owner, routine, Time.time + (wait == null ? 0 : wait.seconds)));
		}
	}

	// Calls a script's message by name, private ones and those of base classes included.
	internal static bool Call(MonoBehaviour b, string name, params object[] args) {
		for(Type t = b.GetType(); t != null; t = t.BaseType) {
			MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
			if(m != null) {
				m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
				return true;
			}
		}
		return false;
	}
}

}
