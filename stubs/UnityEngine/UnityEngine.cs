// Stand-in for the Unity engine (UnityEngine), which cannot run here: the members that the game's
// scripts call, and the few that the example host needs to build scenes and run frames (Host).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		public static T FindObjectOfType<T>() where T : Object {
			return Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj) {
			Host.doomed.Add(obj);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public AudioSource audio => GetComponent<AudioSource>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Animation animation => GetComponent<Animation>();
		public Collider collider => GetComponent<Collider>();

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		class Timer {
			public IEnumerator routine;
			public string method;
			public float next, rate;
		}

		readonly List<Timer> timers = new List<Timer>();
		internal bool started;

		public static void print(object message) {
			Console.WriteLine(message);
		}

		public void StartCoroutine(IEnumerator routine) {
			var timer = new Timer { routine = routine };
			timers.Add(timer);
			Resume(timer);
		}

		public void StopAllCoroutines() {
			timers.RemoveAll(t => t.routine != null);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			timers.Add(new Timer { method = methodName, next = Time.time + time, rate = repeatRate });
		}

		void Resume(Timer timer) {
			if (!timer.routine.MoveNext()) {
				timers.Remove(timer);
			} else {
				timer.next = Time.time + ((timer.routine.Current as WaitForSeconds)?.seconds ?? 0f);
			}
		}

		internal void RunTimers() {
			foreach (var timer in timers.ToArray()) {
				if (!timers.Contains(timer) || Time.time + 0.001f < timer.next) {
					continue;
				}
				if (timer.routine != null) {
					Resume(timer);
				} else {
					Host.Call(this, timer.method);
					timer.next += timer.rate;
				}
			}
		}
	}

	public class UnityException : Exception {
		public UnityException(string message) : base(message) {
		}
	}

	public class GameObject : Object {
		public readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		string tagName = "Untagged";
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public string tag {
			get => tagName;
			set {
				if (!Host.tags.Contains(value)) {
					throw new UnityException("Tag: " + value + " is not defined.");
				}
				tagName = value;
			}
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public AudioSource audio => GetComponent<AudioSource>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();

		public static GameObject Find(string name) {
			return Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		/// <summary>
		/// Only sets the flag in this stub; Unity also sends OnEnable or OnDisable to the object's
		/// scripts.
		/// </summary>
		public void SetActive(bool value) {
			activeSelf = value;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		// Reaches private methods too, as Unity's messages do.
		public void SendMessage(string methodName, object value) {
			foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray()) {
				Host.Call(behaviour, methodName, value);
			}
		}
	}

	public class Transform : Component {
		readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		/// <summary>
		/// A plain field in this stub, so a child's position does not follow its parent; in Unity,
		/// position is in world space and moves with the parent.
		/// </summary>
		public Vector3 position;
		public Vector3 localEulerAngles;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent {
			get => parentTransform;
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		public Transform FindChild(string name) {
			return children.FirstOrDefault(c => c.gameObject.name == name);
		}

		public void Rotate(Vector3 eulers) {
			// In this stub, adds each angle to its own axis and wraps it into 0 to 360; Unity
			// composes a rotation in local space and reads Euler angles back, which can differ.
			localEulerAngles = new Vector3(Wrap(localEulerAngles.x + eulers.x), Wrap(localEulerAngles.y + eulers.y), Wrap(localEulerAngles.z + eulers.z));
		}

		static float Wrap(float angle) {
			return (angle % 360f + 360f) % 360f;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}
	}

	public static class Time {
		/// <summary>
		/// Fixed in this stub, so every frame lasts 0.02 s; in Unity, deltaTime is measured for
		/// each frame.
		/// </summary>
		public static float deltaTime = 0.02f;
		public static float time;
	}

	public static class Mathf {
		public static int Min(int a, int b) {
			return Math.Min(a, b);
		}
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max) {
			return random.Next(min, max);
		}
	}

	// Kept in memory; the host saves and loads values.
	public static class PlayerPrefs {
		public static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) {
			return values.TryGetValue(key, out var value) && value is int i ? i : defaultValue;
		}

		public static void SetInt(string key, int value) {
			values[key] = value;
		}

		public static void SetString(string key, string value) {
			values[key] = value;
		}
	}

	public static class Application {
		public static string loadedLevelName;
		public static string levelToLoad;
		public static bool isPlaying = true;

		public static void LoadLevel(string name) {
			// Only records the name in this stub, for the example host to open after the current
			// command; Unity loads the level itself.
			levelToLoad = name;
			Console.WriteLine("LoadLevel " + name);
		}

		public static void OpenURL(string url) {
			Console.WriteLine("OpenURL " + url);
		}

		public static void Quit() {
			isPlaying = false;
			Console.WriteLine("Quit");
		}

		public static void CaptureScreenshot(string filename, int superSize) {
			Console.WriteLine("CaptureScreenshot " + filename + " " + superSize);
		}
	}

	public enum KeyCode { Escape, F }

	public static class Input {
		public static KeyCode? held;

		public static bool GetKeyDown(KeyCode key) {
			return held == key;
		}
	}

	public class AudioSource : Behaviour {
		public bool isPlaying;

		public void Play() {
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}
	}

	public class Rigidbody : Component {
		public bool isKinematic;
	}

	public class Collider : Component {
	}

	public class WheelCollider : Collider {
		public float rpm;
	}

	public class Collision {
		public Collider collider;
	}

	public class Animator : Behaviour {
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) {
			bools[name] = value;
		}

		public bool GetBool(string name) {
			return bools.TryGetValue(name, out var value) && value;
		}
	}

	public class Animation : Behaviour {
		public string clip;

		public void Play(string animation) {
			clip = animation;
		}
	}

	public class WaitForSeconds {
		public readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class Sprite : Object {
	}

	// The host's part: the scene's objects, and one frame of 0.02 s.
	public static class Host {
		public static readonly List<GameObject> objects = new List<GameObject>();
		// Unity's built-in tags; the project adds its own.
		public static readonly List<string> tags = new List<string> { "Untagged", "Respawn", "Finish", "EditorOnly", "MainCamera", "Player", "GameController" };
		internal static readonly List<Object> doomed = new List<Object>();
		static int frame;

		public static void Step() {
			var live = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
			foreach (var behaviour in live.Where(b => b.enabled && !b.started)) {
				behaviour.started = true;
				Call(behaviour, "Start");
			}
			foreach (var behaviour in live.Where(b => b.enabled && b.gameObject.activeInHierarchy)) {
				Call(behaviour, "Update");
			}
			foreach (var behaviour in live.Where(b => b.gameObject.activeInHierarchy)) {
				behaviour.RunTimers();
			}
			// Only GameObjects are removed in this stub, together with their children; destroying
			// a component leaves it in place, unlike Unity, which removes it at the end of the
			// frame.
			foreach (var gone in doomed.OfType<GameObject>()) {
				gone.transform.parent = null;
				objects.RemoveAll(g => IsUnder(g.transform, gone.transform));
			}
			doomed.Clear();
			Time.time = ++frame * Time.deltaTime;
			Input.held = null;
		}

		public static void Clear() {
			objects.Clear();
			doomed.Clear();
			frame = 0;
			Time.time = 0f;
			Input.held = null;
		}

		static bool IsUnder(Transform t, Transform root) {
			return t != null && (t == root || IsUnder(t.parent, root));
		}

		internal static void Call(object target, string method, params object[] args) {
			target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}
}
