// Stand-in for the Unity 4 engine, which can't be had here: only the members that the scripts, the example
// program and its tests call. Objects, components, the frame loop with Start, Update and coroutines, mouse
// input, an orthographic camera's rays, box raycasts, PlayerPrefs and level loading work; no sound, no drawing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

public struct Vector2 {
}

public struct Vector3 {
	public float x, y, z;

	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 up { get { return new Vector3(0, 1, 0); } }
	public static Vector3 right { get { return new Vector3(1, 0, 0); } }
	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
}

public static class Mathf {
	public static float Round(float f) { return (float)Math.Round(f); }
}

public static class Time {
	public static float deltaTime { get; internal set; }
}

public enum KeyCode { Escape }

public enum TouchPhase { Began }

public struct Touch {
	public TouchPhase phase;
}

// The mouse only: a press lasts one frame, and the pointer stays where the last press was.
public static class Input {
	internal static bool pressed, escape;
	static readonly Touch[] touches = new Touch[0];

	public static Vector3 mousePosition { get; internal set; }
	/// <summary>
	/// Always 0 here, so no touch ever reaches the scripts; Unity reports the fingers on a touch
	/// screen.
	/// </summary>
	public static int touchCount { get { return touches.Length; } }
	public static Touch GetTouch(int index) { return touches[index]; }
	/// <summary>
	/// Only button 0 is ever down here, and only on a frame given a press; Unity also reports
	/// buttons 1 and 2.
	/// </summary>
	public static bool GetMouseButtonDown(int button) { return button == 0 && pressed; }
	/// <summary>
	/// Only Escape is ever held here, unlike Unity, which reads every key.
	/// </summary>
	public static bool GetKey(KeyCode key) { return key == KeyCode.Escape && escape; }
}

public class GameObject {
	public string name, tag = "Untagged";
	internal readonly List<Component> components = new List<Component>();

	public GameObject(string name)
	{
		this.name = name;
		transform = AddComponent<Transform>();
		Host.objects.Add(this);
	}

	public Transform transform { get; private set; }

	public T AddComponent<T>() where T : Component, new()
	{
		T component = new T();
		component.gameObject = this;
		components.Add(component);
		return component;
	}

	public Component GetComponent(Type type) { return components.Find(type.IsInstanceOfType); }
	/// <summary>
	/// Tags are not checked here: a tag that was never defined finds nothing, while Unity throws
	/// for it.
	/// </summary>
	public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.objects.FindAll(o => o.tag == tag).ToArray(); }
	public static GameObject FindGameObjectWithTag(string tag) { return Host.objects.Find(o => o.tag == tag); }
}

public class Component {
	public GameObject gameObject { get; internal set; }
	public Transform transform { get { return gameObject.transform; } }
	public string name { get { return gameObject.name; } }
	public AudioSource audio { get { return (AudioSource)gameObject.GetComponent(typeof(AudioSource)); } }
	public Renderer renderer { get { return (Renderer)gameObject.GetComponent(typeof(Renderer)); } }
}

// Position only: a child keeps its offset from its parent; rotation is kept but moves nothing.
public class Transform : Component {
	Vector3 localPosition, eulerAngles;
	public Transform parent;

	public Vector3 position {
		get { return parent == null ? localPosition : parent.position + localPosition; }
		set { localPosition = parent == null ? value : value - parent.position; }
	}

	public void Translate(Vector3 translation) { position = position + translation; }
	public void Rotate(Vector3 eulerAngles) { this.eulerAngles = this.eulerAngles + eulerAngles; }
}

public class MonoBehaviour : Component {
	internal bool started;

	/// <summary>
	/// Returns nothing here, while Unity returns a Coroutine that a caller can yield on.
	/// </summary>
	public void StartCoroutine(IEnumerator routine) { Host.Resume(routine); }
	public static void print(object message) { Console.WriteLine(message); }
}

public class WaitForSeconds {
	internal readonly float seconds;

	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public class AudioClip {
}

public class AudioSource : Component {
	public AudioClip clip;
	public bool loop;
	public float pitch = 1;

	public void Play() { }
	public void Stop() { }
}

public class Material {
}

public class Renderer : Component {
	public Material material;
}

public class BoxCollider : Component {
	public Vector3 size = new Vector3(1, 1, 1);
}

// A ray along +z, the way the cameras here look.
public struct Ray {
	public Vector3 origin;
}

public struct RaycastHit {
	public Transform transform;
}

// An orthographic camera looking along +z, 40 pixels a unit on a 480 x 800 screen: 10 units above and below its centre.
public class Camera : Component {
	const float pixelsPerUnit = 40, width = 480, height = 800, nearClipPlane = 0.3f;

