// Stand-in for the Unity engine: only the members that Program's scripts and its start call. Sound and art are not rebuilt: a sound prints its clip's name, a sprite is a named blank.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;

		public virtual string name { get; set; }

		public static implicit operator bool (Object o) => o != null && !o.destroyed;

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			var source = (GameObject)original;
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			// Copies each component except the Transform with a shallow member copy and leaves out
			// the children, while Unity's Instantiate clones the whole hierarchy; the rotation is
			// ignored here.
			foreach (var c in source.GetComponents<Component>().Skip(1)) {
				var k = (Component)c.MemberwiseClone();
				k.gameObject = copy;
				copy.components.Add(k);
			}
			copy.transform.position = position;
			return copy;
		}

		public static void Destroy (Object obj, float t = 0f) {
			Engine.destroys.Add((obj, Time.time + t));
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		public string tag = "Untagged";

		public bool activeSelf { get; private set; } = true;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T> () where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T> () => components.OfType<T>().FirstOrDefault();

		public T[] GetComponents<T> () => components.OfType<T>().ToArray();

		/// <summary>
		/// Only this object's own flag changes; Engine.Frame and Find read that flag alone, so
		/// children of a hidden object keep running here, while in Unity they go inactive with
		/// their parent.
		/// </summary>
		public void SetActive (bool value) {
			activeSelf = value;
		}

		public static GameObject Find (string name) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T> () => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component {
		internal bool started;
	}

	public class Transform : Component, IEnumerable {
		readonly List<Transform> children = new List<Transform>();
		Vector3 localPosition;

		public Transform parent { get; private set; }

		public Vector3 position {
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public void SetParent (Transform p) {
			var world = position;
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
			position = world;
		}

		public Transform FindChild (string name) => children.FirstOrDefault(c => c.name == name);

		public IEnumerator GetEnumerator () => children.ToList().GetEnumerator();
	}

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero => new Vector2(0f, 0f);

		public static Vector2 operator - (Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator * (Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0f, 0f, 0f);

		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
			var way = target - current;
			var distance = way.magnitude;
			return distance <= maxDistanceDelta ? target : current + way * (maxDistanceDelta / distance);
		}
	}

	public struct Quaternion {
		public static Quaternion identity => new Quaternion();
	}

	public class Sprite : Object {
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public void PlayOneShot (AudioClip clip) {
			Console.WriteLine("sound: " + clip.name);
		}
	}

	public class Material {
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public void SetTextureOffset (string name, Vector2 offset) {
			offsets[name] = offset;
		}

		public Vector2 GetTextureOffset (string name) => offsets.GetValueOrDefault(name);
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class Collider : Component {
		public Vector3 size = new Vector3(1f, 1f, 1f);
	}

	public class Camera : Component {
		public float orthographicSize = 5f;

		public static Camera main => Engine.objects.FirstOrDefault(o => o.activeSelf && o.tag == "MainCamera")?.GetComponent<Camera>();

		/// <summary>
		/// Always maps as an orthographic camera with no rotation, while Unity's Camera follows its
		/// projection setting, perspective by default.
		/// </summary>
		public Vector3 ScreenToWorldPoint (Vector3 position) {
			var unitsPerPixel = orthographicSize * 2f / Screen.height;
			var centre = transform.position;
			return new Vector3(centre.x + (position.x - Screen.width / 2f) * unitsPerPixel, centre.y + (position.y - Screen.height / 2f) * unitsPerPixel, centre.z + position.z);
		}
	}

	public static class Screen {
		public static int width { get; private set; } = 1024;
		public static int height { get; private set; } = 768;

		public static void SetResolution (int width, int height, bool fullscreen) {
			Screen.width = width;
			Screen.height = height;
		}
	}

	public enum KeyCode {
		Escape
	}

	public static class Input {
		internal static string[] keys = new string[0];

		public static bool GetKeyDown (string name) => keys.Contains(name);

		public static bool GetKeyDown (KeyCode key) => GetKeyDown(key.ToString().ToLower());
	}

	public static class Time {
		public static float timeScale = 1f;

		public static float deltaTime => Engine.frameTime * timeScale;

		public static float time { get; internal set; }
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		public static int Range (int min, int max) => random.Next(min, max);
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine(message);
		}
	}

	public static class Application {
		public static int loadedLevel { get; internal set; } = -1;

		public static void LoadLevel (int index) {
			Engine.nextLevel = index;
		}

		public static void Quit () {
			Engine.quit = true;
		}
	}
}

namespace UnityEngine.UI {
	public class Image : Component {
		public Sprite sprite;
	}

	public class Text : Component {
		public string text;
	}

	/// <summary>
	/// Has no onClick event, unlike Unity's Button; clicks reach scripts through Levels.Click
	/// instead.
	/// </summary>
	public class Button : Component {
	}
}
