// Stand-in for the Unity engine: the host side (scenes by index, the frame loop, messages, the next
// frame's input, the speaker's list, the prefs file) and the engine's static services.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		public static List<Action> scenes = new List<Action>();
		public static List<GameObject> objects = new List<GameObject>();
		public static List<Touch> touches = new List<Touch>();
		public static bool mouse;
		public static Vector3 mouse_position;
		public static List<KeyCode> keys = new List<KeyCode>();
		public static List<AudioClip> heard = new List<AudioClip>();
		public static string prefs_file;
		internal static int level, next_level = -1;
		static double time;
		static int frame;
		static List<Routine> routines = new List<Routine>();
		static Dictionary<GameObject, double> doomed = new Dictionary<GameObject, double>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static Dictionary<Type, int> order = new Dictionary<Type, int>();

		class Routine { public MonoBehaviour owner; public IEnumerator it; public int frame; public double at; }

		// Loading a scene destroys every object of the old one; static fields stay.
		public static void load(int i) {
			foreach (var g in objects) g.destroyed = true;
			objects.Clear(); routines.Clear(); doomed.Clear(); touching.Clear();
			level = i;
			scenes[i]();
		}

		// Prefabs are built like scene objects, then taken out of the scene.
		public static GameObject prefab(GameObject g) {
			foreach (var o in tree(g)) objects.Remove(o);
			return g;
		}

		public static void use_prefs(string file) {
			prefs_file = file;
			PlayerPrefs.read(file);
		}

		public static void quit() {
			send_all("OnApplicationQuit");
			PlayerPrefs.Save();
		}

		// One frame: Awake, Start, Update, coroutines, triggers, pending destroys, a pending load.
		public static void step() {
			frame++;
			time += Time.deltaTime;
			foreach (var b in behaviours().Where(b => !b.awoken)) { b.awoken = true; call(b, "Awake"); }
			foreach (var b in behaviours().Where(b => !b.started)) if (live(b)) { b.started = true; call(b, "Start"); }
			foreach (var b in behaviours().Where(b => b.started)) if (live(b)) call(b, "Update");
			foreach (var r in routines.ToList()) {
				if (r.owner.dead) routines.Remove(r);
				else if (r.frame < frame && time + 1e-5 >= r.at) resume(r);
			}
			triggers();
			foreach (var d in doomed.ToList()) if (time + 1e-5 >= d.Value) kill(d.Key);
			if (next_level >= 0) { load(next_level); next_level = -1; }
			touches.Clear(); mouse = false; keys.Clear();
		}

		// Scripts run type by type, in the order their types first came into a scene.
		static List<MonoBehaviour> behaviours() => objects.Where(g => g.activeInHierarchy)
			.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled)
			.OrderBy(b => rank(b.GetType())).ToList();
		static int rank(Type t) { order.TryAdd(t, order.Count); return order[t]; }
		static bool live(MonoBehaviour b) => b.enabled && !b.dead && b.gameObject.activeInHierarchy;

		public static void send(GameObject g, string message, params object[] args) {
			foreach (var b in g.components.OfType<MonoBehaviour>().ToList()) call(b, message, args);
		}
		public static void send_all(string message, params object[] args) {
			foreach (var g in objects.ToList()) send(g, message, args);
		}

		// Messages are found by name, private ones too; one that returns IEnumerator runs as a coroutine.
		static void call(MonoBehaviour b, string message, params object[] args) {
			var m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null && m.Invoke(b, m.GetParameters().Length == 0 ? null : args) is IEnumerator e) run(b, e);
		}

		internal static void run(MonoBehaviour owner, IEnumerator it) {
			var r = new Routine { owner = owner, it = it };
			routines.Add(r);
			resume(r);
		}

		static void resume(Routine r) {
			if (!r.it.MoveNext()) { routines.Remove(r); return; }
			r.frame = frame;
			r.at = r.it.Current is WaitForSeconds w ? time + w.seconds : time;
		}

		internal static IEnumerable<Collider> colliders() => objects.Where(g => g.activeInHierarchy)
			.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled);

		// Enter when a pair of spheres of different roots begins to overlap, exit when it stops.
		static void triggers() {
			var cs = colliders().ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cs.Count; i++)
				for (int j = i + 1; j < cs.Count; j++)
					if (cs[i].transform.root != cs[j].transform.root && Vector3.Distance(cs[i].transform.position, cs[j].transform.position) < cs[i].radius + cs[j].radius)
						now.Add((cs[i], cs[j]));
			foreach (var p in now.Where(p => !touching.Contains(p)).ToList()) tell(p, "OnTriggerEnter");
			foreach (var p in touching.Where(p => !now.Contains(p) && !p.Item1.dead && !p.Item2.dead).ToList()) tell(p, "OnTriggerExit");
			touching = now;
		}

		// To each collider's own object and, as for a rigidbody on the root, to its root.
		static void tell((Collider a, Collider b) p, string message) {
			foreach (var (c, other) in new[] { (p.a, p.b), (p.b, p.a) }) {
				send(c.gameObject, message, other);
				if (c.transform.root != c.transform) send(c.transform.root.gameObject, message, other);
			}
		}

		internal static void doom(GameObject g, float t) {
			var at = time + t;
			doomed[g] = doomed.TryGetValue(g, out var before) ? Math.Min(before, at) : at;
		}

		static void kill(GameObject g) {
			doomed.Remove(g);
			g.transform.detach();
			foreach (var o in tree(g)) { o.destroyed = true; objects.Remove(o); }
		}

		static IEnumerable<GameObject> tree(GameObject g) => new[] { g }.Concat(g.transform.children.SelectMany(c => tree(c.gameObject))).ToList();
	}

	public static class Time {
		public static float timeScale = 1;
		// A frame is 1/50 s, Unity's own physics step.
		public static float deltaTime => 0.02f * timeScale;
	}

	public static class Application {
		public static void LoadLevel(int index) => Host.next_level = index;
		public static int loadedLevel => Host.level;
	}

	public static class Screen {
		public static int width => 1280;
		public static int height => 720;
	}

	public enum TouchPhase { Began, Stationary }
	public enum KeyCode { M }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input {
		public static int touchCount => Host.touches.Count;
		public static Touch GetTouch(int index) => Host.touches[index];
		public static bool GetMouseButton(int button) => button == 0 && Host.mouse;
		public static Vector3 mousePosition => Host.mouse_position;
		public static bool GetKey(KeyCode key) => Host.keys.Contains(key);
	}

	// In memory; kept in the host's file when it names one.
	public static class PlayerPrefs {
		static Dictionary<string, int> prefs = new Dictionary<string, int>();
		public static int GetInt(string key, int fallback = 0) => prefs.TryGetValue(key, out var v) ? v : fallback;
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static void DeleteAll() => prefs.Clear();

		public static void Save() {
			if (Host.prefs_file != null) File.WriteAllLines(Host.prefs_file, prefs.Select(p => p.Key + "=" + p.Value));
		}

		internal static void read(string file) {
			prefs.Clear();
			if (File.Exists(file))
				foreach (var kv in File.ReadAllLines(file).Select(l => l.Split('=')))
					prefs[kv[0]] = int.Parse(kv[1]);
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
