// A plain stand-in for the Unity engine, not Unity: only the members the game's scripts call,
// plus the frame loop and what a scene built in code needs. Nothing is drawn or heard.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Ray { public Vector3 origin; }

	public struct RaycastHit { public Collider collider; }

	public class Object {
		public string name;

		public static Object Instantiate (Object original)
		{
			GameObject source = (GameObject)original;
			GameObject copy = (GameObject)source.MemberwiseClone();
			Dictionary<object, object> copies = new Dictionary<object, object> { [source] = copy };
			copy.components = source.components.Select(c => copies[c] = c.MemberwiseClone()).Cast<Component>().ToList();
			// Fields that pointed at the original's object or components point at the copy's.
			foreach(Component c in copy.components)
			{
				c.gameObject = copy;
				if(c is MonoBehaviour b) b.started = false;
				foreach(FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					object v = f.GetValue(c);
					if(v != null && copies.ContainsKey(v)) f.SetValue(c, copies[v]);
				}
			}
			Engine.objects.Add(copy);
			return copy;
		}

		/// <summary>
		/// Only a GameObject can be destroyed here. Unity's Destroy also removes a single
		/// component, but this cast throws on one.
		/// </summary>
		public static void Destroy (Object obj) { Engine.destroyed.Add((GameObject)obj); }
	}

	public class GameObject : Object {
		public List<Component> components = new List<Component>();
		public bool activeSelf = true;

		public GameObject (string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T> () { return components.OfType<T>().FirstOrDefault(); }
		public Transform transform { get { return GetComponent<Transform>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public void SetActive (bool value) { activeSelf = value; }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
	}

	public class Transform : Component {
		public Vector3 position, localScale = new Vector3(1, 1, 1);

		public void Translate (float x, float y, float z) { position = new Vector3(position.x + x, position.y + y, position.z + z); }
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public static void print (object message) { System.Console.WriteLine(message); }
	}

	public class Collider : Component {}
	public class Texture2D : Object {}
	public class Material { public Texture2D mainTexture; }
	public class Renderer : Component { public Material material = new Material(); }
	public class GUIText : Component { public string text; public int fontSize; }
	public class AudioClip : Object { public float length; }

	public class AudioSource : Component {
		public AudioClip clip;
		public float pitch = 1f;
		float end;

		public bool isPlaying { get { return Engine.time < end; } }
		public void Play () { end = Engine.time + clip.length / pitch; }
	}

	public class Camera : Component {
		public float orthographicSize = 5f;

		/// <summary>
		/// Takes the first active object that has a Camera, where Unity picks the enabled camera
		/// tagged MainCamera.
		/// </summary>
		public static Camera main { get { return Engine.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }

		public Ray ScreenPointToRay (Vector3 p)
		{
			Vector3 c = transform.position;
			float height = orthographicSize * 2f, width = height * Screen.width / Screen.height;
			return new Ray { origin = new Vector3(c.x + (p.x / Screen.width - 0.5f) * width, c.y + (p.y / Screen.height - 0.5f) * height, c.z) };
		}
	}

	public static class Physics {
		public static bool Raycast (Ray ray, out RaycastHit hit)
		{
			Vector3 p = ray.origin;
			// Only tests whether the ray's origin lies inside a collider's x-y box sized by
			// localScale, nearest z first. Unity casts along the ray's direction against the
			// collider's real shape.
			hit = new RaycastHit { collider = Engine.objects.Where(o => o.activeSelf && o.transform.position.z >= p.z).OrderBy(o => o.transform.position.z)
				.Select(o => o.GetComponent<Collider>()).FirstOrDefault(c => c != null && Holds(c.transform, p)) };
			return hit.collider != null;
		}

		static bool Holds (Transform t, Vector3 p) { return 2 * System.Math.Abs(p.x - t.position.x) <= t.localScale.x && 2 * System.Math.Abs(p.y - t.position.y) <= t.localScale.y; }
	}

	public static class Screen { public static int width = 960, height = 540; }
	public static class Time { public static float deltaTime; }

	public static class Input {
		public static Vector3 mousePosition;
		internal static bool clicked;

		public static bool GetMouseButtonDown (int button) { return button == 0 && clicked; }
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static float Range (float min, float max) { return System.Math.Min(max, min + (max - min) * random.Next(0x1000001) / 0x1000000); }
		public static int Range (int min, int max) { return random.Next(min, max); }
	}

	public static class PlayerPrefs {
		public static string file = "sugoi-prefs.txt";
		static Dictionary<string, int> prefs;

		static Dictionary<string, int> Prefs { get {
			return prefs ??= File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(l => l[0], l => int.Parse(l[1])) : new Dictionary<string, int>();
		} }

		public static bool HasKey (string key) { return Prefs.ContainsKey(key); }
		public static int GetInt (string key) { return Prefs.GetValueOrDefault(key); }
		public static void SetInt (string key, int value) { Prefs[key] = value; }
		public static void Save () { File.WriteAllLines(file, Prefs.Select(p => p.Key + "=" + p.Value)); }
	}

	public static class Application {
		public static void LoadLevel (string name) { Engine.level = name; }
	}

	// The editor's part: the scenes by name, the objects of the open one, and its frames.
	public static class Engine {
		public const float step = 0.02f;
		public static Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<GameObject> destroyed = new List<GameObject>();
		internal static string level;
		internal static float time;

		public static void Load (string name)
		{
			objects.Clear();
			level = null;
			scenes[name]();
		}

		public static void Frame (bool click = false)
		{
			// Every frame lasts exactly 0.02 s, and only Start and Update are called. In Unity
			// deltaTime varies, and Awake, OnEnable and other messages are sent too.
			Time.deltaTime = step;
			Input.clicked = click;
			List<MonoBehaviour> scripts = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			foreach(MonoBehaviour s in scripts)
			{
				if(!s.started && s.gameObject.activeSelf)
				{
					s.started = true;
					Call(s, "Start");
				}
			}
			foreach(MonoBehaviour s in scripts)
			{
				if(s.started && s.gameObject.activeSelf) Call(s, "Update");
			}
			objects.RemoveAll(destroyed.Contains);
			destroyed.Clear();
			time += step;
			if(level != null) Load(level);
		}

		public static void Click (float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			Frame(true);
		}

		public static void Run (float seconds)
		{
			for(int i = 0; i < seconds / step; i++) Frame();
		}

		static void Call (MonoBehaviour script, string method)
		{
			script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, null);
		}
	}
}
