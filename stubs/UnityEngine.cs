// Stand-in for the Unity engine, not rebuilt here: the members the scripts call, and Host, which
// runs them as the engine would. A transform only translates; rotation and scale are just held.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		/// <summary>
		/// Only a null reference counts as false here; in Unity a destroyed object also compares
		/// false.
		/// </summary>
		public static implicit operator bool(Object o) => !ReferenceEquals(o, null);
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;

		internal void send(string message, params object[] args) {
			MethodInfo m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(this, m.GetParameters().Length == 0 ? null : args);
		}
	}

	public class GameObject : Object {
		public Transform transform;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = new Transform{ gameObject = this };
			components.Add(transform);
			Host.objects.Add(this);
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (activeSelf) Host.enable(c);
			return c;
		}

		public void SetActive(bool value) {
			bool was = activeSelf;
			activeSelf = value;
			// Deactivating sends nothing here, while Unity calls OnDisable; only the switch from
			// inactive to active wakes components.
			if (value && !was) foreach (Component c in components.ToArray()) Host.enable(c);
		}
	}

	public class Transform : Component, IEnumerable {
		public Vector3 localPosition, localEulerAngles;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent { get; private set; }
		List<Transform> children = new List<Transform>();

		public Vector3 position {
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		// Rotations are not composed, so the world angles are the local ones.
		public Vector3 eulerAngles { get => localEulerAngles; set => localEulerAngles = value; }

		public Transform GetChild(int index) => children[index];

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

		// Keeps localPosition, unlike Unity, which keeps the world position.
		public void SetParent(Transform p) {
			if (parent != null) parent.children.Remove(this);
			parent = p;
			if (p != null) p.children.Add(this);
		}

		public void SetAsLastSibling() {
			parent.children.Remove(this);
			parent.children.Add(this);
		}
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) => (this.x, this.y) = (x, y);

		public float magnitude => (float)Math.Sqrt(x * x + y * y);
		public static Vector2 operator *(Vector2 v, float f) => new Vector2(v.x * f, v.y * f);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b) => (this.r, this.g, this.b, a) = (r, g, b, 1);
	}

	public static class Mathf {
		public const float Deg2Rad = (float)(Math.PI / 180);
		public const float Rad2Deg = (float)(180 / Math.PI);
		public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
		public static float Clamp01(float v) => Clamp(v, 0, 1);
		public static float Repeat(float t, float length) => Clamp(t - (float)Math.Floor(t / length) * length, 0, length);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Abs(float f) => Math.Abs(f);
		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
	}

	public static class Random {
		static System.Random rng = new System.Random();
		public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1;
	}

	public enum KeyCode { Backspace }

	public static class Input {
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	public enum RuntimePlatform { WindowsEditor, WindowsPlayer, OSXEditor, Android }

	public static class Application {
		public static RuntimePlatform platform;
	}

	public class HeaderAttribute : Attribute {
		public HeaderAttribute(string header) { }
	}

	public class Material {
		Dictionary<string, object> values = new Dictionary<string, object>();
		public void SetColor(string name, Color value) => values[name] = value;
		public Color GetColor(string name) => (Color)values[name];
		public void SetTextureOffset(string name, Vector2 value) => values[name] = value;
		public Vector2 GetTextureOffset(string name) => (Vector2)values[name];
	}

	public class MeshRenderer : Component {
		public Material material = new Material();
	}

	public class ParticleSystem : Component {
		public float emissionRate;
		public bool enableEmission = true;
		public int particleCount;
		public void Clear() => particleCount = 0;
		/// <summary>
		/// Particles never expire in this stub, so particleCount only grows until Clear, unlike
		/// Unity, where it falls as particles die.
		/// </summary>
		public void Emit(int count) => particleCount += count;
	}

	public class AudioClip : Object { }

	// Plays nothing aloud: it holds what it was last given.
	public class AudioSource : Component {
		public AudioClip clip;
		public float volume = 1, pitch = 1;

		public void Play() { }
	}

	public static class Social {
		public static SocialPlatforms.ISocialPlatform Active;
		public static SocialPlatforms.ILocalUser localUser => Active.localUser;

		public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
	}

	// The engine's part: wakes components as their objects become active, and runs the frames.
	public static class Host {
		internal static List<GameObject> objects = new List<GameObject>();

		public static void reset() {
			objects.Clear();
			Time.time = 0;
			Time.timeScale = 1;
			Social.Active = null;
		}

		internal static void enable(Component c) {
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			if (!mb.awoken) {
				mb.awoken = true;
				mb.send("Awake");
			}
			mb.send("OnEnable");
		}

		/// <summary>
		/// Only each object's own activeSelf is checked here, so a child under an inactive parent
		/// still runs; Unity runs a script only when its object is active in the hierarchy.
		/// </summary>
		static MonoBehaviour[] running() => objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();

		// A key pressed now is down for the next frame only.
		public static void press(KeyCode key) => Input.down.Add(key);

		public static void frame(float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour mb in running()) {
				if (!mb.started) {
					mb.started = true;
					mb.send("Start");
				}
				mb.send("Update");
			}
			Input.down.Clear();
		}

		public static void focus(bool has_focus) {
			foreach (MonoBehaviour mb in running()) mb.send("OnApplicationFocus", has_focus);
		}
	}
}

namespace UnityEngine.SocialPlatforms {
	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
	}

	public interface ILocalUser {
		void Authenticate(Action<bool> callback);
	}
}