	public static Camera main {
		get {
			GameObject o = GameObject.FindGameObjectWithTag("MainCamera");
			return o == null ? null : (Camera)o.GetComponent(typeof(Camera));
		}
	}

	public Ray ScreenPointToRay(Vector3 position)
	{
		Vector3 fromCentre = new Vector3((position.x - width / 2) / pixelsPerUnit, (position.y - height / 2) / pixelsPerUnit, nearClipPlane);
		return new Ray { origin = transform.position + fromCentre };
	}

	public Vector3 WorldToScreenPoint(Vector3 position)
	{
		Vector3 fromCentre = position - transform.position;
		return new Vector3(fromCentre.x * pixelsPerUnit + width / 2, fromCentre.y * pixelsPerUnit + height / 2, fromCentre.z);
	}
}

public static class Physics {
	// The nearest box in front of the ray's origin that the ray meets within maxDistance.
	public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
	{
		hitInfo = new RaycastHit();
		foreach (GameObject o in Host.objects) {
			BoxCollider box = (BoxCollider)o.GetComponent(typeof(BoxCollider));
			if (box == null) continue;
			Vector3 centre = o.transform.position, half = box.size * 0.5f;
			float distance = centre.z - half.z - ray.origin.z;
			if (Math.Abs(ray.origin.x - centre.x) <= half.x && Math.Abs(ray.origin.y - centre.y) <= half.y
				&& distance >= 0 && distance <= maxDistance) {
				maxDistance = distance;
				hitInfo.transform = o.transform;
			}
		}
		return hitInfo.transform != null;
	}
}

// Kept in memory for as long as the process runs.
public static class PlayerPrefs {
	static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

	public static int GetInt(string key) { return ints.GetValueOrDefault(key); }
	public static void SetInt(string key, int value) { ints[key] = value; }
}

public static class Application {
	public static int loadedLevel { get; internal set; }
	public static void LoadLevel(int index) { Host.pending = index; }
	public static void Quit() { Host.quit = true; }
}

// The Unity player's engine loop, driven by the host program: it holds the levels in build order and steps frames.
public static class Host {
	internal static readonly List<GameObject> objects = new List<GameObject>();
	static readonly List<(IEnumerator routine, float wake)> routines = new List<(IEnumerator, float)>();
	static Action[] levels;
	static float time;
	internal static int pending = -1;

	public static bool quit { get; internal set; }

	// Each level's builder creates its objects; level 0 loads at once.
	public static void Start(params Action[] buildOrder)
	{
		levels = buildOrder;
		quit = false;
		time = 0;
		Load(0);
	}

	// One frame: Start on each new behaviour, Update on each, due coroutines, then a pending level load.
	public static void Frame(float deltaTime, Vector3? press, bool escape)
	{
		Time.deltaTime = deltaTime;
		Input.pressed = press.HasValue;
		Input.mousePosition = press ?? Input.mousePosition;
		Input.escape = escape;
		List<MonoBehaviour> behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
		foreach (MonoBehaviour b in behaviours) {
			if (!b.started) {
				b.started = true;
				Call(b, "Start");
			}
		}
		foreach (MonoBehaviour b in behaviours) Call(b, "Update");
		time += deltaTime;
		foreach (var due in routines.FindAll(r => r.wake <= time)) {
			routines.Remove(due);
			Resume(due.routine);
		}
		if (pending >= 0) Load(pending);
	}

	// Runs a coroutine to its next yield; a WaitForSeconds puts it off by that long on the frame clock.
	internal static void Resume(IEnumerator routine)
	{
		if (!routine.MoveNext()) return;
		WaitForSeconds wait = routine.Current as WaitForSeconds;
		routines.Add((routine, time + (wait == null ? 0 : wait.seconds)));
	}

	static void Call(MonoBehaviour behaviour, string method)
	{
		var found = behaviour.GetType().GetMethod(method, Type.EmptyTypes);
		if (found != null) found.Invoke(behaviour, null);
	}

	static void Load(int level)
	{
		objects.Clear();
		routines.Clear();
		pending = -1;
		Application.loadedLevel = level;
		levels[level]();
	}
}

}
