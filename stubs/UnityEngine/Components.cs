// Stand-in for the Unity engine: physics, camera, HUD, art and sound components.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	// Every collider is a sphere around its object's position.
	public class Collider : Component {
		public bool enabled = true;
		public float radius = 0.5f;
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point, normal;
	}

	public static class Physics {
		// The nearest sphere along the ray; spheres that hold the ray's origin are skipped.
		public static bool Raycast(Ray ray, out RaycastHit hit) {
			hit = new RaycastHit();
			var best = float.MaxValue;
			foreach (var c in Host.colliders()) {
				var o = c.transform.position - ray.origin;
				var t = Vector3.Dot(o, ray.direction);
				var miss = Vector3.Dot(o, o) - t * t;
				if (o.magnitude <= c.radius || t < 0 || miss > c.radius * c.radius) continue;
				var at = t - (float)Math.Sqrt(c.radius * c.radius - miss);
				if (at >= best) continue;
				best = at;
				hit.collider = c;
				hit.point = ray.origin + ray.direction * at;
				hit.normal = (hit.point - c.transform.position).normalized;
			}
			return hit.collider is object;
		}
	}

	// Perspective, 60 degrees high, the screen's aspect.
	public class Camera : Behaviour {
		public float nearClipPlane = 0.3f;
		public static Camera main => Host.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
			.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c is object);

		Vector3 view(Vector3 v) {
			var h = (float)Math.Tan(Math.PI / 6);
			return new Vector3((v.x - 0.5f) * 2 * h * Screen.width / Screen.height, (v.y - 0.5f) * 2 * h, 1);
		}
		public Ray ViewportPointToRay(Vector3 v) => new Ray(transform.position, transform.rotation * view(v));
		public Vector3 ViewportToWorldPoint(Vector3 v) => transform.position + transform.rotation * (view(v) * v.z);
	}

	public class Texture : Object { }

	public class Texture2D : Texture {
		/// <summary>
		/// Width and height are ignored in this stub; Unity makes a texture of that size.
		/// </summary>
		public Texture2D(int width, int height) { }
	}

	// A HUD image: its position is in viewport units, pixelInset in pixels.
	public class GUITexture : Behaviour {
		public Texture texture;
		public Color color = new Color(1, 1, 1, 1);
		public Rect pixelInset;

		public Rect GetScreenRect() {
			var p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
		public bool HitTest(Vector3 point) {
			var r = GetScreenRect();
			return point.x >= r.x && point.x < r.x + r.width && point.y >= r.y && point.y < r.y + r.height;
		}
	}

	public class GUIText : Behaviour {
		public string text;
		public int fontSize;
	}

	public class Sprite : Object {
		internal Rect rect;
		/// <summary>
		/// The pivot is ignored and the sprite takes the texture's name; Unity keeps the pivot.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { name = texture.name, rect = rect };
	}

	// 100 pixels a unit.
	public class SpriteRenderer : Component {
		public Sprite sprite;
		public Bounds bounds => new Bounds { size = new Vector3(sprite.rect.width / 100, sprite.rect.height / 100, 0) };
	}

	public class Light : Behaviour {
		public float intensity = 1;
	}

	public class ParticleEmitter : Component {
		public bool emit;
	}

	public class Animator : Behaviour {
		Dictionary<string, float> values;
		Dictionary<string, float> all => values ??= new Dictionary<string, float>();
		public void SetFloat(string name, float value) => all[name] = value;
		public void SetInteger(string name, int value) => all[name] = value;
		public float GetFloat(string name) => all.GetValueOrDefault(name);
	}

	// Art is silent: a clip has a name and a length.
	public class AudioClip : Object {
		public float length;
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name, length = (float)lengthSamples / frequency };
	}

	public class AudioListener : Behaviour {
		public static float volume = 1;
	}

	// The speaker: each clip that really sounds goes to the host's list.
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool mute;
		public void Play() => sound(clip, 1);
		/// <summary>
		/// Volume only decides whether the clip counts as heard, unlike Unity, which scales the
		/// loudness by it.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volume = 1) => sound(clip, volume);
		void sound(AudioClip c, float volume) {
			if (AudioListener.volume > 0 && volume > 0 && !mute) Host.heard.Add(c);
		}
	}
}
