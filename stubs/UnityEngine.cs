// Stand-in for the Unity 4 engine (UnityEngine.dll), which can't be had here: only the members that the game,
// the example and the tests call. It renders nothing and plays no sound: it prints. The host (example, tests)
// drives it through Engine: scenes and prefabs, one frame at a time, and the input of each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2 (0, 0); } }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public override string ToString () { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Quaternion {
		public static Quaternion identity { get { return new Quaternion (); } }
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color (1, 1, 1, 1); } }
		public static Color black { get { return new Color (0, 0, 0, 1); } }
		public override string ToString () { return "(" + r + ", " + g + ", " + b + ", " + a + ")"; }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf {
		public static int Abs (int v) { return Math.Abs (v); }
	}

	public static class Random {
		static System.Random random = new System.Random ();
		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	public static class Debug {
		public static void Log (object message) { Engine.Print ("" + message); }
	}

	public static class Time {
		/// <summary>
		/// Always one thirtieth of a second in this stub, while Unity gives the measured length of
		/// the last frame.
		/// </summary>
		public static float deltaTime { get { return Engine.frameTime; } }
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 480 by 800 in this stub, unlike Unity, which reports the real window, so G.R
		/// and G.newStyle scale by exactly 1 here.
		/// </summary>
		public static int width { get { return 480; } }
		public static int height { get { return 800; } }
	}

	public static class QualitySettings {
		public static int vSyncCount;
	}

	public static class Application {
		public static int targetFrameRate;
		public static void LoadLevel (string name) { Engine.nextScene = name; }
		public static void OpenURL (string url) { Engine.Print ("open URL " + url); }
	}

	public static class Input {
		public static Vector3 mousePosition { get { return Engine.mousePosition; } }
		public static Vector3 acceleration { get { return Engine.acceleration; } }
		public static bool GetMouseButtonDown (int button) { return button == 0 && Engine.mouseDown; }
		public static bool GetMouseButton (int button) { return button == 0 && Engine.mouseHeld; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && Engine.mouseUp; }
		public static bool GetKey (string name) { return Engine.key == name; }
	}

	// Kept in a file, so progress survives a restart: $PLAYERPREFS, else ~/.yokaicatch-prefs; one "key=value" a line.
	public static class PlayerPrefs {
		static Dictionary<string, int> values;

		static string path {
			get {
				return Environment.GetEnvironmentVariable ("PLAYERPREFS")
					?? Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.UserProfile), ".yokaicatch-prefs");
			}
		}

		static Dictionary<string, int> Values () {
			if (values == null) {
				values = new Dictionary<string, int> ();
				if (File.Exists (path)) {
					foreach (string line in File.ReadAllLines (path)) {
						string[] kv = line.Split ('=');
						if (kv.Length == 2) values[kv[0]] = int.Parse (kv[1]);
					}
				}
			}
			return values;
		}

		public static bool HasKey (string key) { return Values ().ContainsKey (key); }
		public static int GetInt (string key) { int v; Values ().TryGetValue (key, out v); return v; }
		/// <summary>
		/// Rewrites the whole file on every call here, whereas Unity holds changes in memory until
		/// PlayerPrefs.Save or quit.
		/// </summary>
		public static void SetInt (string key, int value) {
			Values ()[key] = value;
			File.WriteAllLines (path, values.Select (kv => kv.Key + "=" + kv.Value));
		}
	}

	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object o) { return o != null && !o.destroyed; }

		/// <summary>
		/// Only a GameObject can be copied here, any other Object failing the cast, and the
		/// rotation is ignored; Unity also clones components and assets and applies the rotation.
		/// </summary>
		public static Object Instantiate (Object original) { return Engine.Clone ((GameObject)original, null); }
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			return Engine.Clone ((GameObject)original, position);
		}
		public static void Destroy (Object o) { Destroy (o, 0); }
		public static void Destroy (Object o, float t) {
			if (o != null) Engine.destroys.Add (new KeyValuePair<Object, float> (o, Engine.time + t));
		}
		public static void DontDestroyOnLoad (Object o) { ((GameObject)o).keep = true; }
	}

	public class Sprite : Object {
		public Rect rect;
		// a blank placeholder: the art is missing
		public Sprite (string name, float width = 48, float height = 48) { this.name = name; rect = new Rect (0, 0, width, height); }
	}

	public class TextAsset : Object {
		public string text;
	}

	public class AudioClip : Object {}

	public class GUISkin : Object {}

	public class GUIStyleState {
		public Color textColor;
	}

	public class GUIStyle {
		public int fontSize;
		public bool wordWrap;
		public GUIStyleState normal = new GUIStyleState ();
	}

	public static class GUI {
		/// <summary>
		/// Only records the text for the host here; Unity draws it at position in the given style.
		/// </summary>
		public static void Label (Rect position, string text, GUIStyle style) { Engine.labels.Add (text); }
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal bool active = true, live, keep;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			if (Engine.building != null) Engine.building.Add (this);
		}

		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			active = value;
			if (value && live) Engine.Wake (this);
		}

		public T GetComponent<T> () where T : class {
			foreach (Component c in components) if (c is T) return c as T;
			return null;
		}

		public Component GetComponent (string type) {
			return components.FirstOrDefault (c => c.GetType ().Name == type);
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }
		public Component AddComponent (string type) {
			// Looks only for UnityEngine types in this stub's assembly, so a game script's name
			// gives a null type and CreateInstance throws; Unity's string overload also finds
			// scripts.
			return AddComponent (typeof (Component).Assembly.GetType ("UnityEngine." + type));
		}

		internal Component AddComponent (Type type) {
			Component c = (Component)Activator.CreateInstance (type, true);
			c.go = this;
			components.Add (c);
			BoxCollider2D box = c as BoxCollider2D;
			if (box != null) {
				SpriteRenderer sr = GetComponent<SpriteRenderer> ();
				Sprite s = sr != null && sr.sprite != null ? sr.sprite : new Sprite ("");
				box.size = new Vector2 (s.rect.width, s.rect.height);
			}
			if (live) Engine.Wake (this);
			return c;
		}

		public void SendMessage (string methodName) {
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour> ().ToArray ()) Engine.Call (mb, methodName);
		}

		public static GameObject Find (string name) {
			return Engine.objects.FirstOrDefault (o => o.name == name && !o.destroyed && o.activeInHierarchy);
		}
	}

	public class Component : Object {
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public Renderer renderer { get { return go.renderer; } }
		public Camera camera { get { return go.GetComponent<Camera> (); } }
		public string tag { get { return go.tag; } }
		public T GetComponent<T> () where T : class { return go.GetComponent<T> (); }
	}

	public class Transform : Component, IEnumerable {
		internal Vector3 local;
		internal Transform parentT;
		internal List<Transform> children = new List<Transform> ();

		public Vector3 localPosition { get { return local; } set { local = value; } }
		public Vector3 position {
			get { return parentT == null ? local : parentT.position + local; }
			set { local = parentT == null ? value : value - parentT.position; }
		}
		public Transform parent {
			get { return parentT; }
			// Keeps the local position, so the world position moves, unlike Unity, whose parent
			// setter keeps the world position.
			set {
				if (parentT != null) parentT.children.Remove (this);
				parentT = value;
				if (value != null) value.children.Add (this);
			}
		}
		public Transform FindChild (string name) { return children.FirstOrDefault (c => c.go.name == name); }
		public IEnumerator GetEnumerator () { return children.ToList ().GetEnumerator (); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		public Coroutine StartCoroutine (IEnumerator routine) { return Engine.StartCoroutine (this, routine); }
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Collider2D : Behaviour {}

	public class BoxCollider2D : Collider2D {
		public Vector2 size;
	}

	public struct RaycastHit2D {
		public Collider2D collider;
		public static implicit operator bool (RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D {
		// the live, enabled collider containing the point that is nearest the camera (smallest z)
		public static RaycastHit2D Raycast (Vector2 point, Vector2 direction) {
			RaycastHit2D hit = new RaycastHit2D ();
			float z = float.MaxValue;
			foreach (GameObject o in Engine.objects) {
				if (o.destroyed || !o.activeInHierarchy) continue;
				foreach (BoxCollider2D box in o.components.OfType<BoxCollider2D> ()) {
					Vector3 p = o.transform.position;
					// The box reaches right and down from the object's position, sized in sprite
					// pixels; Unity centres a BoxCollider2D on the position plus offset, in world
					// units.
					if (box.enabled && p.z < z && point.x >= p.x && point.x <= p.x + box.size.x && point.y <= p.y && point.y >= p.y - box.size.y) {
						hit.collider = box;
						z = p.z;
					}
				}
			}
			return hit;
		}
	}

	public class Camera : Behaviour {
		public static Camera main {
			get {
				// Takes the first active object with a Camera, ignoring tags, while Unity returns
				// the enabled camera tagged MainCamera.
				GameObject o = Engine.objects.FirstOrDefault (g => !g.destroyed && g.activeInHierarchy && g.GetComponent<Camera> () != null);
				return o == null ? null : o.GetComponent<Camera> ();
			}
		}
		// the screen is 480 x 800 pixels around the camera's x, y
		public Vector3 ScreenToWorldPoint (Vector3 p) {
			Vector3 c = transform.position;
			// One pixel is one world unit here, whatever the camera's projection and size, which
			// Unity takes into account; a click at (240, 400) lands on the camera's x, y.
			return new Vector3 (p.x - 240 + c.x, p.y - 400 + c.y, p.z + c.z);
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		bool playing;
		public void Play () { playing = true; Engine.Print ("sound: play " + clip.name + (loop ? " (loop)" : "")); }
		public void PlayOneShot (AudioClip c) { playing = true; Engine.Print ("sound: play " + c.name); }
		public void Stop () {
			if (playing) Engine.Print ("sound: stop" + (clip != null ? " " + clip.name : ""));
			playing = false;
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal Coroutine wait;
		internal float until;
		internal int frame;
		internal bool done;
	}

	public static class Resources {
		public static Object Load (string path) {
			Object o;
			Engine.resources.TryGetValue (path, out o);
			return o;
		}

		// TextAsset: a file under Resources; Sprite and AudioClip: blank placeholders named after the path
		public static T Load<T> (string path) where T : Object {
			if (typeof (T) == typeof (TextAsset)) {
				string full = Path.Combine (Engine.resourcePath, path);
				// GetFiles throws if the folder is missing, while Unity's Load gives null for any
				// missing asset.
				string file = Directory.GetFiles (Path.GetDirectoryName (full), Path.GetFileName (full) + ".*").FirstOrDefault ();
				return file == null ? null : new TextAsset { name = path, text = File.ReadAllText (file) } as T;
			}
			// Never null here, even where no asset exists, unlike Unity, which returns null.
			if (typeof (T) == typeof (Sprite)) return new Sprite (path) as T;
			if (typeof (T) == typeof (AudioClip)) return new AudioClip { name = path } as T;
			return Load (path) as T;
		}

		public static T[] LoadAll<T> (string path) where T : Object {
			// Always 500 sprites named path_1 to path_500, whatever is stored; for a T that
			// Sprite[] can't be cast to, null. Unity returns the assets at the path.
			return Enumerable.Range (1, 500).Select (i => new Sprite (path + "_" + i)).ToArray () as T[];
		}
	}

	// The host's side: scenes and prefabs, the frame loop, the life cycle, coroutines and each frame's input.
	public static class Engine {
		public static TextWriter Out = Console.Out;
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		public static Dictionary<string, Object> resources = new Dictionary<string, Object> ();
		internal static string resourcePath = Path.Combine (AppContext.BaseDirectory, "Resources");
		public static bool mouseDown, mouseHeld, mouseUp;
		public static Vector3 mousePosition, acceleration;
		public static string key;
		public static List<string> labels = new List<string> ();
		public static List<GameObject> objects = new List<GameObject> ();
		internal static float time, frameTime = 1f / 30;

		internal static List<GameObject> building;
		internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>> ();
		internal static string nextScene;
		static List<Coroutine> routines = new List<Coroutine> ();
		static int frameCount;

		public static void Print (string line) { Out.WriteLine (line); }

		public static void LoadLevel (string name) {
			nextScene = name;
			EndFrame ();
		}

		public static void Frame () {
			frameCount++;
			time += frameTime;
			List<MonoBehaviour> all = Behaviours ();
			foreach (MonoBehaviour mb in all) {
				if (!mb.started && Alive (mb)) {
					mb.started = true;
					Call (mb, "Start");
				}
			}
			foreach (MonoBehaviour mb in all) if (mb.started && Alive (mb)) Call (mb, "Update");
			foreach (Coroutine c in routines.ToArray ()) Step (c);
			labels.Clear ();
			// Once a frame here; Unity may call OnGUI several times a frame, once for each GUI
			// event.
			foreach (MonoBehaviour mb in Behaviours ()) Call (mb, "OnGUI");
			EndFrame ();
		}

		static List<MonoBehaviour> Behaviours () {
			return objects.SelectMany (o => o.components.OfType<MonoBehaviour> ()).Where (Alive).ToList ();
		}

		static bool Alive (MonoBehaviour mb) {
			return mb.enabled && !mb.destroyed && !mb.go.destroyed && mb.go.activeInHierarchy;
		}

		static void EndFrame () {
			foreach (KeyValuePair<Object, float> d in destroys.ToArray ()) {
				if (d.Value <= time + 0.001f) {
					destroys.Remove (d);
					Kill (d.Key);
				}
			}
			if (nextScene == null) return;
			string scene = nextScene;
			nextScene = null;
			foreach (GameObject o in objects.ToArray ()) if (o.transform.parent == null && !o.keep) Kill (o);
			Print ("scene: " + scene);
			if (!scenes.ContainsKey (scene)) throw new ArgumentException ("no scene named " + scene);
			foreach (GameObject o in Make (scenes[scene])) Wake (o);
		}

		// the objects that create() makes, live
		static List<GameObject> Make (Action create) {
			building = new List<GameObject> ();
			create ();
			List<GameObject> made = building;
			building = null;
			foreach (GameObject o in made) o.live = true;
			objects.AddRange (made);
			return made;
		}

		static void Kill (Object o) {
			Component c = o as Component;
			if (c != null) {
				c.go.components.Remove (c);
				c.destroyed = true;
				return;
			}
			GameObject g = (GameObject)o;
			foreach (Transform child in g.transform.children.ToArray ()) Kill (child.go);
			g.transform.parent = null;
			g.destroyed = true;
			objects.Remove (g);
		}

		// Awake, for each behaviour of an active object that hasn't had it
		internal static void Wake (GameObject o) {
			if (!o.activeInHierarchy) return;
			foreach (MonoBehaviour mb in o.components.OfType<MonoBehaviour> ().ToArray ()) {
				if (!mb.awoken) {
					mb.awoken = true;
					Call (mb, "Awake");
				}
			}
			foreach (Transform child in o.transform.children.ToArray ()) Wake (child.go);
		}

		internal static void Call (MonoBehaviour mb, string method) {
			MethodInfo m = mb.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m == null) return;
			try {
				m.Invoke (mb, null);
			} catch (TargetInvocationException e) {
				Error (e.InnerException);
			}
		}

		static void Error (Exception e) {
			Print ("error: " + e.GetType ().Name + ": " + e.Message + " " + (e.StackTrace ?? "").Split ('\n')[0].Trim ());
		}

		// a copy of the whole tree, its components' fields as they are now, references inside the tree pointed at the copies
		internal static GameObject Clone (GameObject original, Vector3? position) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			GameObject copy = null;
			Make (() => copy = CopyTree (original, null, map));
			copy.name = original.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (!(pair.Key is Component) || pair.Key is Transform) continue;
				for (Type t = pair.Key.GetType (); t != typeof (Component); t = t.BaseType) {
					if (t == typeof (MonoBehaviour)) continue;
					foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						f.SetValue (pair.Value, Remap (f.GetValue (pair.Key), map));
					}
				}
			}
			if (position.HasValue) copy.transform.position = position.Value;
			Wake (copy);
			return copy;
		}

		static GameObject CopyTree (GameObject src, Transform parent, Dictionary<Object, Object> map) {
			GameObject dst = new GameObject (src.name);
			dst.tag = src.tag;
			dst.active = src.active;
			dst.transform.parent = parent;
			dst.transform.local = src.transform.local;
			map[src] = dst;
			map[src.transform] = dst.transform;
			foreach (Component c in src.components) {
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance (c.GetType (), true);
				n.go = dst;
				dst.components.Add (n);
				map[c] = n;
			}
			foreach (Transform child in src.transform.children) CopyTree (child.go, dst.transform, map);
			return dst;
		}

		static object Remap (object value, Dictionary<Object, Object> map) {
			Object o = value as Object;
			if (o != null && map.ContainsKey (o)) return map[o];
			Array a = value as Array;
			if (a == null) return value;
			Array b = (Array)a.Clone ();
			for (int i = 0; i < b.Length; i++) b.SetValue (Remap (a.GetValue (i), map), i);
			return b;
		}

		// runs the body at once up to its first yield; then one step a frame once what it waits for is over
		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine) {
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			routines.Add (c);
			Advance (c);
			return c;
		}

		static void Step (Coroutine c) {
			if (c.owner.destroyed || c.owner.go.destroyed) {
				routines.Remove (c);
			} else if (c.frame < frameCount && time + 0.001f >= c.until && (c.wait == null || c.wait.done)) {
				Advance (c);
			}
		}

		static void Advance (Coroutine c) {
			bool more = false;
			try {
				more = c.routine.MoveNext ();
			} catch (Exception e) {
				Error (e);
			}
			if (!more) {
				c.done = true;
				routines.Remove (c);
				return;
			}
			object w = c.routine.Current;
			c.frame = frameCount;
			c.wait = w as Coroutine;
			c.until = w is WaitForSeconds ? time + ((WaitForSeconds)w).seconds : 0;
		}
	}
}
