// Stand-in of the game engine, not the engine itself: only the members that src/ calls, the few that
// example/ needs to build scenes, and a small host part (scenes by name, loading one, one frame at a
// time). The console is the screen: each thing a player would see or hear is printed as one line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class HideInInspector : Attribute { }

	public class Object
	{
		public string name;

		/// <summary>
		/// Removes the object from the scene at once, and the cast to GameObject makes a component
		/// throw. Unity waits until the end of the frame and also accepts components.
		/// </summary>
		public static void Destroy(Object obj)
		{
			var gameObject = (GameObject)obj;
			gameObject.destroyed = true;
			SceneManager.objects.Remove(gameObject);
			SceneManager.Say("destroyed: " + gameObject.name);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal bool active = true, destroyed;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			SceneManager.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal IEnumerable<MonoBehaviour> Behaviours() { return components.OfType<MonoBehaviour>().ToList(); }

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			if (component is MonoBehaviour behaviour && !SceneManager.building && activeInHierarchy)
				behaviour.Wake();
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Turning an object off calls no OnDisable here, unlike Unity.
		/// </summary>
		public void SetActive(bool value)
		{
			if (active == value)
				return;
			active = value;
			SceneManager.Say((value ? "show: " : "hide: ") + name);
			if (value && !SceneManager.building && activeInHierarchy)
				foreach (var behaviour in Behaviours())
					behaviour.Wake();
		}

		/// <summary>
		/// A message that no behaviour takes is skipped silently, where Unity by default logs an
		/// error.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (var behaviour in Behaviours())
				behaviour.Call(methodName, value);
		}

		public static GameObject FindWithTag(string tag)
		{
			return SceneManager.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		bool awoken;
		internal bool started;

		internal void Wake()
		{
			if (!awoken)
			{
				awoken = true;
				Call("Awake", null);
			}
			Call("OnEnable", null);
		}

		// Messages are found by name, private or not, as the engine finds them.
		internal void Call(string message, object value)
		{
			var method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
		}

		public void StartCoroutine(IEnumerator routine)
		{
			SceneManager.Resume(new SceneManager.Routine { owner = this, body = routine });
		}

		// The engine stops here only coroutines that were started by name, and src/ starts none so.
		public void StopCoroutine(string methodName) { }

		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component
	{
		/// <summary>
		/// Position is a plain field, so moving a parent leaves its children where they are, unlike
		/// Unity.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation;
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();

		public Transform parent { get { return parentTransform; } }

		public void SetParent(Transform newParent)
		{
			parentTransform?.children.Remove(this);
			parentTransform = newParent;
			newParent?.children.Add(this);
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		/// <summary>
		/// Adds the angles to the stored ones and wraps them by remainder, unlike Unity, which
		/// turns the object about its local axes.
		/// </summary>
		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			rotation = Quaternion.Euler((rotation.x + xAngle) % 360, (rotation.y + yAngle) % 360, (rotation.z + zAngle) % 360);
		}

		public Vector3 forward
		{
			get
			{
				double pitch = rotation.x * Math.PI / 180, yaw = rotation.y * Math.PI / 180;
				return new Vector3((float)(Math.Cos(pitch) * Math.Sin(yaw)), (float)-Math.Sin(pitch), (float)(Math.Cos(pitch) * Math.Cos(yaw)));
			}
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	// Holds the Euler angles themselves, in degrees.
	public struct Quaternion
	{
		public float x, y, z;

		public static Quaternion Euler(float x, float y, float z) { return new Quaternion { x = x, y = y, z = z }; }

		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Ray { }

	public struct RaycastHit { }

	public enum ForceMode { Acceleration }

	public enum KeyCode { Escape }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;

		/// <summary>
		/// The mode is ignored, and the velocity changes at once without moving anything, whereas
		/// Unity applies forces in its physics step.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (!isKinematic)
				velocity = velocity + force * Time.deltaTime;
		}
	}

	public class Collider : Component { }

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get { return GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>(); }
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
			SceneManager.Say("particles play: " + gameObject.name);
		}

		public void Stop()
		{
			isPlaying = false;
			SceneManager.Say("particles stop: " + gameObject.name);
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip)
		{
			if (enabled)
				SceneManager.Say("sound: " + clip.name);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float timeScale = 1, deltaTime;
	}

	public static class Debug
	{
		public static void Log(object message) { SceneManager.Say("log: " + message); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Prefs live in memory only and are lost when the program ends, whereas Unity saves them
		/// to disk.
		/// </summary>
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			return prefs.TryGetValue(key, out var value) && value is int number ? number : defaultValue;
		}

		public static string GetString(string key)
		{
			return prefs.TryGetValue(key, out var value) && value is string text ? text : "";
		}

		public static void SetInt(string key, int value) { Set(key, value); }

		public static void SetString(string key, string value) { Set(key, value); }

		static void Set(string key, object value)
		{
			prefs[key] = value;
			SceneManager.Say("pref: " + key + " = " + value);
		}

		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Application
	{
		public static bool quitRequested;

		public static void LoadLevel(string name) { SceneManager.LoadScene(name); }

		public static void OpenURL(string url) { SceneManager.Say("open url: " + url); }

		public static void Quit()
		{
			quitRequested = true;
			SceneManager.Say("quit");
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class Input
	{
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
		internal string shown;
	}

	public class Button : Behaviour { }

	public class ScrollRect : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double until;
		}

		public static string loadedScene;
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static bool building;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<Routine> routines = new List<Routine>();
		static string pending;
		static double time;

		public static void Register(string name, Action build) { scenes[name] = build; }

		public static void LoadScene(string name) { pending = name; }

		public static void Say(string line)
		{
			if (!building)
				Console.WriteLine(line);
		}

		// Runs a routine to its next yield; a WaitForSeconds counts game time, so it stands still while
		// timeScale is 0.
		internal static void Resume(Routine routine)
		{
			if (!routine.body.MoveNext())
				return;
			routine.until = time + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0) - 1e-6;
			routines.Add(routine);
		}

		static bool Live(MonoBehaviour behaviour) { return behaviour.enabled && behaviour.gameObject.activeInHierarchy; }

		public static void Frame(float step)
		{
			Time.deltaTime = step * Time.timeScale;
			time += Time.deltaTime;
			var behaviours = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.Behaviours()).ToList();
			foreach (var behaviour in behaviours.Where(b => !b.started))
				if (Live(behaviour))
				{
					behaviour.started = true;
					behaviour.Call("Start", null);
				}
			foreach (var behaviour in behaviours)
				if (Live(behaviour))
					behaviour.Call("Update", null);
			foreach (var routine in routines.ToList())
			{
				if (!routine.owner.gameObject.activeInHierarchy)
					routines.Remove(routine);
				else if (time >= routine.until && routines.Remove(routine))
					Resume(routine);
			}
			foreach (var text in objects.SelectMany(o => o.components.OfType<UI.Text>()))
				if (text.text != text.shown)
					Say(text.gameObject.name + ": " + (text.shown = text.text));
			if (pending != null)
				Load();
		}

		static void Load()
		{
			loadedScene = pending;
			pending = null;
			// Objects from the old scene get no OnDestroy call here, unlike Unity.
			foreach (var o in objects)
				o.destroyed = true;
			objects.Clear();
			routines.Clear();
			building = true;
			scenes[loadedScene]();
			building = false;
			Say("scene: " + loadedScene);
			foreach (var o in objects.ToList())
				if (o.activeInHierarchy)
					foreach (var behaviour in o.Behaviours())
						behaviour.Wake();
		}
	}
}
