// A plain stand-in for the Unity engine (Unity 4.6's API): the members src/ calls, and the player's part that a host drives.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
		public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
		public float magnitude { get { return (float)System.Math.Sqrt(x * x + y * y + z * z); } }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return Distance(a, b) < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public static class Mathf
	{
		public static float Abs(float f) { return System.Math.Abs(f); }
	}

	public class Object
	{
		public string name;
		internal bool kept, destroyed;
		public static void DontDestroyOnLoad(Object target) { target.kept = true; }
		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		readonly List<Component> components = new List<Component>();
		bool active = true;
		public Transform transform { get; private set; }
		public bool activeSelf { get { return active; } }

		public GameObject(string name)
		{
			this.name = name;
			all.Add(this);
			transform = AddComponent<Transform>();
		}

		/// <summary>
		/// Activation sends only Awake, once per component; Unity also sends OnEnable, and
		/// OnDisable on deactivation, which this stub never calls.
		/// </summary>
		public void SetActive(bool value)
		{
			active = value;
			if (active)
				foreach (var c in components.ToArray()) c.Wake();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			c.gameObject = this;
			components.Add(c);
			if (active) c.Wake();
			return c;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		/// <summary>
		/// A method no component defines is skipped silently, while Unity's default SendMessage
		/// logs an error when nothing receives it.
		/// </summary>
		public void SendMessage(string methodName) { foreach (var c in components.ToArray()) c.Call(methodName); }
		public static GameObject Find(string name) { return all.Find(o => o.active && o.name == name); }

		internal void Destroy()
		{
			destroyed = true;
			foreach (var c in components) c.destroyed = true;
			all.Remove(this);
		}

		internal void Tick()
		{
			foreach (var c in components.ToArray())
			{
				if (!c.started)
				{
					c.started = true;
					c.Call("Start");
				}
				c.Call("Update");
			}
		}
	}

	public class Component : Object
	{
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }

		internal void Wake()
		{
			if (awoken) return;
			awoken = true;
			Call("Awake");
		}

		internal void Call(string methodName)
		{
			var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new System.Type[0], null);
			if (method != null) method.Invoke(this, null);
		}
	}

	public class Transform : Component
	{
		public Vector3 position { get; set; }
	}

	public class MonoBehaviour : Component { }

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Play only sets the flag, which stays true until Stop; in Unity isPlaying turns false
		/// once the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public enum RuntimePlatform { WindowsPlayer, Android, IPhonePlayer }

	public static class Application
	{
		public static RuntimePlatform platform;

		/// <summary>
		/// The index is ignored and no scene is loaded: objects not kept are destroyed at once,
		/// whereas Unity loads the scene with that index.
		/// </summary>
		public static void LoadLevel(int index)
		{
			foreach (var o in GameObject.all.Where(o => !o.kept).ToList()) o.Destroy();
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float unscaledDeltaTime { get; internal set; }
		public static float deltaTime { get { return unscaledDeltaTime * timeScale; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		public static Touch[] touches = new Touch[0];
		internal static bool heldBefore, down, up;
		public static int touchCount { get { return touches.Length; } }
		/// <summary>
		/// Only button 0 reports anything; other buttons always read false, unlike Unity.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
	}

	public static class Player
	{
		public static void Frame(float seconds)
		{
			Time.unscaledDeltaTime = seconds;
			Input.down = Input.mouseHeld && !Input.heldBefore;
			Input.up = !Input.mouseHeld && Input.heldBefore;
			Input.heldBefore = Input.mouseHeld;
			foreach (var o in GameObject.all.ToArray())
				if (o && o.activeSelf) o.Tick();
		}

		public static void Reset()
		{
			foreach (var o in GameObject.all.ToList()) o.Destroy();
			Application.platform = RuntimePlatform.WindowsPlayer;
			Time.timeScale = 1f;
			Input.mousePosition = Vector3.zero;
			Input.mouseHeld = Input.heldBefore = Input.down = Input.up = false;
			Input.touches = new Touch[0];
		}
	}
}
