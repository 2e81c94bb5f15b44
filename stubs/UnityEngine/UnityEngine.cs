// Plain stand-in of the Unity engine API: only what MultiPallet's scripts call. No physics, collision detection or rendering;
// a host (example/) runs the frame loop and sends the messages.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public class Object {

		public string name;
		bool destroyed;

		//the running level's objects, and those destroyed in this frame
		public static List<GameObject> scene = new List<GameObject> ();
		static List<Object> doomed = new List<Object> ();

		//an Object tests false when null or destroyed
		public static implicit operator bool (Object o) {
			return o is not null && !o.destroyed;
		}

		//copies the original's whole GameObject into the running level
		public static Object Instantiate (Object original) {
			GameObject from = ((Component)original).gameObject;
			GameObject copy = (GameObject)from.MemberwiseClone ();
			copy.components = new List<Component> ();
			foreach (Component c in from.components) {
				Component k = (Component)c.MemberwiseClone ();
				k.gameObject = copy;
				copy.components.Add (k);
			}
			scene.Add (copy);
			return copy.components [from.components.IndexOf ((Component)original)];
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			Component copy = (Component)Instantiate (original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		//takes effect at the end of the frame (EndFrame)
		public static void Destroy (Object o) {
			if (o)
				doomed.Add (o);
		}

		public static void EndFrame () {
			foreach (Object o in doomed) {
				o.destroyed = true;
				if (o is GameObject g) {
					scene.Remove (g);
					g.components.ForEach (c => c.destroyed = true);
				}
			}
			doomed.Clear ();
		}

		//ends the level: every object goes
		public static void Clear () {
			doomed.AddRange (scene);
			EndFrame ();
		}
	}

	public class GameObject : Object {

		public string tag = "Untagged";
		public List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform> ();
		}

		public Transform transform { get { return GetComponent<Transform> (); } }

		public T AddComponent<T> () where T : Component, new() {
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T> ().FirstOrDefault ();
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) {
			return scene.FirstOrDefault (g => g.tag == tag);
		}
	}

	public class Component : Object {

		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.GetComponent<Renderer> (); } }
		public Collider collider { get { return gameObject.GetComponent<Collider> (); } }
		public Rigidbody rigidbody { get { return gameObject.GetComponent<Rigidbody> (); } }
		public string tag { get { return gameObject.tag; } }
	}

	public class MonoBehaviour : Component {

		public static void print (object message) {
			System.Console.WriteLine (message);
		}
	}

	public class Transform : Component {

		public Vector3 position;
		public Quaternion rotation;
		public Transform parent;

		//rotations stay the identity here, so local moves are world moves
		public void Translate (Vector3 translation) {
			position = position + translation;
		}

		public int GetChildCount () {
			return scene.Count (g => g.transform.parent == this);
		}
	}

	public class Rigidbody : Component {

		public Vector3 velocity;
		public float mass = 1;
		public bool isKinematic;

		public Vector3 position {
			get { return transform.position; }
			set { transform.position = value; }
		}

		//Unity's default force mode: velocity changes by force x fixedDeltaTime / mass
		public void AddForce (float x, float y, float z) {
			if (!isKinematic)
				velocity = velocity + new Vector3 (x, y, z) * (Time.fixedDeltaTime / mass);
		}

		public void AddRelativeForce (float x, float y, float z) {
			AddForce (x, y, z);
		}
	}

	public class Renderer : Component {
		public Material material;
		public Bounds bounds;
	}

	public class Collider : Component {
	}

	//orthographic: orthographicSize is half the view's height in world units
	public class Camera : Component {

		public float orthographicSize = 10;

		public static Camera main {
			// Takes the first camera in the scene whatever its tag, unlike Unity, which wants the
			// MainCamera tag.
			get { return scene.Select (g => g.GetComponent<Camera> ()).FirstOrDefault (c => c != null); }
		}

		public Vector3 ScreenToWorldPoint (Vector3 p) {
			return new Vector3 (transform.position.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * Screen.width / Screen.height,
			                    transform.position.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, p.z);
		}
	}

	public class Material : Object {
	}

	public class GUISkin : Object {
	}

	public class Collision {
		public ContactPoint[] contacts;
	}

	public struct ContactPoint {
		public Collider thisCollider, otherCollider;
		public Vector3 point;
	}

	public struct Bounds {
		public Vector3 size;
	}

	public struct Vector3 {

		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x; this.y = y; this.z = z;
		}

		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }
		public static Vector3 down { get { return new Vector3 (0, -1, 0); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public override string ToString () {
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public struct Quaternion {
	}

	public struct Rect {
		/// <summary>
		/// The arguments are ignored here, while Unity's Rect keeps them.
		/// </summary>
		public Rect (float x, float y, float width, float height) {
		}
	}

	public struct Color {
		public static Color white;
	}

	public static class Screen {
		public static int width = 800, height = 600;
	}

	public enum KeyCode { P }

	//the host sets the axis and the key pressed in this frame
	public static class Input {

		public static float axis;
		public static string key;

		/// <summary>
		/// An axis name other than Horizontal gives 0 here, unlike Unity, which throws for an axis
		/// that is not set up.
		/// </summary>
		public static float GetAxis (string axisName) {
			return axisName == "Horizontal" ? axis : 0;
		}

		public static bool GetKeyDown (string name) {
			return name == key;
		}

		public static bool GetKeyDown (KeyCode code) {
			return GetKeyDown (code.ToString ().ToLower ());
		}
	}

	public static class Time {

		public static float timeScale = 1, fixedDeltaTime = 0.02f, unscaledDeltaTime = 0.02f;

		public static float deltaTime { get { return unscaledDeltaTime * timeScale; } }
	}

	public static class Random {

		static System.Random random = new System.Random ();

		//the maximum is excluded
		public static int Range (int min, int max) {
			return random.Next (min, max);
		}
	}

	public static class Application {

		public static string loadedLevelName;
		public static int levelToLoad = -1;
		public static bool quit;

		//takes effect at the end of the frame
		public static void LoadLevel (int index) {
			levelToLoad = index;
		}

		public static void Quit () {
			quit = true;
		}
	}

	//kept in one plain text file in the working directory: a key, a tab and its value a line
	public static class PlayerPrefs {

		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> All () {
			if (prefs == null) {
				prefs = new Dictionary<string, string> ();
				if (File.Exists (file))
					foreach (string line in File.ReadAllLines (file))
						prefs [line.Split ('\t') [0]] = line.Substring (line.IndexOf ('\t') + 1);
			}
			return prefs;
		}

		public static bool HasKey (string key) {
			return All ().ContainsKey (key);
		}

		public static string GetString (string key) {
			return HasKey (key) ? prefs [key] : "";
		}

		public static int GetInt (string key) {
			int value;
			int.TryParse (GetString (key), out value);
			return value;
		}

		/// <summary>
		/// Writes the file on every set, whereas Unity keeps changes in memory until
		/// PlayerPrefs.Save or quit.
		/// </summary>
		public static void SetString (string key, string value) {
			All () [key] = value;
			File.WriteAllLines (file, prefs.Select (p => p.Key + "\t" + p.Value));
		}

		public static void SetInt (string key, int value) {
			SetString (key, value.ToString ());
		}
	}

	//what OnGUI draws in a frame is kept as text in drawn; the host sets the button clicked and the text typed for a frame
	public static class GUI {

		public static GUISkin skin;
		public static Color contentColor;
		public static List<string> drawn = new List<string> ();
		public static string clicked, typed;
		public static int typedField, fields;

		public static void Label (Rect position, string text) {
			drawn.Add (text);
		}

		public static string TextField (Rect position, string text, int maxLength) {
			if (++fields == typedField)
				text = typed;
			if (text.Length > maxLength)
				text = text.Substring (0, maxLength);
			drawn.Add ("[" + fields + "] " + text);
			return text;
		}

		public static bool Button (Rect position, string text) {
			drawn.Add ("<" + text + ">");
			return text == clicked;
		}
	}
}
