// The host's part of the Unity engine stand-in: begins a scene and runs its frames, as Unity's
// player loop would. Not a Unity API.
using System;
using System.Reflection;

namespace UnityEngine {

	public static class Host {
		public static float frameTime = 1 / 60f;

		// Forgets every object and sets a screen of width x height pixels.
		public static void NewScene(int width, int height) {
			GameObject.all.Clear();
			Screen.width = width;
			Screen.height = height;
			Time.time = 0;
			Time.deltaTime = 0;
			Input.touches = new Touch[0];
			GUI.drawn.Clear();
		}

		// One frame with these touches: Start once, then Update, then OnGUI, on the active objects.
		public static void Frame(params Touch[] touches) {
			Time.deltaTime = frameTime;
			Time.time += frameTime;
			for (int i = 0; i < touches.Length; i++) touches[i].deltaTime = frameTime;
			Input.touches = touches;
			if (touches.Length > 0 && touches[0].phase == TouchPhase.Began) {
				Input.pressedAt = new Vector2(touches[0].position.x, Screen.height - touches[0].position.y);
			}
			Run("Start", true);
			Run("Update", false);
			GUI.BeginFrame();
			Run("OnGUI", false);
		}

		static void Run(string method, bool starting) {
			foreach (GameObject go in GameObject.all.ToArray()) {
				foreach (Component c in go.components.ToArray()) {
					if (!go.activeSelf || !(c is MonoBehaviour b) || (starting && b.started)) continue;
					if (starting) b.started = true;
					try {
						c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, null);
					} catch (TargetInvocationException e) {
						Exception x = e.GetBaseException();
						Debug.LogError(x.GetType().Name + ": " + x.Message + " in " + c.GetType().Name + "." + method);
					}
				}
			}
		}
	}
}
