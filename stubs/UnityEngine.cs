// Stand-in for the Unity engine (namespaces UnityEngine and UnityEngine.UI): only the members that src/ calls and
// the little the host example needs to build a scene and run frames. No rendering, audio output or physics simulation.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name = "";
		public float destroyAt = float.PositiveInfinity;
		internal bool destroyed;
		public static implicit operator bool (Object o) { return o != null && !o.destroyed; }
		/// <summary>
		/// Unity copies the whole object with its components. This stub makes an empty GameObject
		/// named after the original plus (Clone) and ignores the rotation.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			if (original == null) throw new ArgumentException ("The Object you want to instantiate is null.");
			var clone = new GameObject (original.name + "(Clone)");
			clone.transform.position = position;
			return clone;
		}
		/// <summary>
		/// This stub destroys the object at once and drops it from the scene list, whereas Unity
		/// waits until the end of the frame.
		/// </summary>
		public static void Destroy (Object o) {
			o.destroyed = true;
			var go = o as GameObject;
			if (go != null) { GameObject.all.Remove (go); go.components.ForEach (c => c.destroyed = true); }
		}
		public static void Destroy (Object o, float t) { o.destroyAt = Time.time + t; }
	}

	public class GameObject : Object {
		public static List<GameObject> all = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		public GameObject (string name) { this.name = name; transform = AddComponent<Transform> (); all.Add (this); }
		public void SetActive (bool value) { activeSelf = value; }
		public bool CompareTag (string t) { return tag == t; }
		public T GetComponent<T> () where T : Component { return components.OfType<T> ().FirstOrDefault (); }
		public T AddComponent<T> () where T : Component, new () {
			var c = new T { gameObject = this };
			components.Add (c);
			c.Call ("Awake");
			return c;
		}
		public void SendMessage (string methodName, params object[] args) { foreach (var c in components.ToArray ()) c.Call (methodName, args); }
		public static GameObject Find (string n) { return all.FirstOrDefault (g => g.activeSelf && g.name == n); }
		public static GameObject[] FindGameObjectsWithTag (string t) { return all.Where (g => g.activeSelf && g.tag == t).ToArray (); }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Camera camera { get { return GetComponent<Camera> (); } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
		public T GetComponentInChildren<T> () where T : Component {
			T found = GetComponent<T> ();
			foreach (var child in transform.children) if (found == null) found = child.GetComponentInChildren<T> ();
			return found;
		}
		internal void Call (string methodName, params object[] args) {
			var m = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args.Select (a => a.GetType ()).ToArray (), null);
			if (m != null) m.Invoke (this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}
	public class Behaviour : Component { }
	public class MonoBehaviour : Behaviour { }
	public class Camera : Behaviour {
		public Ray ScreenPointToRay (Vector3 position) { return new Ray { origin = position, direction = new Vector3 (0, 0, 1) }; }
	}

	public class Transform : Component {
		public Vector3 position, localEulerAngles, localScale = new Vector3 (1, 1, 1);
		/// <summary>
		/// Here the world angles are just the local ones, ignoring any parent; in Unity they
		/// include the parent's rotation.
		/// </summary>
		public Vector3 eulerAngles { get { return localEulerAngles; } set { localEulerAngles = value; } }
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		public Transform parent { get { return parentTransform; } set { parentTransform = value; value.children.Add (this); } }
		public Transform GetChild (int index) { return children[index]; }
	}

	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3 ();
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public void Set (float newX, float newY, float newZ) { x = newX; y = newY; z = newZ; }
		public void Normalize () {
			float m = (float)Math.Sqrt (x * x + y * y + z * z);
			this = m > 1e-5f ? new Vector3 (x / m, y / m, z / m) : zero;
		}
		public void Scale (Vector3 s) { x *= s.x; y *= s.y; z *= s.z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
	}
	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}
	public struct Quaternion { public static readonly Quaternion identity = new Quaternion (); }
	public struct Ray { public Vector3 origin, direction; }
	public struct RaycastHit { public Collider collider; }

	public static class Mathf {
		public const float Infinity = float.PositiveInfinity;
		public static float Sign (float f) { return f >= 0 ? 1 : -1; }
	}
	public static class Debug { public static void Log (object message) { Console.WriteLine (message); } }

	// Set by the host each frame.
	public static class Input {
		public static bool mouseDown;
		public static Vector3 mousePosition;
		public static Dictionary<string, float> axes = new Dictionary<string, float> ();
		public static bool GetMouseButtonDown (int button) { return button == 0 && mouseDown; }
		public static float GetAxis (string axisName) { float v; axes.TryGetValue (axisName, out v); return v; }
	}
	public static class Screen { public static int width = 800, height = 600; }
	/// <summary>
	/// A fixed step of 1/60 s here, whereas in Unity deltaTime varies from frame to frame.
	/// </summary>
	public static class Time { public static float deltaTime = 1 / 60f, time; }

	public class Collider : Component { }
	public class CharacterController : Collider {
		/// <summary>
		/// Moves by the full motion with no collision, unlike Unity's CharacterController.
		/// </summary>
		public void Move (Vector3 motion) { transform.position += motion; }
	}
	public class ControllerColliderHit { public GameObject gameObject; }
	public class Collision { public GameObject gameObject; }
	public static class Physics {
		/// <summary>
		/// Unlike Unity, this stub ignores direction and maxDistance. The hit is the first active
		/// object with a Collider whose scale box holds the origin's x and y.
		/// </summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) {
			hit = new RaycastHit ();
			foreach (var g in GameObject.all.Where (g => g.activeSelf)) {
				Vector3 p = g.transform.position, s = g.transform.localScale;
				Collider c = g.GetComponent<Collider> ();
				if (c && Math.Abs (origin.x - p.x) <= s.x / 2 && Math.Abs (origin.y - p.y) <= s.y / 2) {
					hit.collider = c;
					return true;
				}
			}
			return false;
		}
	}

	public static class Resources {
		public static Object Load (string path) {
			string root = Path.Combine (AppContext.BaseDirectory, "Resources");
			string file = Directory.GetFiles (root, "*", SearchOption.AllDirectories).FirstOrDefault (f => Path.ChangeExtension (Path.GetRelativePath (root, f), null) == path);
			if (file == null) return null;
			if (Path.GetExtension (file) == ".wav") return new AudioClip { name = Path.GetFileNameWithoutExtension (file) };
			var prefab = new GameObject (Path.GetFileNameWithoutExtension (file));
			GameObject.all.Remove (prefab);
			return prefab;
		}
	}

	public class Sprite : Object { }
	public class SpriteRenderer : Component { public Sprite sprite; }
	public class AudioClip : Object { }
	public class AudioSource : Behaviour {
		public bool mute;
		// The stand-in speaker.
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) { Console.WriteLine ("(sound) " + clip.name); }
	}
	public class RPC : Attribute { }
}

namespace UnityEngine.UI {
	public class Text : Component { public string text; }
}
