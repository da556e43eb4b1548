// Stand-in for the iTween tween library (not served by any registry): straight-line tweens of
// position and scale over scaled time, ending exactly on the target.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween {
	static readonly List<iTween> tweens = new List<iTween>();

	GameObject target;
	bool scale;
	Vector3 from;
	Vector3 to;
	float time;
	float elapsed;

	public static void MoveTo(GameObject target, Vector3 position, float time) { Add(target, false, position, time); }

	public static void MoveAdd(GameObject target, Vector3 amount, float time) { Add(target, false, target.transform.position + amount, time); }

	public static void ScaleTo(GameObject target, Vector3 scale, float time) { Add(target, true, scale, time); }

	/// <summary>
	/// Ends the object's tweens where they stand.
	/// </summary>
	public static void Stop(GameObject target) { tweens.RemoveAll(t => ReferenceEquals(t.target, target)); }

	/// <summary>
	/// A new move or scale of an object takes the place of the one it is already running.
	/// </summary>
	static void Add(GameObject target, bool scale, Vector3 to, float time) {
		tweens.RemoveAll(t => ReferenceEquals(t.target, target) && t.scale == scale);
		Vector3 from = scale ? target.transform.localScale : target.transform.position;
		tweens.Add(new iTween { target = target, scale = scale, from = from, to = to, time = time });
	}

	/// <summary>
	/// Called once a frame by the engine stand-in; a tween waits while its object is inactive.
	/// </summary>
	internal static void Step() {
		foreach (iTween t in tweens.ToList()) {
			if (t.target.destroyed) {
				tweens.Remove(t);
				continue;
			}
			if (!t.target.activeInHierarchy) {
				continue;
			}
			t.elapsed += Time.deltaTime;
			Vector3 value = t.to;
			if (t.elapsed < t.time) {
				value = t.from + (t.to - t.from) * (t.elapsed / t.time);
			} else {
				tweens.Remove(t);
			}
			if (t.scale) {
				t.target.transform.localScale = value;
			} else {
				t.target.transform.position = value;
			}
		}
	}
}
