/*
 * Reads commands from standard input and plays each on the item screen that Scene builds. A tap
 * takes two frames, a drag three and a wait one per count. After each valid line it prints the
 * names of the active item objects, and show first lists what GUI drew in the last frame.
 */
using System;
using System.Linq;
using UnityEngine;

// Usage: example [WIDTH HEIGHT], then one command a line: tap X Y, drag X Y DX DY, wait N, show.
int width = args.Length > 0 ? int.Parse(args[0]) : 1080;
int height = args.Length > 1 ? int.Parse(args[1]) : 1920;
Scene scene = Scene.Build(width, height);
Console.WriteLine("Screen " + width + " x " + height + ". Touches: pixels, origin bottom left.");
string line;
while ((line = Console.ReadLine()) != null) {
	string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	float[] n = word.Skip(1).Select(w => float.TryParse(w, out float f) ? f : float.NaN).ToArray();
	string command = word.Length == 0 ? "" : word[0] + " " + n.Length;
	// A command is its word plus its count of numbers, so a wrong count is rejected, as is any
	// word that does not parse as a number, which becomes NaN.
	if (n.Contains(float.NaN) || !new[] { "tap 2", "drag 4", "wait 1", "show 0" }.Contains(command)) {
		Console.WriteLine("? commands: tap X Y | drag X Y DX DY | wait N | show");
		continue;
	}
	if (word[0] == "tap") { Scene.Tap(n[0], n[1]); }
	if (word[0] == "drag") { Scene.Drag(n[0], n[1], n[2], n[3]); }
	if (word[0] == "wait") { Scene.Wait((int)n[0]); }
	if (word[0] == "show") {
		foreach ((string name, Rect rect) in GUI.drawn) {
			// TouchAt flips the top-left GUI y into bottom-left touch space, so the printed pair
			// can be typed back as a tap command.
			Vector2 at = Scene.TouchAt(rect);
			Console.WriteLine(name + ": " + rect + " (GUI, origin top left); tap " + at.x + " " + at.y);
		}
	}
	Console.WriteLine("active: " + string.Join(" ", scene.items.Where(g => g.activeSelf).Select(g => g.name)));
}
