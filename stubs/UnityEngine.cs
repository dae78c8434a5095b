// Plain stand-in for the Unity engine and the phone's Java bridge: only the members that the
// game's scripts call, plus the player loop that the example and the tests drive. No rendering,
// physics or audio output; sounds, ads and Java calls are written to the log.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum KeyCode { None, Escape }

	public enum RuntimePlatform { Android }

	public class Object
	{
		public string name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// The copy keeps only the name, tag, position and rotation, with no components or
			// children, and anything but a GameObject fails the cast. Unity clones the whole
			// object with its components and children and adds "(Clone)" to the name.
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public static Vector3 up = new Vector3(0, 1, 0);

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator *(Vector3 v, float f)
		{
			return new Vector3(v.x * f, v.y * f, v.z * f);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public override string ToString()
		{
			return "(" + x.ToString("0.##") + ", " + y.ToString("0.##") + ", " + z.ToString("0.##") + ")";
		}
	}

	// Holds the rotation as Euler angles in degrees.
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion Euler(float x, float y, float z)
		{
			Quaternion q = new Quaternion();
			q.eulerAngles = new Vector3(x, y, z);
			return q;
		}

		public override string ToString()
		{
			return eulerAngles.ToString();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component
	{
		public Quaternion rotation;
		public Transform parent;
		Vector3 localPosition;
		List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			// Only the parent's offset is added here, while Unity also applies the parent's
			// rotation and scale.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public void SetParent(Transform newParent)
		{
			Vector3 world = position;
			if (parent != null)
				parent.children.Remove(this);
			parent = newParent;
			if (parent != null)
				parent.children.Add(this);
			position = world;
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			double flat = System.Math.Sqrt(d.x * d.x + d.z * d.z);
			rotation = Quaternion.Euler((float)(-System.Math.Atan2(d.y, flat) * 180 / System.Math.PI),
				(float)(System.Math.Atan2(d.x, d.z) * 180 / System.Math.PI), 0);
		}

		public void Rotate(Vector3 eulers)
		{
			rotation.eulerAngles = rotation.eulerAngles + eulers;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		public List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			PlayerLoop.objects.Add(this);
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Animation animation
		{
			get { return GetComponent<Animation>(); }
		}

		public void SetActive(bool value)
		{
			active = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (c is T)
					return c as T;
			return null;
		}

		public void SendMessage(string method)
		{
			// A missing method is silently skipped, whereas Unity's SendMessage by default logs an
			// error when no component receives it.
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour)
					((MonoBehaviour)c).Call(method);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject o in PlayerLoop.objects)
				if (o.name == name && o.activeInHierarchy)
					return o;
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject o in PlayerLoop.objects)
				if (o.tag == tag && o.activeInHierarchy)
					return o;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindWithTag(tag);
		}
	}

	public class MonoBehaviour : Component
	{
		public bool started;

		public void Invoke(string method, float seconds)
		{
			PlayerLoop.Pending p = new PlayerLoop.Pending();
			p.target = this;
			p.method = method;
			p.due = Time.time + seconds;
			PlayerLoop.pending.Add(p);
		}

		// Runs to the first yield now, then one step a frame.
		public void StartCoroutine(IEnumerator routine)
		{
			if (!routine.MoveNext())
				return;
			PlayerLoop.Pending p = new PlayerLoop.Pending();
			p.target = this;
			p.routine = routine;
			PlayerLoop.pending.Add(p);
		}

		public void Call(string method)
		{
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke(this, null);
		}
	}

	// The engine's own side: one call runs a frame, one unloads the scene.
	public static class PlayerLoop
	{
		public class Pending
		{
			public MonoBehaviour target;
			public string method;
			public float due;
			public IEnumerator routine;
		}

		public static List<GameObject> objects = new List<GameObject>();
		public static List<Pending> pending = new List<Pending>();

		public static void RunFrame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject o in objects.ToArray())
				if (o.activeInHierarchy)
					foreach (Component c in o.components)
						if (c is MonoBehaviour)
							live.Add((MonoBehaviour)c);
			foreach (MonoBehaviour b in live)
				if (!b.started)
				{
					b.started = true;
					b.Call("Start");
				}
			foreach (MonoBehaviour b in live)
				if (b.gameObject.activeInHierarchy)
					b.Call("Update");
			foreach (Pending p in pending.ToArray())
			{
				if (p.routine != null)
				{
					if (!p.routine.MoveNext())
						pending.Remove(p);
				}
				else if (p.due <= Time.time)
				{
					pending.Remove(p);
					p.target.Call(p.method);
				}
			}
			Input.key = KeyCode.None;
		}

		public static void Unload()
		{
			objects.Clear();
			pending.Clear();
		}
	}

	public class TextMesh : Component
	{
		public string text;
	}

	// A clip plays for a fixed second of game time.
	public class Animation : Component
	{
		string clip;
		float start;

		public void Play(string name)
		{
			clip = name;
			start = Time.time;
		}

		public bool IsPlaying(string name)
		{
			// Every clip counts as playing for one second of game time, whatever its real length.
			return clip == name && Time.time - start < 1.0f;
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;

		public void Play()
		{
			Debug.Log("AudioSource.Play " + clip.name + (loop ? " (loop)" : ""));
		}

		public void PlayOneShot(AudioClip once)
		{
			Debug.Log("AudioSource.PlayOneShot " + once.name);
		}
	}

	public static class PlayerPrefs
	{
		public static SortedDictionary<string, int> values = new SortedDictionary<string, int>();

		public static int GetInt(string key)
		{
			int value;
			values.TryGetValue(key, out value);
			return value;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		// The build list, the scene shown and the scene asked for, which the host loads after the frame.
		public static string[] levels = new string[0];
		public static string loadedLevelName, requestedLevel;

		public static int loadedLevel
		{
			get { return System.Array.IndexOf(levels, loadedLevelName); }
		}

		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL " + url);
		}

		public static void LoadLevel(string name)
		{
			Debug.Log("LoadLevel " + name);
			requestedLevel = name;
		}

		public static void LoadLevel(int index)
		{
			LoadLevel(levels[index]);
		}
	}

	// The host presses a key for one frame.
	public static class Input
	{
		public static KeyCode key;

		public static bool GetKeyDown(KeyCode k)
		{
			return key == k;
		}

		/// <summary>
		/// Both GetKeyDown and GetKeyUp are true in the same frame here. In Unity, the press and
		/// the release come in different frames.
		/// </summary>
		public static bool GetKeyUp(KeyCode k)
		{
			return key == k;
		}
	}

	public static class Time
	{
		public static float deltaTime, time, timeScale = 1;
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		public static int Range(int min, int max)
		{
			return generator.Next(min, max);
		}
	}

	public static class Debug
	{
		public static List<string> lines = new List<string>();

		public static void Log(object message)
		{
			System.Console.WriteLine(message);
			lines.Add(message.ToString());
		}
	}

	public class AndroidJavaObject
	{
		protected string className;

		public AndroidJavaObject(string className)
		{
			this.className = className;
		}

		public void Call(string method)
		{
			Debug.Log("Java " + className + "." + method);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}

		public T CallStatic<T>(string method) where T : AndroidJavaObject
		{
			Debug.Log("Java " + className + "." + method);
			return (T)new AndroidJavaObject(className);
		}
	}
}
