// Stand-in for the Unity engine: the host's part that holds the open level's objects, loads levels and runs frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public const float frameTime = 0.02f;
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static Action<int> levels;
		public static bool quit;
		internal static int nextLevel = -1;
		internal static readonly List<(Object obj, float time)> destroys = new List<(Object, float)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void Run (float seconds) {
			for (var i = 0; i < Math.Round(seconds / frameTime); i++)
				Frame();
		}

		public static void Frame (params string[] keys) {
			if (nextLevel >= 0) {
				objects.ForEach(o => o.destroyed = true);
				objects.Clear();
				destroys.Clear();
				Application.loadedLevel = nextLevel;
				nextLevel = -1;
				levels(Application.loadedLevel);
			}
			Input.keys = keys;
			var behaviours = objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
			foreach (var b in behaviours.Where(b => !b.started)) {
				b.started = true;
				Call(b, "Start");
			}
			behaviours.ForEach(b => Call(b, "Update"));
			var colliders = objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Collider>()).Where(c => c != null).ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (var i = 0; i < colliders.Count; i++)
				for (var j = i + 1; j < colliders.Count; j++) {
					var pair = (colliders[i], colliders[j]);
					// Overlapping boxes fire OnTriggerEnter on both objects only in the frame they
					// start to overlap, with no Rigidbody or trigger flag needed and no
					// OnTriggerStay or OnTriggerExit, while Unity needs a Rigidbody on one side
					// and sends those too.
					if (Overlap(pair.Item1, pair.Item2) && now.Add(pair) && !touching.Contains(pair)) {
						Trigger(pair.Item1, pair.Item2);
						Trigger(pair.Item2, pair.Item1);
					}
				}
			touching = now;
			Time.time += Time.deltaTime;
			foreach (var due in destroys.Where(d => d.time <= Time.time).ToList()) {
				destroys.Remove(due);
				due.obj.destroyed = true;
				if (due.obj is GameObject g) {
					objects.Remove(g);
					g.transform.SetParent(null);
				}
			}
		}

		static bool Overlap (Collider a, Collider b) {
			var apart = a.transform.position - b.transform.position;
			var size = a.size + b.size;
			return Math.Abs(apart.x) * 2f < size.x && Math.Abs(apart.y) * 2f < size.y && Math.Abs(apart.z) * 2f < size.z;
		}

		static void Trigger (Collider target, Collider other) {
			foreach (var b in target.gameObject.GetComponents<MonoBehaviour>())
				Call(b, "OnTriggerEnter", other);
		}

		static void Call (MonoBehaviour b, string method, params object[] args) {
			b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
		}
	}
}
