// Stand-in for the Unity engine, which no registry serves: only the members that the scripts,
// the example and the tests call. Nothing is rendered or heard; audio clips are blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
	}

	public struct Bounds { public Vector3 size; }

	public class Transform
	{
		public Vector3 position;
		public Quaternion rotation;
	}

	public class GameObject
	{
		// Every GameObject not yet destroyed: the one scene that is loaded.
		public static readonly List<GameObject> scene = new List<GameObject>();
		public string name, tag;
		public readonly Transform transform = new Transform();
		readonly List<Component> components = new List<Component>();

		public GameObject(string name, string tag = "Untagged") { this.name = name; this.tag = tag; scene.Add(this); }

		public static GameObject[] FindGameObjectsWithTag(string tag) => scene.Where(g => g.tag == tag).ToArray();

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

		// Calls the named method, private ones included, on every component that has it, as the engine calls Awake, Start or Update.
		public void SendMessage(string methodName)
		{
			foreach (Component component in components.ToArray())
				component.GetType().GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)?.Invoke(component, null);
		}
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
	}

	public class MonoBehaviour : Component
	{
		public static void Destroy(GameObject obj) => GameObject.scene.Remove(obj);
		// Only one scene is ever loaded here, so there is nothing to survive.
		public static void DontDestroyOnLoad(GameObject obj) { }
	}

	public class Camera : Component { }

	public class Collider : Component { public Bounds bounds; }

	public class AudioClip { public string name; }

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class Random
	{
		public static float Range(float min, float max) => min + (max - min) * System.Random.Shared.Next(0x1000001) / 0x1000000;
		public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
	}

	public static class Time { public static float deltaTime; }

	public static class Debug { public static void Log(object message) => Console.WriteLine(message); }
}

namespace UnityEngine.UI { }
