// A plain stand-in for the Unity engine: only the members that the scripts in src/ call, and Engine,
// the frame step and messages for a host to drive. No physics, no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
	// Copies the object and its components, as "NAME(Clone)", into the scene.
	public static void Instantiate(Object original, Vector3 position, Quaternion rotation)
	{
		var source = ((Component)original).gameObject;
		var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
		copy.components = source.components.ConvertAll(c => c.CopyTo(copy));
		copy.transform.position = position;
		copy.transform.rotation = rotation;
		Engine.Add(copy);
	}

	public static void Destroy(Object obj)
	{
		var gameObject = (GameObject)obj;
		gameObject.destroyed = true;
		Engine.Objects.Remove(gameObject);
	}
}

public class GameObject : Object
{
	public string name, tag = "Untagged";
	internal List<Component> components = new();
	internal bool started, destroyed;

	// Not in the scene until the engine adds it: a prefab is one that is never added.
	public GameObject(string name, params Type[] components)
	{
		this.name = name;
		foreach (var type in components.Prepend(typeof(Transform)))
			this.components.Add(((Component)Activator.CreateInstance(type)).CopyTo(this));
	}

	public Transform transform => GetComponent<Transform>();
	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	public bool CompareTag(string tag) => this.tag == tag;
	public static GameObject Find(string name) => Engine.Objects.Find(o => o.name == name);
}

public class Component : Object
{
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
	public Animation animation => gameObject.GetComponent<Animation>();

	internal Component CopyTo(GameObject owner)
	{
		var copy = (Component)MemberwiseClone();
		copy.gameObject = owner;
		return copy;
	}
}

public class MonoBehaviour : Component
{
	public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
}

public class Transform : Component
{
	public Vector3 position;
	public Quaternion rotation = new(0, 0, 0, 1);
}

public class Rigidbody : Component
{
	public Vector3 force; // the sum of every AddForce
	public void AddForce(Vector3 force) => this.force += force;
}

public class Animation : Component
{
	public string playing;
	public void Play(string animation) => playing = animation;
}

public class Collider : Component { }
public class Collision { public ContactPoint[] contacts; }
public struct ContactPoint { public Vector3 normal; }
public record WaitForSeconds(float seconds);
public record struct Rect(float x, float y, float width, float height);

public record struct Vector3(float x, float y, float z)
{
	public static Vector3 up => new(0, 1, 0);
	public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
}

public record struct Quaternion(float x, float y, float z, float w)
{
	// Turns z degrees about z: the scripts turn about no other axis.
	public static Quaternion Euler(float x, float y, float z) => new(0, 0, MathF.Sin(z * MathF.PI / 360), MathF.Cos(z * MathF.PI / 360));

	public static Quaternion operator *(Quaternion a, Quaternion b) => new(
		a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
		a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
		a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
		a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
}

public static class Time { public static float deltaTime; }
public static class Random { public static int Range(int min, int max) => System.Random.Shared.Next(min, max); }
public static class Screen { public static int width = 800, height = 600; }
public static class Application { public static void LoadLevel(string name) => Engine.next = name; }

public static class Input
{
	public static HashSet<string> down = new(); // held down by the host for one frame
	public static bool GetButtonDown(string button) => down.Contains(button);
}

public static class GUI
{
	public static string click; // the button the host clicks in this frame
	public static List<string> drawn = new(); // what the last frame drew
	public static void Label(Rect position, string text) => drawn.Add("label " + text);
	public static void Box(Rect position, string text) => drawn.Add("box " + text);

	public static bool Button(Rect position, string text)
	{
		drawn.Add("button " + text);
		return text == click;
	}
}

public static class Engine
{
	public static Dictionary<string, Func<GameObject[]>> Scenes = new();
	public static List<GameObject> Objects = new();
	internal static string next;
	static double time;
	static List<(MonoBehaviour owner, IEnumerator routine, double wake)> routines = new();

	public static void Load(string scene)
	{
		Objects.Clear();
		routines.Clear();
		next = null;
		foreach (var gameObject in Scenes[scene]())
			Add(gameObject);
	}

	internal static void Add(GameObject gameObject)
	{
		Objects.Add(gameObject);
		Send(gameObject, "Awake");
	}

	// Calls the method of that name, if any, on every script of the object, as SendMessage does.
	public static void Send(GameObject gameObject, string message, object argument = null)
	{
		foreach (var script in gameObject.components.OfType<MonoBehaviour>())
		{
			var method = script.GetType().GetMethod(message);
			if (method != null && !gameObject.destroyed)
				method.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { argument });
		}
	}

	// Runs a coroutine up to its next WaitForSeconds, and on from there once that has passed.
	internal static void Run(MonoBehaviour owner, IEnumerator routine)
	{
		if (routine.MoveNext())
			routines.Add((owner, routine, time + ((WaitForSeconds)routine.Current).seconds));
	}

	public static void Step(float deltaTime)
	{
		Time.deltaTime = deltaTime;
		time += deltaTime;
		var live = Objects.ToList();
		foreach (var gameObject in live.Where(o => !o.started))
		{
			gameObject.started = true;
			Send(gameObject, "Start");
		}
		live.ForEach(o => Send(o, "Update"));
		var due = routines.FindAll(r => r.wake <= time);
		routines.RemoveAll(r => r.wake <= time);
		foreach (var (owner, routine, _) in due)
			if (!owner.gameObject.destroyed)
				Run(owner, routine);
		GUI.drawn.Clear();
		Objects.ToList().ForEach(o => Send(o, "OnGUI"));
		Input.down.Clear();
		GUI.click = null;
		if (next != null)
			Load(next);
	}
}
