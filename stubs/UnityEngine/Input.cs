// Stand-in for the Unity engine's touches, clock and screen: only the members the scripts call.
// Host sets them each frame.
namespace UnityEngine {

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position, deltaPosition;
		public float deltaTime;
		public TouchPhase phase;
	}

	public static class Input {
		public static Touch[] touches { get; internal set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		// Where the first touch began, in GUI pixels, so that GUI.Button knows a click.
		internal static Vector2 pressedAt;
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Screen {
		public static int width { get; internal set; } = 720;
		public static int height { get; internal set; } = 1280;
	}
}
