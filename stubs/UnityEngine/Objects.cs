// Stand-in for the Unity engine: objects, components and the transform tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;
		internal virtual bool dead => destroyed;

		// As in Unity, a destroyed object equals null.
		public static bool operator ==(Object a, Object b) => a is null || a.dead ? b is null || b.dead : (object)a == b;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();

		public static void Destroy(Object obj, float t = 0) {
			// Only GameObjects are destroyed in this stub; a component passed here is left in
			// place, while Unity removes it.
			if (obj is GameObject g) Host.doom(g, t);
		}

		// Deep copy of a GameObject tree into the scene; components are copied field by field.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var g = copy((GameObject)original, null);
			g.transform.position = position;
			g.transform.rotation = rotation;
			return g;
		}

		static GameObject copy(GameObject o, Transform parent) {
			var g = new GameObject(o.name) { tag = o.tag, activeSelf = o.activeSelf };
			g.transform.parent = parent;
			g.transform.localPosition = o.transform.localPosition;
			g.transform.localRotation = o.transform.localRotation;
			g.transform.localScale = o.transform.localScale;
			foreach (var c in o.components.Where(c => !(c is Transform))) {
				// The clone is shallow, so fields that point into the original tree still point
				// there, unlike Unity, which repoints references inside the copied hierarchy to
				// the copies.
				var k = (Component)c.MemberwiseClone();
				k.gameObject = g;
				if (k is MonoBehaviour m) m.awoken = m.started = false;
				g.components.Add(k);
			}
			foreach (var t in o.transform.children) copy(t.gameObject, g.transform);
			return g;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal bool activeSelf = true;
		internal List<Component> components = new List<Component>();
		public Transform transform;

		// A new object joins the loaded scene.
		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Only the flag changes in this stub; Unity also calls OnEnable and OnDisable on the
		/// object's scripts.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);
		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		// By path from a root ("/a/b"), active objects only.
		public static GameObject Find(string path) {
			GameObject found = null;
			var level = Host.objects.Where(g => g.transform.parent is null);
			foreach (var part in path.Split('/', StringSplitOptions.RemoveEmptyEntries)) {
				found = level.FirstOrDefault(g => g.name == part && g.activeSelf);
				if (found is null) return null;
				level = found.transform.children.Select(t => t.gameObject);
			}
			return found;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal override bool dead => gameObject.destroyed;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Component GetComponent(string type) => gameObject.GetComponent(type);
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		public void StartCoroutine(IEnumerator routine) => Host.run(this, routine);
	}

	public enum Space { World, Self }

	// Position and rotation are kept local; the world ones follow the parent.
	public class Transform : Component, IEnumerable {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		Transform up;
		internal List<Transform> children = new List<Transform>();

		// Keeps the world position and rotation, as Unity does.
		public Transform parent {
			get => up;
			set {
				var p = position;
				var r = rotation;
				up?.children.Remove(this);
				up = value;
				up?.children.Add(this);
				position = p;
				rotation = r;
			}
		}
		internal void detach() => up?.children.Remove(this);
		public Transform root => up is null ? this : up.root;

		public Vector3 position {
			get => up is null ? localPosition : up.position + up.rotation * localPosition;
			set => localPosition = up is null ? value : up.rotation.inverse * (value - up.position);
		}
		public Quaternion rotation {
			get => up is null ? localRotation : up.rotation * localRotation;
			set => localRotation = up is null ? value : up.rotation.inverse * value;
		}
		public Vector3 eulerAngles {
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler(value.x, value.y, value.z);
		}
		public Vector3 forward => rotation * Vector3.forward;

		public void LookAt(Vector3 target) {
			var d = target - position;
			if (d.magnitude == 0) return;
			var yaw = Math.Atan2(d.x, d.z) * 180 / Math.PI;
			var pitch = Math.Atan2(-d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI;
			rotation = Quaternion.Euler((float)pitch, (float)yaw, 0);
		}
		public void Translate(Vector3 v, Space space = Space.Self) => position = position + (space == Space.Self ? rotation * v : v);
		public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}
}
