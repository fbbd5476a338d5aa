// Stand-in for the Unity engine's immediate-mode GUI: only the members the scripts call. Nothing is
// rendered; each frame keeps what was drawn, with its style name or text and its visible rect in
// screen pixels (GUI space: origin top left), in GUI.drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Texture2D {
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class GUIStyleState {
		public Texture2D background;
	}

	public class GUIStyle {
		public string name = "";
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUISkin {
		public GUIStyle[] customStyles = new GUIStyle[0];
	}

	public static class GUI {
		public delegate void WindowFunction(int id);

		public static List<(string name, Rect rect)> drawn = new List<(string name, Rect rect)>();

		// Origin of the current group in screen pixels, and the screen rect drawing is clipped to.
		static float ox, oy;
		static Rect clip;
		static Stack<(float, float, Rect)> groups = new Stack<(float, float, Rect)>();

		internal static void BeginFrame() {
			drawn.Clear();
			groups.Clear();
			ox = oy = 0;
			clip = new Rect(0, 0, Screen.width, Screen.height);
		}

		static Rect ToScreen(Rect r) {
			Rect s = new Rect(ox + r.x, oy + r.y, r.width, r.height);
			float x = Math.Max(s.x, clip.x), y = Math.Max(s.y, clip.y);
			return new Rect(x, y, Math.Max(0, Math.Min(s.xMax, clip.xMax) - x), Math.Max(0, Math.Min(s.y + s.height, clip.y + clip.height) - y));
		}

		static void BeginGroup(Rect r, Vector2 scroll) {
			groups.Push((ox, oy, clip));
			Rect visible = ToScreen(r);
			ox += r.x - scroll.x;
			oy += r.y - scroll.y;
			clip = visible;
		}

		static void EndGroup() { (ox, oy, clip) = groups.Pop(); }

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style) {
			BeginGroup(clientRect, Vector2.zero);
			func(id);
			EndGroup();
			return clientRect;
		}

		// The offset is kept within the content, so scrolling stops at either end.
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical) {
			scrollPosition.x = Math.Clamp(scrollPosition.x, 0, Math.Max(0, viewRect.width - position.width));
			scrollPosition.y = Math.Clamp(scrollPosition.y, 0, Math.Max(0, viewRect.height - position.height));
			BeginGroup(position, scrollPosition);
			return scrollPosition;
		}

		public static void EndScrollView() { EndGroup(); }

		static Rect Draw(Rect position, string text, GUIStyle style) {
			Rect s = ToScreen(position);
			if (s.width > 0 && s.height > 0) drawn.Add((text != "" || style == null ? text : style.name, s));
			return s;
		}

		public static void Box(Rect position, string text) { Draw(position, text, null); }

		// Clicked when the first touch began and ends inside the visible part of the button.
		public static bool Button(Rect position, string text, GUIStyle style) {
			Rect s = Draw(position, text, style);
			if (Input.touchCount == 0 || Input.touches[0].phase != TouchPhase.Ended) return false;
			Vector2 p = Input.touches[0].position;
			return s.Contains(Input.pressedAt) && s.Contains(new Vector2(p.x, Screen.height - p.y));
		}

		public static bool Button(Rect position, string text) { return Button(position, text, null); }
	}
}
