// A plain stand-in for the Unity engine, so that the game's scripts build and run on .NET:
// no rendering, no sound, no scene files, and a minimal 2D physics (boxes, gravity, contacts).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// The clone is always active and gets no children, whereas Unity's clone keeps the
		/// original's active state and copies its hierarchy.
		/// </summary>
		public static GameObject Instantiate (GameObject original) {
			var clone = new GameObject (original.name + "(Clone)");
			clone.tag = original.tag;
			clone.transform.position = original.transform.position;
			clone.transform.localScale = original.transform.localScale;
			clone.transform.localRotation = original.transform.localRotation;
			foreach (var c in original.components.Skip (1)) {
				var copy = (Component) c.MemberwiseClone ();
				copy.gameObject = clone;
				if (copy is MonoBehaviour)
					((MonoBehaviour) copy).started = false;
				clone.components.Add (copy);
			}
			return clone;
		}

		/// <summary>
		/// Only a GameObject can be passed: a component fails the cast and throws, while Unity
		/// destroys just that component.
		/// </summary>
		public static void Destroy (Object obj, float t = 0) {
			Application.destroys.Add (Tuple.Create ((GameObject) obj, Time.time + t));
		}
	}

	public class GameObject : Object {
		public string tag;
		public Transform transform;
		public bool activeSelf { get; private set; }
		internal List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform> ();
			Application.objects.Add (this);
		}

		public T AddComponent<T> () where T : Component, new () {
			var c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public void SetActive (bool value) {
			if (!value)
				Application.Forget (this, false);
			activeSelf = value;
		}

		public static GameObject Find (string name) {
			return Application.objects.FirstOrDefault (o => o.activeSelf && o.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Application.objects.Where (o => o.activeSelf && o.tag == tag).ToArray ();
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void StartCoroutine (IEnumerator routine) {
			Application.Step (new Application.Routine { owner = this, steps = routine });
		}

		public void InvokeRepeating (string method, float time, float repeatRate) {
			Application.routines.Add (new Application.Routine { owner = this, steps = Repeat (method, repeatRate), at = Time.time + time, keep = true });
		}

		IEnumerator Repeat (string method, float repeatRate) {
			while (true) {
				Send (method);
				yield return new WaitForSeconds (repeatRate);
			}
		}

		/// <summary>
		/// GetMethod finds only public methods, whereas Unity also sends these messages to private
		/// ones.
		/// </summary>
		internal void Send (string method, params object[] args) {
			try {
				GetType ().GetMethod (method)?.Invoke (this, args);
			} catch (TargetInvocationException e) {
				Console.WriteLine (e.InnerException);
			}
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Quaternion localRotation;
		/// <summary>
		/// The position stays in world space and the parent serves only Find, whereas in Unity a
		/// child moves with its parent.
		/// </summary>
		Transform parent;

		public Vector3 up {
			get {
				double a = localRotation.eulerAngles.z * Math.PI / 180;
				return new Vector3 ((float) -Math.Sin (a), (float) Math.Cos (a), 0);
			}
		}

		internal Bounds bounds {
			get {
				Vector3 u = up;
				float w = Math.Abs (localScale.x), h = Math.Abs (localScale.y);
				return new Bounds { center = position, size = new Vector3 (Math.Abs (w * u.y) + Math.Abs (h * u.x), Math.Abs (w * u.x) + Math.Abs (h * u.y), 0) };
			}
		}

		public void SetParent (Transform parent) {
			this.parent = parent;
		}

		public Transform Find (string name) {
			return Application.objects.Select (o => o.transform).FirstOrDefault (t => t.parent == this && t.gameObject.name == name);
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public float magnitude {
			get { return (float) Math.Sqrt (x * x + y * y); }
		}

		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }
		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }
		public static bool operator == (Vector2 a, Vector2 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator != (Vector2 a, Vector2 b) { return !(a == b); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }
	}

	public struct Quaternion {
		/// <summary>
		/// Angles read back as they were set, so -45 stays -45, while Unity's eulerAngles would
		/// give 315.
		/// </summary>
		public Vector3 eulerAngles;

		public static Quaternion Euler (float x, float y, float z) {
			return new Quaternion { eulerAngles = new Vector3 (x, y, z) };
		}
	}

	public struct Bounds {
		public Vector3 center, size;

		public Vector3 min {
			get { return center - size / 2; }
		}

		public Vector3 max {
			get { return center + size / 2; }
		}

		public bool Intersects (Bounds b) {
			return min.x < b.max.x && b.min.x < max.x && min.y < b.max.y && b.min.y < max.y;
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains (Vector2 point) {
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	public struct Color {
		public float r, g, b;
		public static Color red = new Color { r = 1 }, blue = new Color { b = 1 };
	}

	public static class Mathf {
		public static float Lerp (float a, float b, float t) {
			return a + (b - a) * Math.Clamp (t, 0, 1);
		}

		public static float LerpAngle (float a, float b, float t) {
			float delta = ((b - a) % 360 + 360) % 360;
			return Lerp (a, delta > 180 ? a + delta - 360 : a + delta, t);
		}
	}

	public static class Random {
		static System.Random random = new System.Random ();

		public static void InitState (int seed) {
			random = new System.Random (seed);
		}

		public static int Range (int min, int max) {
			return random.Next (min, max);
		}

		public static float Range (float min, float max) {
			return min + (float) random.NextDouble () * (max - min);
		}
	}

	public static class Time {
		/// <summary>
		/// The step is fixed, unlike Unity, where deltaTime changes from frame to frame.
		/// </summary>
		public const float deltaTime = 0.02f;
		public static float time;
	}

	public static class Screen {
		public static int width = 480, height = 800;
	}

	public struct Touch {
		public Vector2 position;
	}

	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static bool mouseButton;
		public static Vector3 mousePosition, acceleration;

		public static int touchCount {
			get { return touches.Length; }
		}

		public static Touch GetTouch (int index) {
			return touches[index];
		}

		/// <summary>
		/// The button number is ignored, unlike Unity, which tracks each button.
		/// </summary>
		public static bool GetMouseButton (int button) {
			return mouseButton;
		}
	}

	public class Camera : Behaviour {
		public Rect rect = new Rect (0, 0, 1, 1);
		/// <summary>
		/// aspect stays 1 whatever the rect, whereas Unity's follows the pixel rect's width over
		/// its height.
		/// </summary>
		public float orthographicSize = 5, aspect = 1;

		public Rect pixelRect {
			get { return new Rect (rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
		}

		public Vector3 ViewportToWorldPoint (Vector3 v) {
			return transform.position + new Vector3 ((v.x - 0.5f) * 2 * orthographicSize * aspect, (v.y - 0.5f) * 2 * orthographicSize, v.z);
		}

		public Vector3 ScreenToWorldPoint (Vector3 p) {
			Rect r = pixelRect;
			return ViewportToWorldPoint (new Vector3 ((p.x - r.x) / r.width, (p.y - r.y) / r.height, p.z));
		}
	}

	public class Sprite : Object {
	}

	public class Animator : Behaviour {
	}

	public class Renderer : Component {
		public Bounds bounds {
			get { return transform.bounds; }
		}
	}

	public class SpriteRenderer : Renderer {
		public Color color;
		public Sprite sprite;
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D {
	}

	public class Collision2D {
		public GameObject gameObject;
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public bool isKinematic;
		public float gravityScale = 1, bounciness;

		public void AddForce (Vector2 force) {
			velocity += force * Time.deltaTime;
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";

		static Dictionary<string, int> read () {
			return File.Exists (file) ? File.ReadAllLines (file).Select (l => l.Split ('=')).ToDictionary (p => p[0], p => int.Parse (p[1])) : new Dictionary<string, int> ();
		}

		public static int GetInt (string key) {
			int value;
			read ().TryGetValue (key, out value);
			return value;
		}

		public static void SetInt (string key, int value) {
			var prefs = read ();
			prefs[key] = value;
			File.WriteAllLines (file, prefs.Select (p => p.Key + "=" + p.Value));
		}
	}

	// Runs the scene: one call to Frame plays 0.02 s, as Unity's player loop would.
	public static class Application {
		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float at;
			public bool keep;
		}

		public static Action<int> loader;
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Routine> routines = new List<Routine> ();
		internal static List<Tuple<GameObject, float>> destroys = new List<Tuple<GameObject, float>> ();
		static HashSet<Tuple<GameObject, GameObject>> contacts = new HashSet<Tuple<GameObject, GameObject>> ();
		static int level = -1, frames;

		public static void LoadLevel (int level) {
			Application.level = level;
		}

		internal static void Step (Routine r) {
			routines.Remove (r);
			try {
				if (!r.steps.MoveNext ())
					return;
			} catch (Exception e) {
				Console.WriteLine (e);
				return;
			}
			var wait = r.steps.Current as WaitForSeconds;
			r.at = Time.time + (wait == null ? Time.deltaTime : wait.seconds);
			routines.Add (r);
		}

		internal static void Forget (GameObject o, bool destroyed) {
			routines.RemoveAll (r => r.owner.gameObject == o && (destroyed || !r.keep));
			contacts.RemoveWhere (c => c.Item1 == o || c.Item2 == o);
		}

		public static void Frame () {
			Time.time = ++frames * Time.deltaTime;
			var live = objects.Where (o => o.activeSelf).ToList ();
			foreach (var body in live.Select (o => o.GetComponent<Rigidbody2D> ()).Where (b => b != null && !b.isKinematic)) {
				body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
				body.transform.position += (Vector3) (body.velocity * Time.deltaTime);
			}
			var solid = live.Where (o => o.GetComponent<Collider2D> () != null).ToList ();
			for (int i = 0; i < solid.Count; i++)
				for (int j = i + 1; j < solid.Count; j++) {
					GameObject a = solid[i], b = solid[j];
					var pair = Tuple.Create (a, b);
					if (a.GetComponent<Rigidbody2D> () == null && b.GetComponent<Rigidbody2D> () == null)
						continue;
					if (!a.transform.bounds.Intersects (b.transform.bounds))
						contacts.Remove (pair);
					else if (contacts.Add (pair)) {
						bool trigger = a.GetComponent<Collider2D> ().isTrigger || b.GetComponent<Collider2D> ().isTrigger;
						if (!trigger) {
							Bounce (a, b);
							Bounce (b, a);
						}
						Contact (a, b, trigger);
						Contact (b, a, trigger);
					}
				}
			var behaviours = live.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
			foreach (var b in behaviours.Where (b => !b.started)) {
				b.started = true;
				b.Send ("Start");
			}
			// Update reaches behaviours whose enabled is false too, unlike Unity, which skips
			// disabled ones.
			foreach (var b in behaviours)
				if (b.gameObject.activeSelf)
					b.Send ("Update");
			foreach (var r in routines.ToList ())
				if (r.at <= Time.time + 0.001f && routines.Contains (r))
					Step (r);
			foreach (var d in destroys.Where (d => d.Item2 <= Time.time + 0.001f).ToList ()) {
				destroys.Remove (d);
				objects.Remove (d.Item1);
				Forget (d.Item1, true);
			}
			if (level >= 0) {
				objects.Clear ();
				routines.Clear ();
				destroys.Clear ();
				contacts.Clear ();
				loader (level);
				level = -1;
			}
		}

		static void Contact (GameObject a, GameObject b, bool trigger) {
			foreach (var m in a.components.OfType<MonoBehaviour> ().ToList ())
				if (trigger)
					m.Send ("OnTriggerEnter2D", b.GetComponent<Collider2D> ());
				else
					m.Send ("OnCollisionEnter2D", new Collision2D { gameObject = b });
		}

		// A dynamic body loses its velocity towards the other and rebounds by its bounciness.
		static void Bounce (GameObject a, GameObject b) {
			var body = a.GetComponent<Rigidbody2D> ();
			if (body == null || body.isKinematic)
				return;
			Vector2 normal = b.transform.up, away = a.transform.position - b.transform.position;
			if (b.transform.localRotation.eulerAngles.z == 0) {
				Bounds p = a.transform.bounds, q = b.transform.bounds;
				float x = Math.Min (p.max.x, q.max.x) - Math.Max (p.min.x, q.min.x), y = Math.Min (p.max.y, q.max.y) - Math.Max (p.min.y, q.min.y);
				normal = x < y ? new Vector2 (1, 0) : new Vector2 (0, 1);
			}
			if (normal.x * away.x + normal.y * away.y < 0)
				normal = normal * -1;
			float speed = body.velocity.x * normal.x + body.velocity.y * normal.y;
			if (speed < 0)
				body.velocity -= normal * ((1 + body.bounciness) * speed);
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
		public int fontSize;
	}
}

namespace UnityScript.Lang {
}
