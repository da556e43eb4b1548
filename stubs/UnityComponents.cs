// Stand-in for the Unity engine's built-in components (Unity itself can't be had here): camera,
// animator, sprites and text that only hold what would be drawn, audio that writes a line instead
// of playing, particles that only keep time, and 2D bodies and colliders with contact messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	/// <summary>
	/// Orthographic: orthographicSize is half the height that the screen shows.
	/// </summary>
	public class Camera : Component {
		public float orthographicSize = 5;

		/// <summary>
		/// The active object tagged MainCamera.
		/// </summary>
		public static Camera main {
			get { return Engine.objects.FirstOrDefault(o => o.tag == "MainCamera" && o.activeInHierarchy)?.GetComponent<Camera>(); }
		}

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			float halfHeight = orthographicSize, halfWidth = orthographicSize * Screen.width / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * halfWidth, c.y + (p.y / Screen.height * 2 - 1) * halfHeight, c.z + p.z);
		}
	}

	public class Animator : Component {
		Dictionary<string, int> integers = new Dictionary<string, int>();

		public void SetInteger(string name, int value) { integers[name] = value; }

		public int GetInteger(string name) { return integers.TryGetValue(name, out int value) ? value : 0; }

		internal override Component Copy() {
			Animator copy = (Animator)base.Copy();
			copy.integers = new Dictionary<string, int>(integers);
			return copy;
		}
	}

	/// <summary>
	/// A blank placeholder with the size of the art, in pixels at 100 a unit.
	/// </summary>
	public class Sprite : Object {
		public Rect textureRect;

		public Sprite(string name, float width, float height) {
			this.name = name;
			textureRect = new Rect(0, 0, width, height);
		}
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class TextMesh : Component {
		public string text = "";
	}

	/// <summary>
	/// The speaker's stand-in: Play writes one line naming the source, which plays until stopped.
	/// </summary>
	public class AudioSource : Component {
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
			Debug.Log("sound: " + name);
		}

		public void Stop() { isPlaying = false; }
	}

	/// <summary>
	/// Plays when it goes live and is alive for duration seconds of scaled time after it starts.
	/// </summary>
	public class ParticleSystem : Component {
		double end;

		public float duration = 1;
		public bool enableEmission = true;

		public void Play(bool withChildren) {
			foreach (ParticleSystem p in Systems(withChildren)) {
				p.end = Engine.now + p.duration;
			}
		}

		public bool IsAlive(bool withChildren) { return Systems(withChildren).Any(p => Engine.now < p.end); }

		ParticleSystem[] Systems(bool withChildren) {
			return withChildren ? gameObject.GetComponentsInChildren<ParticleSystem>() : new[] { this };
		}

		internal override void Switched(bool on) {
			if (on) {
				Play(false);
			}
		}
	}

	/// <summary>
	/// A body that isn't kinematic moves by its velocity each frame; nothing pulls it.
	/// </summary>
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public bool isKinematic;
		public bool fixedAngle;

		public void WakeUp() { }
	}

	public abstract class Collider2D : Component {
		/// <summary>
		/// Half width and height, scaled; a circle's radius in both.
		/// </summary>
		internal abstract Vector2 half { get; }
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);

		internal override Vector2 half {
			get { return new Vector2(size.x * Math.Abs(transform.localScale.x) / 2, size.y * Math.Abs(transform.localScale.y) / 2); }
		}
	}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;

		internal override Vector2 half {
			get {
				float r = radius * Math.Max(Math.Abs(transform.localScale.x), Math.Abs(transform.localScale.y));
				return new Vector2(r, r);
			}
		}
	}

	public class Collision2D {
		public GameObject gameObject { get; private set; }

		public Transform transform { get { return gameObject.transform; } }

		internal Collision2D(GameObject other) { gameObject = other; }
	}

	/// <summary>
	/// Moves the bodies, tells both objects when two active colliders, one of them on a body, start
	/// to overlap (without pushing them apart), then sends OnMouseOver to the objects under the mouse.
	/// </summary>
	internal static class Contacts {
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		internal static void Step() {
			List<Collider2D> colliders = new List<Collider2D>();
			HashSet<GameObject> bodied = new HashSet<GameObject>();
			foreach (GameObject go in Engine.objects.Where(o => o.activeInHierarchy).ToList()) {
				Rigidbody2D body = go.GetComponent<Rigidbody2D>();
				if (body != null) {
					bodied.Add(go);
					if (!body.isKinematic) {
						go.transform.position += body.velocity * Time.deltaTime;
					}
				}
				colliders.AddRange(go.components.OfType<Collider2D>());
			}
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			List<(Collider2D, Collider2D)> started = new List<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders[i], b = colliders[j];
					if (!bodied.Contains(a.gameObject) && !bodied.Contains(b.gameObject)) {
						continue;
					}
					if (Overlap(a.transform.position, a.half, a is CircleCollider2D, b.transform.position, b.half, b is CircleCollider2D)) {
						now.Add((a, b));
						if (!touching.Contains((a, b))) {
							started.Add((a, b));
						}
					}
				}
			}
			touching = now;
			foreach ((Collider2D a, Collider2D b) in started) {
				if (a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy) {
					a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(b.gameObject));
					b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(a.gameObject));
				}
			}
			Camera camera = Camera.main;
			if (Input.hasMouse && camera != null) {
				Vector2 point = camera.ScreenToWorldPoint(Input.mousePosition);
				foreach (Collider2D c in colliders) {
					if (c.gameObject.activeInHierarchy && Overlap(c.transform.position, c.half, c is CircleCollider2D, point, Vector2.zero, true)) {
						c.gameObject.SendMessage("OnMouseOver", null);
					}
				}
			}
		}

		/// <summary>
		/// Boxes (unturned) or circles at centres a and b with half sizes ha and hb.
		/// </summary>
		static bool Overlap(Vector2 a, Vector2 ha, bool aRound, Vector2 b, Vector2 hb, bool bRound) {
			if (aRound && !bRound) {
				return Overlap(b, hb, bRound, a, ha, aRound);
			}
			float dx = Math.Abs(b.x - a.x), dy = Math.Abs(b.y - a.y);
			if (!bRound) {
				return dx < ha.x + hb.x && dy < ha.y + hb.y;
			}
			if (aRound) {
				return dx * dx + dy * dy < (ha.x + hb.x) * (ha.x + hb.x);
			}
			float outX = Math.Max(dx - ha.x, 0), outY = Math.Max(dy - ha.y, 0);
			return outX * outX + outY * outY <= hb.x * hb.x;
		}
	}
}
