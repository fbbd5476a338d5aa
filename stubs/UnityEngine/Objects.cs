// Stand-in for the Unity engine's objects, components, camera, sound and 2D physics: only the members
// the scripts call. There is no sound device and no renderer.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class GameObject {
		// Every object of the scene, in the order made; Host runs the active ones each frame.
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public string name;
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name) { this.name = name; all.Add(this); }

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component c in components) { if (c is T t) return t; }
			return null;
		}

		public void SetActive(bool value) { activeSelf = value; }

		// Calls the named method on each MonoBehaviour of this object that has one.
		public void SendMessage(string methodName, object value) {
			bool received = false;
			foreach (Component c in components) {
				MethodInfo m = c is MonoBehaviour ? c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
				if (m == null) continue;
				m.Invoke(c, new object[] { value });
				received = true;
			}
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}
	}

	public class Component {
		public GameObject gameObject;
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }
		public Collider2D collider2D { get { return gameObject.GetComponent<Collider2D>(); } }
	}

	public class MonoBehaviour : Component {
		internal bool started;
		public static void print(object message) { Debug.Log(message); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	// An orthographic camera at the origin looking down z.
	public class Camera : Component {
		public float orthographicSize = 5f;
		float? setAspect;
		public float aspect { get { return setAspect ?? (float)Screen.width / Screen.height; } set { setAspect = value; } }

		public static Camera main { get {
			foreach (GameObject go in GameObject.all) { Camera c = go.activeSelf ? go.GetComponent<Camera>() : null; if (c != null) return c; }
			return null;
		} }

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			return new Vector3((2 * p.x / Screen.width - 1) * orthographicSize * aspect, (2 * p.y / Screen.height - 1) * orthographicSize, p.z);
		}
	}

	// No sound device: a clip counts as playing for clipLength seconds after Play.
	public class AudioSource : Component {
		public float clipLength = 0.25f;
		float playedAt = float.NegativeInfinity;
		public void Play() { playedAt = Time.time; }
		public bool isPlaying { get { return Time.time < playedAt + clipLength; } }
	}

	public class Collider2D : Component {
		internal virtual bool Holds(Vector2 p) { return false; }
	}

	// A box in world units around center.
	public class BoxCollider2D : Collider2D {
		public Vector2 center, size;
		internal override bool Holds(Vector2 p) {
			return Math.Abs(p.x - center.x) <= size.x / 2 && Math.Abs(p.y - center.y) <= size.y / 2;
		}
	}

	public static class Physics2D {
		public static Collider2D OverlapPoint(Vector2 point) {
			foreach (GameObject go in GameObject.all) {
				Collider2D c = go.activeSelf ? go.GetComponent<Collider2D>() : null;
				if (c != null && c.Holds(point)) return c;
			}
			return null;
		}
	}
}
