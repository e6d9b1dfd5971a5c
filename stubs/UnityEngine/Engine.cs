// A stand-in for the Unity engine: the frame loop that the host drives, and time, screen, input,
// the application, saved preferences and resources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// The frame loop. Each frame: Awake for new objects, Start before the first update, FixedUpdate
	/// with its physics step, Update, the cameras' OnRenderImage, OnGUI, then the due Invokes and the
	/// Destroys; a level asked for by Application.LoadLevel is handed to LoadLevel last.
	/// </summary>
	public static class Engine
	{
		internal class Pending
		{
			public MonoBehaviour behaviour;
			public string method;
			public float due, rate;
		}

		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<Object> destroys = new List<Object>();
		internal static List<Pending> invokes = new List<Pending>();
		internal static int nextLevel = -1;

		/// <summary>Builds a level's scene; the host sets it.</summary>
		public static Action<int> LoadLevel;
		public static int level;
		public static bool quit;
		/// <summary>Sounds, animations and drawing asked for, as the host prints them.</summary>
		public static List<string> log = new List<string>();

		/// <summary>Makes a template (a prefab): it lies outside the scene and does not run.</summary>
		public static GameObject Prefab(string name)
		{
			GameObject g = new GameObject(name);
			roots.Remove(g);
			return g;
		}

		/// <summary>Every object of the scene, parents first.</summary>
		public static IEnumerable<GameObject> Live()
		{
			return roots.ToArray().SelectMany(r => r.Tree());
		}

		public static IEnumerable<T> All<T>() where T : Component
		{
			return Live().SelectMany(g => g.components).OfType<T>().ToArray();
		}

		internal static void Awake(GameObject root)
		{
			foreach (MonoBehaviour b in root.GetComponentsInChildren<MonoBehaviour>().Where(b => !b.awoken))
			{
				b.awoken = true;
				b.Call("Awake");
			}
		}

		/// <summary>Unloads the scene and builds the level.</summary>
		public static void Load(int index)
		{
			foreach (GameObject r in roots.ToArray()) Remove(r);
			invokes.Clear();
			level = index;
			LoadLevel(index);
		}

		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (GameObject r in roots.ToArray()) Awake(r);
			MonoBehaviour[] behaviours = All<MonoBehaviour>().ToArray();
			foreach (MonoBehaviour b in behaviours.Where(b => !b.started))
			{
				b.started = true;
				b.Call("Start");
			}
			Each(behaviours, "FixedUpdate");
			foreach (Rigidbody body in All<Rigidbody>()) body.Step(deltaTime);
			Each(behaviours, "Update");
			foreach (Camera cam in All<Camera>())
				foreach (MonoBehaviour b in cam.gameObject.components.OfType<MonoBehaviour>())
					b.Call("OnRenderImage", cam.targetTexture, null);
			GUI.list.Clear();
			Each(behaviours, "OnGUI");
			foreach (Pending p in invokes.Where(p => p.due <= Time.time).ToArray())
			{
				if (p.behaviour == null) { invokes.Remove(p); continue; }
				p.behaviour.Call(p.method);
				if (p.rate > 0) p.due += p.rate;
				else invokes.Remove(p);
			}
			for (int i = 0; i < destroys.Count; i++) Remove(destroys[i]);
			destroys.Clear();
			invokes.RemoveAll(p => p.behaviour == null);
			if (nextLevel >= 0)
			{
				int next = nextLevel;
				nextLevel = -1;
				Load(next);
			}
		}

		private static void Each(MonoBehaviour[] behaviours, string method)
		{
			foreach (MonoBehaviour b in behaviours)
				if (b != null && b.gameObject != null) b.Call(method);
		}

		/// <summary>
		/// Destroys an object with all below it, one component or an asset, calling OnDisable and
		/// OnDestroy.
		/// </summary>
		private static void Remove(Object o)
		{
			if (o == null) return;
			GameObject g = o as GameObject;
			if (g == null)
			{
				Component c = o as Component;
				o.destroyed = true;
				if (c == null) return;
				if (c is MonoBehaviour) { ((MonoBehaviour)c).Call("OnDisable"); ((MonoBehaviour)c).Call("OnDestroy"); }
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (GameObject part in g.Tree().ToArray())
			{
				foreach (MonoBehaviour b in part.components.OfType<MonoBehaviour>().ToArray()) { b.Call("OnDisable"); b.Call("OnDestroy"); }
				part.destroyed = true;
				foreach (Component c in part.components) c.destroyed = true;
			}
			if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
			roots.Remove(g);
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
	}

	public static class Screen
	{
		public static int width = 480;
		public static int height = 320;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	public enum SystemLanguage { English, Unknown }

	public static class Application
	{
		/// <summary>Loads the level at the end of the frame.</summary>
		public static void LoadLevel(int index) { Engine.nextLevel = index; }

		public static void Quit() { Engine.quit = true; }

		/// <summary>From the process's UI culture, which LANG sets.</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "en" ? SystemLanguage.English : SystemLanguage.Unknown;
			}
		}
	}

	public enum iPhoneScreenOrientation { LandscapeLeft }

	public static class iPhoneSettings
	{
		public static iPhoneScreenOrientation screenOrientation;
		public static bool screenCanDarken = true;
	}

	public enum KeyCode { None, Escape }

	public struct Touch
	{
		public Vector2 position;
	}

	/// <summary>The input of one frame, as the host sets it.</summary>
	public static class Input
	{
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 acceleration;
		public static Touch[] touches = new Touch[0];
		/// <summary>Mouse point in GUI space, from the top left.</summary>
		public static Vector2 mouse;
		public static bool mouseDown, mouseUp;
		public static KeyCode keyUp;

		public static float GetAxis(string axisName)
		{
			float v;
			return axes.TryGetValue(axisName, out v) ? v : 0f;
		}

		public static int touchCount { get { return touches.Length; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetKeyUp(KeyCode key) { return key == keyUp; }
	}

	/// <summary>Kept in a file, so that they stay between runs.</summary>
	public static class PlayerPrefs
	{
		public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

		private static Dictionary<string, string> Read()
		{
			Dictionary<string, string> d = new Dictionary<string, string>();
			if (File.Exists(path))
				foreach (string line in File.ReadAllLines(path))
				{
					int tab = line.IndexOf('\t');
					if (tab > 0) d[line.Substring(0, tab)] = line.Substring(tab + 1);
				}
			return d;
		}

		private static void Set(string key, string value)
		{
			Dictionary<string, string> d = Read();
			d[key] = value;
			File.WriteAllLines(path, d.Select(p => p.Key + "\t" + p.Value));
		}

		public static string GetString(string key)
		{
			string v;
			return Read().TryGetValue(key, out v) ? v : string.Empty;
		}

		public static float GetFloat(string key)
		{
			float f;
			return float.TryParse(GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0f;
		}

		public static void SetString(string key, string value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
	}

	/// <summary>Loads from the Resources folder beside the program: a .png is a texture, a .guiskin a skin.</summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (File.Exists(file + ".png")) return new Texture2D { name = path };
			if (File.Exists(file + ".guiskin")) return new GUISkin(path, File.ReadAllLines(file + ".guiskin"));
			return null;
		}
	}
}
