// The example: does the host's part for the game's scripts. It starts at scene 0, reads one command a
// line from standard input, plays frames and prints what the screen and the speaker would give.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

static class Program {

	static void Main () {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Scenes must be registered before load(0) indexes Host.scenes, and the prefs file is read
		// before the first step, so Awake and Start of the first scene already see the saved
		// values.
		Scenes.register();
		Host.use_prefs("prefs.txt");
		Host.load(0);
		// One frame runs Awake and Start of the first scene before its screen is printed.
		Host.step();
		print();
		string line;
		// Input ends at end of stream or at a line that is "quit" once trimmed; either way prefs
		// are saved through Host.quit.
		while((line = Console.ReadLine()) != null && line.Trim() != "quit") {
			// A blank or all-space line splits into no words and is skipped without printing.
			var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if(w.Length == 0)
				continue;
			// A non-null answer is an error or notice and replaces the screen print for that line.
			var said = run(w);
			if(said != null)
				Console.WriteLine(said);
			else
				print();
		}
		Host.quit();
	}

	static float number (string[] w, int i, float fallback) {
		// A missing word or one that does not parse gives the fallback, so "wait" alone waits with
		// 0 seconds.
		return w.Length > i && float.TryParse(w[i], out var f) ? f : fallback;
	}

	// Frames of 1/50 s, at least one.
	static int count (float seconds) {
		// For example 0.5 s gives 25 frames, and 0 or a negative time still gives one frame.
		return Math.Max(1, (int)Math.Round(seconds / 0.02f));
	}

	static GameObject shown (string name) {
		// Only active objects count; with duplicate names the earliest in Host.objects wins.
		return Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
	}

	static Vector2 centre (GUITexture t) {
		// Pixel centre of the image: shoot_area at viewport (0.35, 0.05) with a 128 x 128 inset
		// gives a rect from (448, 36) and a centre of (512, 100).
		var r = t.GetScreenRect();
		return new Vector2(r.x + r.width / 2, r.y + r.height / 2);
	}

	// Runs one command; returns a line to say instead of the screen, or null.
	static string run (string[] w) {
		// Looked up once, before any frame runs; null when there is no second word or no active
		// object of that name.
		var g = w.Length > 1 ? shown(w[1]) : null;
		switch(w[0]) {
		case "wait":
			for(int i=0; i<count(number(w, 1, 0)); i++)
				Host.step();
			return null;
		case "touch":
			var image = g?.GetComponent<GUITexture>();
			if(image == null)
				return "no HUD image named " + (w.Length > 1 ? w[1] : "");
			for(int i=0; i<count(number(w, 2, 0)); i++) {
				// Host.step clears touches after each frame, so the touch is added again every
				// frame: Began on the first, Stationary after, always at the image's centre.
				Host.touches.Add(new Touch { phase = i == 0 ? TouchPhase.Began : TouchPhase.Stationary, position = centre(image) });
				Host.step();
			}
			return null;
		case "click":
			if(g == null)
				return "no object named " + (w.Length > 1 ? w[1] : "");
			var t = g.GetComponent<GUITexture>();
			Host.mouse = true;
			// Without a HUD image the pointer sits at the origin; the mouse flag is cleared by the
			// next step, so the button reads as held for one frame only.
			Host.mouse_position = t != null ? centre(t) : new Vector2(0, 0);
			Host.send(g, "OnMouseDown");
			Host.step();
			// Unity-style equality makes an object destroyed during that frame compare equal to
			// null, so it gets no OnMouseUp.
			if(g != null)
				Host.send(g, "OnMouseUp");
			Host.step();
			return null;
		case "key":
			// Parsed ignoring case; the key is held for exactly one frame.
			if(w.Length < 2 || !Enum.TryParse<KeyCode>(w[1], true, out var key))
				return "no key " + (w.Length > 1 ? w[1] : "");
			Host.keys.Add(key);
			Host.step();
			return null;
		case "turn":
			// Stands in for the look pad, whose script is not in src/.
			var player = GameObject.Find("/player");
			if(player == null)
				return "nobody to turn here";
			player.transform.Rotate(0, number(w, 1, 0), 0);
			Camera.main.transform.Rotate(number(w, 2, 0), 0, 0);
			return null;
		case "pause":
			// Every object in the scene gets the message with true as its argument, then one frame
			// runs.
			Host.send_all("OnApplicationPause", true);
			Host.step();
			return null;
		}
		return "unknown command: " + string.Join(" ", w);
	}

	static void print () {
		Console.WriteLine("== scene " + Application.loadedLevel);
		var shown = Host.objects.Where(g => g.activeInHierarchy).ToList();
		foreach(var t in shown.Select(g => g.GetComponent<GUIText>()).Where(t => t != null && t.enabled))
			Console.WriteLine("  text: " + t.text);
		foreach(var t in shown.Select(g => g.GetComponent<GUITexture>()).Where(t => t != null && t.enabled))
			Console.WriteLine("  image: " + t.name + " (" + t.texture?.name + ")" + (t.color.a != 1 ? " alpha " + t.color.a : ""));
		foreach(var r in shown.Select(g => g.GetComponent<SpriteRenderer>()).Where(r => r != null))
			Console.WriteLine($"  sprite: {r.name} ({r.sprite.name}) at x {r.transform.position.x:F1}");
		// The list holds every clip played since the last print; clearing it makes each print
		// report only new sounds.
		var heard = AudioListener.volume == 0 ? "muted" : string.Join(", ", Host.heard.Select(c => c.name));
		Console.WriteLine("  sound: " + heard);
		Host.heard.Clear();
		var cam = Camera.main;
		// Without a camera no bearings can be worked out, so the listing stops after sounds.
		if(cam == null)
			return;
		var pickup = shown.Select(g => g.GetComponent<spawn>()).FirstOrDefault(s => s != null);
		foreach(var g in shown) {
			var a = g.GetComponent<attack>();
			string what = a != null ? "zombie " + g.name + (a.die ? " (down)" : "")
				: g.name == "blood" || g.name == "laser" ? g.name
				: pickup != null && !pickup.IsCycleActive && g == pickup.spawn_obj ? "pickup " + g.name : null;
			if(what == null)
				continue;
			var d = g.transform.position - cam.transform.position;
			var f = cam.transform.forward;
			// Angles in the horizontal plane, measured from +z towards +x, so 0 is straight ahead
			// and positive is to the right.
			var bearing = (Math.Atan2(d.x, d.z) - Math.Atan2(f.x, f.z)) * 180 / Math.PI;
			// Wraps into -180 to 180: a raw 350 gives (890 % 360) - 180 = -10, that is 10 degrees
			// left.
			bearing = (bearing + 540) % 360 - 180;
			// The distance is the full 3D one, height included.
			Console.WriteLine($"  {what}: {bearing:F1} deg right, {d.magnitude:F1} m");
		}
	}
}
