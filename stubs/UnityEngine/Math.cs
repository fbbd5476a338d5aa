// Stand-in for the Unity engine's vectors, rects and Mathf: only the members the scripts call.
namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public static readonly Vector2 zero = new Vector2(0, 0);
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public override string ToString() { return "(" + x + ", " + y + ")"; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public float xMin { get { return x; } }
		public float xMax { get { return x + width; } }
		public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
		/// <summary>
		/// This stub prints "x … y … w … h …" with plain float formatting, unlike Unity's Rect,
		/// which prints "(x:…, y:…, width:…, height:…)" with fixed decimals.
		/// </summary>
		public override string ToString() { return "x " + x + " y " + y + " w " + width + " h " + height; }
	}

	public static class Mathf {
		public static float Lerp(float a, float b, float t) { t = System.Math.Clamp(t, 0f, 1f); return a + (b - a) * t; }
		public static int FloorToInt(float f) { return (int)System.Math.Floor(f); }
		public static int Min(int a, int b) { return System.Math.Min(a, b); }
	}
}
