// A plain stand-in for the Unity engine (version 4): only what the game and its start call. No
// rendering: all is in world units; a sound is a printed line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be copied or destroyed here: any other Object throws
			// InvalidCastException, whereas Unity also instantiates and destroys components.
			GameObject copy = Copy((GameObject)original, null);
			copy.name += "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.SetActive(copy.active);
			return copy;
		}

		static GameObject Copy (GameObject original, Transform parent)
		{
			GameObject copy = new GameObject(original.name) { tag = original.tag, active = original.active };
			// Components are shallow copies, so a copied field that pointed into the original tree
			// still points there; Unity redirects such references to the matching parts of the
			// copy.
			copy.components = original.components.Select(c => (Component)c.MemberwiseClone()).ToList();
			copy.components.ForEach(c => c.gameObject = copy);
			copy.transform.parent = parent;
			foreach (GameObject child in original.Children()) Copy(child, copy.transform);
			return copy;
		}

		// It stops at once and leaves at the end of the frame.
		public static void Destroy (Object obj)
		{
			foreach (GameObject o in ((GameObject)obj).Tree()) o.destroyed = true;
		}

		public static void DontDestroyOnLoad (Object obj) => ((GameObject)obj).kept = true;
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal bool active = true, destroyed, kept;
		internal List<Component> components = new();

		public GameObject (string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Scene.objects.Add(this);
		}

		public Transform transform => GetComponent<Transform>();
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value)
		{
			active = value;
			if (value) foreach (GameObject o in Tree()) o.Wake();
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T> () where T : Component => components.OfType<T>().FirstOrDefault();

		internal List<GameObject> Children () => Scene.objects.Where(o => o.transform.parent == transform).ToList();
		internal IEnumerable<GameObject> Tree () => Children().SelectMany(o => o.Tree()).Prepend(this);

		internal List<MonoBehaviour> scripts => components.OfType<MonoBehaviour>().ToList();

		internal void Wake ()
		{
			foreach (MonoBehaviour m in scripts.Where(m => activeInHierarchy && !m.awoken)) {
				m.awoken = true;
				m.Send("Awake");
			}
		}

		internal void Send (string message, params object[] args) => scripts.ForEach(m => m.Send(message, args));
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		internal bool running => gameObject.activeInHierarchy;
		public AudioSource audio => GetComponent<AudioSource>();
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
		public Renderer renderer => GetComponent<Renderer>();
		public GUIText guiText => GetComponent<GUIText>();

		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;

		public void StartCoroutine (IEnumerator routine) => Scene.Resume(this, routine);
		public void StartCoroutine (string methodName) => StartCoroutine((IEnumerator)Send(methodName));

		internal object Send (string message, params object[] args)
		{
			return GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
		}
	}

	public class Transform : Component {
		/// <summary>
		/// A plain field: setting it keeps localPosition, so the world position moves, while
		/// Unity's parent setter keeps the world position.
		/// </summary>
		public Transform parent;
		public Vector3 localPosition, localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;

		Vector3 origin => parent == null ? default : parent.position;
		public Vector3 position { get => origin + localPosition; set => localPosition = value - origin; }

		public void Rotate (float x, float y, float z) => rotation.eulerAngles += new Vector3(x, y, z);
		public void Translate (Vector3 translation) => localPosition += translation;
	}

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 right => new Vector2(1, 0);
		public static Vector2 operator - (Vector2 v) => new Vector2(-v.x, -v.y);
		public static Vector2 operator * (Vector2 v, float d) => new Vector2(v.x * d, v.y * d);
		public static implicit operator Vector3 (Vector2 v) => new Vector3(v.x, v.y);
		public static implicit operator Vector2 (Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public struct Quaternion {
		public Vector3 eulerAngles;
		public static Quaternion identity;
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Color32 {
		public byte r, g, b, a;
		public Color32 (byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color (Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
	}

	public class Material {
		public Color color = new Color(1, 1, 1, 1);
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component {
		public Material material = new();
	}

	public class AudioClip : Object {}

	public class AudioSource : Component {
		public void PlayOneShot (AudioClip clip) => Console.WriteLine("sound: " + clip.name);
	}

	// Mass 1; a force acts for one frame.
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float angularVelocity;
		public void AddForce (Vector2 force) => velocity = (Vector3)velocity + force * Time.deltaTime;
		public void AddTorque (float torque) => angularVelocity += torque * Time.deltaTime;
	}

	public class Collider2D : Component {
		public Vector2 size = new Vector2(1, 1);
	}

	public class Animator : Component {
		Dictionary<string, float> floats = new();
		public void SetFloat (string name, float value) => floats[name] = value;
		public float GetFloat (string name) => floats[name];
	}

	public class GUIText : Component {
		public string text;
	}

	public class TextMesh : Component {
		public string text;
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	public static class Random {
		static System.Random random = new();
		/// <summary>
		/// The float range excludes max here, while Unity's float Range can return max.
		/// </summary>
		public static float Range (float min, float max) => min + (float)random.NextDouble() * (max - min);
		public static int Range (int min, int max) => random.Next(min, max);
	}

	public enum KeyCode { Return, Space, UpArrow, F1, Mouse0 }

	// Set by the start for the next frame.
	public static class Input {
		public static HashSet<KeyCode> keysDown = new();
		public static Vector3 mousePosition;
		public static bool GetKeyDown (KeyCode key) => keysDown.Contains(key);
	}

	public static class Time {
		public static int frameCount;
		public static float time, deltaTime = 1 / 60f;
	}

	// The start registers each level's builder.
	public static class Application {
		public static List<Action> levels = new();
		internal static Action loading;
		public static void LoadLevel (int index) => loading = levels[index];
	}

	public static class Scene {
		public static List<GameObject> objects = new();
		static List<(MonoBehaviour owner, IEnumerator body, float wake)> routines = new();
		static HashSet<(Collider2D, Collider2D)> touching = new();
		static Collider2D hovered;

		internal static void Resume (MonoBehaviour owner, IEnumerator body)
		{
			if (body.MoveNext()) routines.Add((owner, body, Time.time + ((body.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		static List<T> Running<T> () where T : Component => objects.Select(o => o.GetComponent<T>()).Where(c => c != null && c.running).ToList();

		static bool Overlap (Collider2D c, Vector3 at, Vector2 size)
		{
			Vector3 d = c.transform.position - at;
			return c.running && Math.Abs(d.x) * 2 < c.size.x + size.x && Math.Abs(d.y) * 2 < c.size.y + size.y;
		}

		public static void Frame ()
		{
			objects.ToList().ForEach(o => o.Wake());
			Time.time = ++Time.frameCount * Time.deltaTime;

			foreach (Rigidbody2D body in Running<Rigidbody2D>()) {
				body.velocity.y -= 9.81f * Time.deltaTime;
				body.transform.position += body.velocity * Time.deltaTime;
			}

			// Triggers: pairs whose boxes start to overlap in this frame.
			List<Collider2D> colliders = Running<Collider2D>();
			HashSet<(Collider2D, Collider2D)> now = new();
			// Any two running colliders fire OnTriggerEnter2D here, with no trigger flag and no
			// Rigidbody2D needed, unlike Unity, which requires both; each new pair fires once, on
			// both objects.
			foreach (Collider2D a in colliders)
				foreach (Collider2D b in colliders.SkipWhile(c => c != a).Skip(1))
					if (Overlap(a, b.transform.position, b.size) && b.running && now.Add((a, b)) && !touching.Contains((a, b))) {
						a.gameObject.Send("OnTriggerEnter2D", b);
						b.gameObject.Send("OnTriggerEnter2D", a);
					}
			touching = now;

			Collider2D under = colliders.FirstOrDefault(c => Overlap(c, Input.mousePosition, default));
			if (under != hovered) {
				hovered?.gameObject.Send("OnMouseExit");
				under?.gameObject.Send("OnMouseEnter");
				hovered = under;
			}
			if (Input.GetKeyDown(KeyCode.Mouse0)) under?.gameObject.Send("OnMouseDown");

			foreach (MonoBehaviour m in objects.ToList().SelectMany(o => o.scripts))
				if (m.running) {
					if (!m.started) {
						m.started = true;
						m.Send("Start");
					}
					m.Send("Update");
				}

			// A coroutine goes on once its wait is over, and ends with its object.
			foreach (var r in routines.ToList())
				if (!r.owner.running || Time.time + 1e-4f >= r.wake) {
					routines.Remove(r);
					if (r.owner.running) Resume(r.owner, r.body);
				}

			Action level = Application.loading;
			Application.loading = null;
			if (level != null) foreach (GameObject o in objects) if (!o.kept && o.transform.parent == null) Object.Destroy(o);
			objects.RemoveAll(o => o.destroyed);
			level?.Invoke();
			Input.keysDown.Clear();
		}
	}
}
