// Stand-in for the Unity engine: the host's part that holds the open level's objects, loads levels and runs frames.
using System.Collections.Generic;

namespace UnityEngine {
	public static class Engine {
		public const float frameTime = 0.02f;
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static bool quit;
		internal static int nextLevel = -1;
		internal static readonly List<(Object obj, float time)> destroys = new List<(Object, float)>();
	}
}
