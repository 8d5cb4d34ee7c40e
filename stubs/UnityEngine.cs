// Stand-in for the Unity engine (namespace UnityEngine): only the types and members that the game's scripts use.
// It draws nothing: GUI labels, print and Debug.Log go to the console. Engine.Frame is the host's side: it plays one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public struct Matrix4x4 {
		public float m00, m11, m22;
		public static Matrix4x4 Scale(Vector3 v) { return new Matrix4x4 { m00 = v.x, m11 = v.y, m22 = v.z }; }
	}

	public enum FontStyle { Bold }

	public class Object {
		/// <summary>
		/// Tests only for null here; Unity's operator also gives false for a destroyed object.
		/// </summary>
		public static implicit operator bool(Object o) { return (object)o != null; }
	}

	public class Font : Object { }

	public class Texture2D : Object { }

	public class Transform { public Vector3 position; }

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
	}

	public class GUITexture : Component {
		public Rect pixelInset;
		public Texture2D texture;
		public Color color;
		public Rect GetScreenRect() {
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public class GameObject : Object {
		public string name;
		public Transform transform = new Transform();
		List<Component> components = new List<Component>();
		bool active = true;
		public GameObject(string name) { this.name = name; Engine.objects.Add(this); }
		public GUITexture guiTexture { get { return components.OfType<GUITexture>().FirstOrDefault(); } }
		public bool activeInHierarchy { get { return active; } }
		public void SetActive(bool value) { active = value; }
		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.name == name && o.active); }
		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			if (component is MonoBehaviour script) {
				Engine.scripts.Add(script);
				Engine.Send(script, "Awake");
				Engine.Send(script, "OnEnable");
			}
			return component;
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;
		List<IEnumerator> routines = new List<IEnumerator>();
		public static void print(object message) { Debug.Log(message); }
		public void StartCoroutine(string methodName) {
			IEnumerator routine = (IEnumerator)Engine.Send(this, methodName);
			if (routine.MoveNext()) routines.Add(routine);
		}
		internal void Resume() {
			foreach (IEnumerator routine in routines.ToArray())
				if (!(routine.Current is WaitForSeconds wait && wait.until > Time.time) && !routine.MoveNext())
					routines.Remove(routine);
		}
	}

	public class WaitForSeconds {
		internal float until;
		public WaitForSeconds(float seconds) { until = Time.time + seconds; }
	}

	/// <summary>
	/// Plain fields here so tests can set the size; in Unity Screen.width and Screen.height are
	/// read-only.
	/// </summary>
	public static class Screen { public static int width = 1280, height = 480; }

	public static class Time { public static float time { get; internal set; } }

	public static class Debug { public static void Log(object message) { Console.WriteLine(message); } }

	public static class Input {
		internal static Vector2? click;
		public static Vector2 mousePosition { get { return click ?? new Vector2(); } }
		/// <summary>
		/// Only button 0 can read as pressed here, and only in a frame given a click; Unity reports
		/// whichever button went down that frame.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && click != null; }
	}

	public static class PlayerPrefs {
		static Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static int GetInt(string key) { return prefs.TryGetValue(key, out object value) && value is int number ? number : 0; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static string GetString(string key) { return prefs.TryGetValue(key, out object value) && value is string text ? text : ""; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Application {
		public static string loadedLevelName { get; private set; }
		// unloads the current scene: each script's OnDisable runs, then its objects are gone
		public static void LoadLevel(string name) {
			// Unlike Unity, which builds the named scene's saved objects, this creates nothing for
			// the new scene; it only records the name and empties the old one.
			loadedLevelName = name;
			foreach (MonoBehaviour script in Engine.scripts.ToArray()) Engine.Send(script, "OnDisable");
			Engine.scripts.Clear();
			Engine.objects.Clear();
			Engine.shown = "";
		}
	}

	public class GUIStyleState { public Color textColor; }

	public class GUIStyle {
		public int fontSize;
		public FontStyle fontStyle;
		public Font font;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI {
		public static Matrix4x4 matrix;
		internal static List<string> labels = new List<string>();
		/// <summary>
		/// Position and style are ignored here; only the text is kept.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) { labels.Add(text); }
	}

	// The host's side, not Unity's: a frame runs Start once, then Update, the coroutines that are due and OnGUI,
	// with the click if one is given; the labels drawn go to the console when they differ from the last frame's.
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		internal static string shown = "";
		public static void Frame(float seconds, Vector2? click = null) {
			Time.time += seconds;
			Input.click = click;
			Each(script => { if (!script.started) { script.started = true; Send(script, "Start"); } });
			Each(script => Send(script, "Update"));
			Each(script => script.Resume());
			Each(script => Send(script, "OnGUI"));
			Input.click = null;
			string screen = string.Join(Environment.NewLine, GUI.labels);
			if (screen != shown && screen != "") Console.WriteLine(screen);
			shown = screen;
			GUI.labels.Clear();
		}
		static void Each(Action<MonoBehaviour> step) {
			foreach (MonoBehaviour script in scripts.ToArray())
				if (scripts.Contains(script)) step(script);
		}
		internal static object Send(MonoBehaviour script, string method) {
			MethodInfo found = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return found == null ? null : found.Invoke(script, null);
		}
	}
}
