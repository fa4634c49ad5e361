// Stands in for the Unity engine: a plain stand-in, not a rebuild. It holds only what src/ calls and
// what host/ and the iTween replacement need, runs frame steps of 0.02 s on a simulated clock, and
// draws nothing; the physics is not rebuilt (host/ sends the trigger and collision messages).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string name { get { return gameObject.name; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Resume(new Engine.Routine { owner = this, routine = routine });
		}

		public void StopCoroutine(IEnumerator routine)
		{
			Engine.routines.RemoveAll(r => r.routine == routine);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class GameObject
	{
		public string name;
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; private set; }
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public void SetActive(bool value)
		{
			// Only the flag changes and no OnEnable or OnDisable is sent, while Unity sends them.
			activeSelf = value;
		}

		public T GetComponent<T>() where T : class
		{
			return components.Find(c => c is T) as T;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public void SendMessage(string methodName)
		{
			if (!Engine.Send(this, methodName))
			{
				Debug.Log("SendMessage " + methodName + " has no receiver on " + name);
			}
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.Find(o => o.activeSelf && o.name == name);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		/// <summary>
		/// Angles are kept as set, so they can be negative or past 360, while Unity's eulerAngles
		/// reads back within 0 to 360.
		/// </summary>
		public Vector3 eulerAngles;
		public Vector3 localScale = new Vector3(1, 1, 1);
		/// <summary>
		/// Transform has no parent here: localPosition is the same field as position, while in
		/// Unity it is relative to the parent.
		/// </summary>
		public Vector3 localPosition { get { return position; } set { position = value; } }
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
	}

	public class Collision
	{
		public GameObject gameObject { get; private set; }

		internal Collision(GameObject other)
		{
			gameObject = other;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString()
		{
			return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf
	{
		public static int FloorToInt(float f)
		{
			return (int)Math.Floor(f);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			// Writes to standard output, which the tests capture, rather than to Unity's log.
			Console.WriteLine(message);
		}
	}

	public class HideInInspector : Attribute
	{
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory and Engine.Start clears them, while Unity's PlayerPrefs
		/// persist between runs.
		/// </summary>
		internal static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			int value;
			return ints.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public enum ScreenOrientation { LandscapeLeft }

	public static class Screen
	{
		public static ScreenOrientation orientation;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static KeyCode? held;

		public static bool GetKey(KeyCode key)
		{
			return held == key;
		}
	}

	public class AsyncOperation
	{
		public bool isDone;
		public float progress;
		internal string scene;
	}

	public static class Application
	{
		public static void LoadLevel(string name)
		{
			Engine.pending = name;
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			return Engine.loading = new AsyncOperation { scene = name };
		}

		public static void Quit()
		{
			Console.WriteLine("quit");
			Engine.quit = true;
		}
	}

	/// <summary>
	/// The engine's loop: the loaded scene's objects, the frame step, coroutines and scene loads.
	/// </summary>
	internal static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public double wake;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Routine> routines = new List<Routine>();
		internal static string pending;
		internal static AsyncOperation loading;
		internal static bool quit;
		static double time;
		static Action<string> builder;

		internal static void Start(Action<string> sceneBuilder, string scene)
		{
			builder = sceneBuilder;
			PlayerPrefs.ints.Clear();
			Time.timeScale = 1;
			AudioListener.pause = false;
			quit = false;
			time = 0;
			Load(scene);
		}

		static void Load(string scene)
		{
			objects = new List<GameObject>();
			routines.Clear();
			pending = null;
			loading = null;
			Console.WriteLine("scene " + scene);
			builder(scene);
		}

		internal static void Step()
		{
			// Every frame lasts 0.02 s times timeScale, while Unity's deltaTime follows real frame
			// times.
			Time.deltaTime = 0.02f * Time.timeScale;
			time += Time.deltaTime;
			if (loading != null && (loading.progress = Math.Min(1f, loading.progress + 0.02f)) >= 1f)
			{
				loading.isDone = true;
				pending = loading.scene;
			}
			List<MonoBehaviour> scripts = objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour script in scripts.FindAll(s => !s.started))
			{
				script.started = true;
				Call(script, "Start");
			}
			foreach (MonoBehaviour script in scripts)
			{
				if (script.enabled && script.gameObject.activeSelf)
				{
					Call(script, "Update");
				}
			}
			foreach (Routine r in routines.ToArray())
			{
				if (!r.owner.gameObject.activeSelf)
				{
					routines.Remove(r);
				}
				else if (routines.Contains(r) && time >= r.wake - 0.0001)
				{
					Resume(r);
				}
			}
			if (pending != null)
			{
				Load(pending);
			}
		}

		/// <summary>
		/// Runs the routine up to its next yield; WaitForSeconds counts scaled game time.
		/// </summary>
		internal static void Resume(Routine r)
		{
			if (!r.routine.MoveNext())
			{
				routines.Remove(r);
				return;
			}
			WaitForSeconds wait = r.routine.Current as WaitForSeconds;
			r.wake = time + (wait == null ? 0 : wait.seconds);
			if (!routines.Contains(r))
			{
				routines.Add(r);
			}
		}

		/// <summary>
		/// Calls the method on every component of the object that has it; returns whether any has.
		/// </summary>
		internal static bool Send(GameObject o, string method, params object[] args)
		{
			bool found = false;
			foreach (Component component in o.components.ToArray())
			{
				found |= Call(component, method, args);
			}
			return found;
		}

		/// <summary>
		/// Calls a message method by name, public or private; one returning IEnumerator runs as a
		/// coroutine. Returns whether the component has the method.
		/// </summary>
		internal static bool Call(Component component, string method, params object[] args)
		{
			MethodInfo m = component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
			{
				return false;
			}
			IEnumerator routine = m.Invoke(component, args) as IEnumerator;
			if (routine != null)
			{
				((MonoBehaviour)component).StartCoroutine(routine);
			}
			return true;
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public Color color;
	}
}
