// Stand-in for the Unity engine's scene objects (Unity itself can't be had here): objects,
// components, transforms and scripts, with the messages that the engine sends scripts by name.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;

		public virtual string name { get; set; }

		internal virtual bool gone { get { return destroyed; } }

		public static implicit operator bool(Object o) { return o is not null && !o.gone; }

		/// <summary>
		/// A destroyed object equals null, as the engine's do.
		/// </summary>
		public static bool operator ==(Object a, Object b) {
			if (a is null || a.gone) {
				return b is null || b.gone;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return ReferenceEquals(this, other); }

		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original) {
			Transform t = ((GameObject)original).transform;
			return Engine.Spawn((GameObject)original, t.position, t.rotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			return Engine.Spawn((GameObject)original, position, rotation);
		}

		/// <summary>
		/// Takes effect at the end of the frame, with the object's children.
		/// </summary>
		public static void Destroy(Object target) {
			if (target is GameObject go) {
				Engine.doomed.Add(go);
			}
		}

		public static void DontDestroyOnLoad(Object target) { ((GameObject)target).kept = true; }
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool selfActive = true;
		internal bool kept;
		internal bool prefab;

		public string tag = "Untagged";

		public Transform transform { get; private set; }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return selfActive; } }

		public bool activeInHierarchy { get { return selfActive && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string name) : this(name, new Transform()) { }

		internal GameObject(string name, Transform transform) {
			this.name = name;
			this.transform = transform;
			Attach(transform);
			Engine.objects.Add(this);
		}

		internal void Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
		}

		/// <summary>
		/// Children follow their parent's state: each component that goes live gets Awake (once) and
		/// OnEnable; each that stops gets OnDisable and loses its coroutines.
		/// </summary>
		public void SetActive(bool value) {
			bool was = activeInHierarchy;
			selfActive = value;
			if (was != activeInHierarchy) {
				Engine.Switch(this, !was);
			}
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>() where T : Component {
			return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			Attach(c);
			if (activeInHierarchy) {
				Engine.Switch(c, true);
			}
			return c;
		}

		/// <summary>
		/// Calls the method of that name, with value if it takes one, on each script of an active
		/// object.
		/// </summary>
		public void SendMessage(string methodName, object value) {
			if (!activeInHierarchy) {
				return;
			}
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList()) {
				Engine.Call(script, methodName, value);
			}
		}

		public void BroadcastMessage(string methodName, object value) {
			SendMessage(methodName, value);
			foreach (Transform child in transform.children.ToList()) {
				child.gameObject.BroadcastMessage(methodName, value);
			}
		}

		public static GameObject Find(string name) {
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object {
		internal bool live;

		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		internal override bool gone { get { return gameObject.destroyed; } }

		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }

		public bool CompareTag(string tag) { return gameObject.tag == tag; }

		/// <summary>
		/// Called as the component goes live in the level or stops.
		/// </summary>
		internal virtual void Switched(bool on) { }

		internal virtual Component Copy() {
			Component copy = (Component)MemberwiseClone();
			copy.live = false;
			return copy;
		}
	}

	public class Transform : Component {
		Vector3 worldPosition;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		/// <summary>
		/// Parents pass on only their movement, so local and world angles are the same.
		/// </summary>
		public Vector3 eulerAngles;

		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 localEulerAngles { get { return eulerAngles; } set { eulerAngles = value; } }

		public Quaternion rotation { get { return new Quaternion { eulerAngles = eulerAngles }; } set { eulerAngles = value.eulerAngles; } }

		public int childCount { get { return children.Count; } }

		/// <summary>
		/// World position; children keep their offsets when it changes.
		/// </summary>
		public Vector3 position {
			get { return worldPosition; }
			set {
				Vector3 moved = value - worldPosition;
				worldPosition = value;
				foreach (Transform child in children) {
					child.position += moved;
				}
			}
		}

		/// <summary>
		/// Setting it keeps the world position.
		/// </summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		/// <summary>
		/// Moves along the object's own axes, turned by its angles.
		/// </summary>
		public void Translate(Vector3 translation) { Translate(translation, this); }

		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

		public void Translate(Vector3 translation, Transform relativeTo) {
			position += Vector3.Turn(relativeTo.eulerAngles, translation);
		}

		/// <summary>
		/// Turns position and angles about a line through point along a coordinate axis, such as up.
		/// </summary>
		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			position = point + Vector3.Turn(axis * angle, position - point);
			eulerAngles += axis * angle;
		}

		internal override Component Copy() {
			Transform copy = (Transform)base.Copy();
			copy.parentTransform = null;
			copy.children = new List<Transform>();
			return copy;
		}
	}

	public class MonoBehaviour : Component {
		internal bool awoken;
		internal bool started;
		internal List<Routine> routines = new List<Routine>();

		/// <summary>
		/// Calls the method of that name after time seconds of scaled time, even while inactive, until
		/// the object is destroyed.
		/// </summary>
		public void Invoke(string methodName, float time) {
			Engine.invokes.Add((this, methodName, Engine.now + time));
		}

		public void CancelInvoke(string methodName) {
			Engine.invokes.RemoveAll(i => ReferenceEquals(i.who, this) && i.method == methodName);
		}

		public bool IsInvoking(string methodName) {
			return Engine.invokes.Any(i => ReferenceEquals(i.who, this) && i.method == methodName);
		}

		/// <summary>
		/// Runs the routine to its first yield at once.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) {
			Routine r = new Routine { body = routine };
			routines.Add(r);
			Step(r);
		}

		public void StartCoroutine(string methodName) {
			StartCoroutine((IEnumerator)Engine.Call(this, methodName, null));
		}

		public void StopAllCoroutines() { routines.Clear(); }

		/// <summary>
		/// Resumes the routine: `yield return null` waits for the next frame, WaitForSeconds for that
		/// much scaled time as well.
		/// </summary>
		internal void Step(Routine r) {
			if (!r.body.MoveNext()) {
				routines.Remove(r);
				return;
			}
			r.frame = Engine.frame + 1;
			r.time = Engine.now + (r.body.Current is WaitForSeconds wait ? wait.seconds : 0);
		}

		internal override void Switched(bool on) {
			if (on) {
				if (!awoken) {
					awoken = true;
					Engine.Call(this, "Awake", null);
				}
				Engine.Call(this, "OnEnable", null);
			} else {
				Engine.Call(this, "OnDisable", null);
				StopAllCoroutines();
			}
		}

		internal override Component Copy() {
			MonoBehaviour copy = (MonoBehaviour)base.Copy();
			copy.awoken = copy.started = false;
			copy.routines = new List<Routine>();
			return copy;
		}
	}

	internal class Routine {
		internal IEnumerator body;
		internal long frame;
		internal double time;
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[System.AttributeUsage(System.AttributeTargets.Class)]
	public class RequireComponent : System.Attribute {
		public RequireComponent(System.Type type) { }
	}
}
