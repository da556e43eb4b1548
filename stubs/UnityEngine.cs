// Stand-in for the Unity engine's player loop (Unity itself can't be had here): the host registers
// and loads levels, reports taps and keys and calls Frame; time, input, screen, level loading,
// saved settings and the log live here too.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// The host's side of the stand-in.
	/// </summary>
	public static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(MonoBehaviour who, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
		static string prefsPath = "playerprefs.txt";
		static bool building;
		internal static int? pendingLevel;
		internal static long frame;
		internal static double now;
		internal static double levelStart;

		/// <summary>
		/// Where Debug.Log, sound and ad lines go.
		/// </summary>
		public static TextWriter Out = Console.Out;

		/// <summary>
		/// Set by Application.Quit.
		/// </summary>
		public static bool quit { get; internal set; }

		/// <summary>
		/// The file that keeps PlayerPrefs.
		/// </summary>
		public static string PrefsPath { get { return prefsPath; } set { prefsPath = value; PlayerPrefs.values = null; } }

		/// <summary>
		/// The objects of the running level, prefabs left out.
		/// </summary>
		public static IEnumerable<GameObject> Objects { get { return objects; } }

		public static void RegisterLevel(int index, Action build) { levels[index] = build; }

		/// <summary>
		/// Takes go and its children out of the level: no messages, not found, only copied.
		/// </summary>
		public static GameObject Prefab(GameObject go) {
			go.prefab = true;
			objects.Remove(go);
			foreach (Transform child in go.transform.children) {
				Prefab(child.gameObject);
			}
			return go;
		}

		/// <summary>
		/// A tap at screen pixel x, y (origin bottom left), seen in the next frame.
		/// </summary>
		public static void Tap(float x, float y) {
			Input.mousePosition = new Vector3(x, y, 0);
			Input.hasMouse = Input.mouseDown = true;
		}

		public static void Key(KeyCode key) { Input.key = key; }

		/// <summary>
		/// Forgets every object, level, timer and setting, for a fresh start in the same process.
		/// </summary>
		public static void Reset() {
			foreach (GameObject go in objects.ToList()) {
				Bury(go);
			}
			invokes.Clear();
			doomed.Clear();
			levels.Clear();
			pendingLevel = null;
			quit = false;
			frame = 0;
			now = levelStart = 0;
			Time.timeScale = 1;
			Input.hasMouse = Input.mouseDown = false;
			Input.key = null;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			PlayerPrefs.values = null;
		}

		/// <summary>
		/// Destroys all that DontDestroyOnLoad doesn't keep, builds the level, then wakes what it
		/// built.
		/// </summary>
		public static void LoadLevel(int index) {
			foreach (GameObject go in objects.ToList()) {
				if (go.transform.parent is null && !go.kept) {
					Kill(go);
				}
			}
			int first = objects.Count;
			building = true;
			levels[index]();
			building = false;
			levelStart = now;
			foreach (GameObject go in objects.Skip(first).ToList()) {
				if (go.transform.parent is null && go.selfActive) {
					Switch(go, true);
				}
			}
		}

		/// <summary>
		/// One frame of 1/60 s: Start, Update, tweens, due Invokes and coroutines, bodies and contacts,
		/// the mouse, then destroys and a pending level load.
		/// </summary>
		public static void Frame() {
			frame++;
			Time.deltaTime = Time.timeScale / 60;
			now += Time.deltaTime;
			foreach (MonoBehaviour script in Scripts()) {
				if (!script.started && script.live) {
					script.started = true;
					Call(script, "Start", null);
				}
			}
			foreach (MonoBehaviour script in Scripts()) {
				if (script.started && script.live) {
					Call(script, "Update", null);
				}
			}
			iTween.Step();
			foreach (var due in invokes.Where(i => i.due <= now + 1e-9).OrderBy(i => i.due).ToList()) {
				invokes.Remove(due);
				Call(due.who, due.method, null);
			}
			foreach (MonoBehaviour script in Scripts()) {
				foreach (Routine r in script.routines.ToList()) {
					if (script.routines.Contains(r) && r.frame <= frame && r.time <= now + 1e-9) {
						script.Step(r);
					}
				}
			}
			Contacts.Step();
			foreach (GameObject go in doomed.ToList()) {
				Kill(go);
			}
			doomed.Clear();
			Input.mouseDown = false;
			Input.key = null;
			if (pendingLevel is int index) {
				pendingLevel = null;
				LoadLevel(index);
			}
		}

		static List<MonoBehaviour> Scripts() {
			return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		internal static GameObject Spawn(GameObject original, Vector3 position, Quaternion rotation) {
			GameObject copy = Clone(original);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (copy.selfActive) {
				Switch(copy, true);
			}
			return copy;
		}

		static GameObject Clone(GameObject original) {
			GameObject copy = new GameObject(original.name, (Transform)original.transform.Copy()) { tag = original.tag, selfActive = original.selfActive };
			foreach (Component c in original.components) {
				if (c is not Transform) {
					copy.Attach(c.Copy());
				}
			}
			foreach (Transform child in original.transform.children) {
				Clone(child.gameObject).transform.parent = copy.transform;
			}
			return copy;
		}

		internal static void Switch(GameObject go, bool on) {
			foreach (Component c in go.components.ToList()) {
				Switch(c, on);
			}
			foreach (Transform child in go.transform.children.ToList()) {
				if (child.gameObject.selfActive) {
					Switch(child.gameObject, on);
				}
			}
		}

		internal static void Switch(Component c, bool on) {
			if (!building && !c.gameObject.prefab && !c.gameObject.destroyed && c.live != on) {
				c.live = on;
				c.Switched(on);
			}
		}

		static void Kill(GameObject go) {
			if (go.destroyed) {
				return;
			}
			if (go.activeInHierarchy) {
				Switch(go, false);
			}
			go.transform.parent = null;
			Bury(go);
		}

		static void Bury(GameObject go) {
			go.destroyed = true;
			objects.Remove(go);
			invokes.RemoveAll(i => ReferenceEquals(i.who.gameObject, go));
			foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>()) {
				script.routines.Clear();
			}
			foreach (Transform child in go.transform.children) {
				Bury(child.gameObject);
			}
		}

		/// <summary>
		/// Calls a script's method by name, private or public, passing arg if it takes one.
		/// </summary>
		internal static object Call(MonoBehaviour script, string methodName, object arg) {
			MethodInfo m = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) {
				return null;
			}
			object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
			return m.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	public static class Time {
		public static float timeScale = 1;

		/// <summary>
		/// 1/60 s times the time scale of the frame's start.
		/// </summary>
		public static float deltaTime { get; internal set; }

		public static float timeSinceLevelLoad { get { return (float)(Engine.now - Engine.levelStart); } }
	}

	public enum KeyCode { Escape }

	/// <summary>
	/// What the host reported before this frame; taps and keys count for one frame.
	/// </summary>
	public static class Input {
		internal static bool hasMouse;
		internal static bool mouseDown;
		internal static KeyCode? key;

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

		public static bool GetKeyDown(KeyCode k) { return key == k; }
	}

	public static class Screen {
		public static int width;
		public static int height;
		public static int sleepTimeout;
	}

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Application {
		/// <summary>
		/// Reachable unless the host says otherwise.
		/// </summary>
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static int targetFrameRate;

		/// <summary>
		/// Loads at the end of the frame.
		/// </summary>
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }

		public static void Quit() { Engine.quit = true; }
	}

	/// <summary>
	/// Kept as key=value lines in the host's file, written on every change.
	/// </summary>
	public static class PlayerPrefs {
		internal static Dictionary<string, int> values;

		static Dictionary<string, int> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, int>();
					if (File.Exists(Engine.PrefsPath)) {
						foreach (string line in File.ReadAllLines(Engine.PrefsPath)) {
							string[] pair = line.Split('=');
							values[pair[0]] = int.Parse(pair[1]);
						}
					}
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue) {
			return Values.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			Values[key] = value;
			File.WriteAllLines(Engine.PrefsPath, Values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Debug {
		public static void Log(object message) { Engine.Out.WriteLine(message); }
	}
}
