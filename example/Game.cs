// MultiPallet's start: does Unity's part. It builds the six levels, runs the frame loop, and takes the player's input and
// the physics events as typed commands, one a line (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public class Game {

	/// <summary>
	/// The index is the level number Load and Application.LoadLevel take; indexes 2 to 4 get the
	/// same play field, and only the name set here tells them apart.
	/// </summary>
	static readonly string[] levels = { "MainMenu", "PlayerDetails", "Level1", "Level2", "Level3", "Profile" };
	/// <summary>
	/// Behaviours that have had Start; Update and OnGUI go only to these, and Load empties it so a
	/// new level's behaviours start again.
	/// </summary>
	HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour> ();
	/// <summary>
	/// Rendered objects found inside the camera's view; OnBecameInvisible goes only to one that
	/// leaves after it was seen, so an object made off-screen gets none.
	/// </summary>
	HashSet<GameObject> seen = new HashSet<GameObject> ();

	/// <summary>
	/// Stops when input ends, when the line quit is typed, or when a Quit call during a frame has
	/// set Application.quit.
	/// </summary>
	public static void Main () {
		Game game = new Game ();
		string line;
		game.Show ();
		while (!Application.quit && (line = Console.ReadLine ()) != null && line != "quit")
			game.Do (line);
	}

	public Game () {
		// These statics outlive a Game, so each new Game starts at normal time speed with no axis
		// held.
		Application.quit = false;
		Time.timeScale = 1;
		Input.axis = 0;
		Load (0);
		Frame (null);
	}

	/// <summary>
	/// An object made with live false stays out of the scene, so Frame, Behaviours and the tag
	/// searches never see it; copies made by Object.Instantiate join the scene.
	/// </summary>
	static GameObject Make (string name, string tag, bool live) {
		GameObject g = new GameObject (name) { tag = tag };
		if (live)
			Object.scene.Add (g);
		return g;
	}

	static Material[] Materials (string name) {
		return new[] { new Material { name = name + "-first" }, new Material { name = name + "-second" } };
	}

	/// <summary>
	/// Object.Clear destroys every scene object at once, and levelToLoad goes back to -1 so Frame
	/// does not load the level again. Example: Load (3) names the level Level2 and builds the play
	/// field.
	/// </summary>
	void Load (int level) {
		Object.Clear ();
		started.Clear ();
		seen.Clear ();
		Application.loadedLevelName = levels [level];
		Application.levelToLoad = -1;
		if (level == 0)
			Make ("Menu", "Untagged", true).AddComponent<MainMenuScript> ();
		else if (level == 1)
			Make ("Details", "Untagged", true).AddComponent<DetailsScript> ().skin = new GUISkin ();
		else if (level == 5)
			Make ("Profile", "Untagged", true).AddComponent<MyProfileScript> ();
		else {
			// The camera stays at the origin, so with orthographicSize 10 and an 800 by 600 screen
			// the view Frame tests runs from (-13.33, -10) to (13.33, 10).
			Make ("Camera", "MainCamera", true).AddComponent<Camera> ();

			// Ball, bomb and brick stay out of the scene; hit, bounce and lose look for a
			// Ball-tagged object in the scene, so they work only once a copy is there.
			GameObject ball = Make ("Ball", "Ball", false);
			ball.AddComponent<Rigidbody> ().isKinematic = true;
			ball.AddComponent<Collider> ();
			ball.AddComponent<Renderer> ();
			ball.AddComponent<BallController> ().materialList = Materials ("ball");

			GameObject bomb = Make ("Bomb", "Untagged", false);
			bomb.AddComponent<Renderer> ();
			bomb.AddComponent<Collider> ();
			bomb.AddComponent<BombController> ();

			GameObject brick = Make ("Brick", "Untagged", false);
			brick.AddComponent<Collider> ();
			BrickScript script = brick.AddComponent<BrickScript> ();
			script.materialList = Materials ("brick");
			script.bomb = bomb.AddComponent<Rigidbody> ();
			brick.AddComponent<Renderer> ().material = script.materialList [0];

			GameObject pallet = Make ("Pallet", "pallet", true);
			pallet.AddComponent<Renderer> ().bounds.size = new Vector3 (3, 0.5f, 1);
			pallet.AddComponent<Collider> ();
			pallet.AddComponent<PalletController> ().ball = ball.GetComponent<Rigidbody> ();

			Make ("Bricks", "Untagged", true).AddComponent<BrickGenerator> ().brick = brick.AddComponent<Rigidbody> ();
			// At y -11, just below the view's lower edge at -10.
			Make ("DeathField", "Untagged", true).AddComponent<DeathFieldScript> ().transform.position = new Vector3 (0, -11, 5);
			for (int i = 1; i <= 3; i++)
				Make ("Live" + i, "Live" + i, true);
		}
	}

	//one frame: the physics events, Start, Update, OnGUI, then the end of the frame
	void Frame (Action physics) {
		if (physics != null)
			physics ();
		// OnGUI rebuilds drawn each frame, and TextField numbers the fields from 1 again.
		GUI.drawn.Clear ();
		GUI.fields = 0;
		//Start, also for behaviours that a Start creates
		List<MonoBehaviour> fresh;
		// Repeats until no unstarted behaviour is left, so behaviours a Start creates also start
		// in this frame; one created in Update or OnGUI starts in the next.
		while ((fresh = Behaviours ().Where (b => !started.Contains (b)).ToList ()).Count > 0)
			foreach (MonoBehaviour b in fresh) {
				started.Add (b);
				Send (b, "Start");
			}
		foreach (MonoBehaviour b in Behaviours ())
			if (started.Contains (b))
				Send (b, "Update");
		foreach (MonoBehaviour b in Behaviours ())
			if (started.Contains (b))
				Send (b, "OnGUI");
		// A click, a typed text and a key last one frame; Input.axis is not reset and holds until
		// the next axis command.
		GUI.clicked = null;
		GUI.typedField = 0;
		Input.key = null;

		foreach (GameObject g in Object.scene.ToList ()) {
			Rigidbody body = g.GetComponent<Rigidbody> ();
			if (body != null && !body.isKinematic)
				body.position = body.position + body.velocity * Time.deltaTime;
			if (g.GetComponent<Renderer> () == null)
				continue;
			Vector3 p = g.transform.position, low = Camera.main.ScreenToWorldPoint (new Vector3 (0, 0, 0));
			Vector3 high = Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width, Screen.height, 0));
			if (p.x >= low.x && p.x <= high.x && p.y >= low.y && p.y <= high.y)
				seen.Add (g);
			else if (seen.Remove (g))
				Send (g, "OnBecameInvisible");
		}
		// Objects destroyed during the frame leave the scene only here, after every message.
		Object.EndFrame ();
		//a level that loads shows its first frame at once
		if (Application.levelToLoad >= 0) {
			Load (Application.levelToLoad);
			Frame (null);
		}
	}

	static List<MonoBehaviour> Behaviours () {
		return Object.scene.SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();
	}

	//calls the message by name, as Unity does, on a behaviour or on each behaviour of an object
	static void Send (MonoBehaviour b, string message, params object[] args) {
		// GetMethod with only a name finds public methods, so a non-public handler is never called
		// and a missing one is skipped.
		MethodInfo method = b.GetType ().GetMethod (message);
		if (method != null)
			method.Invoke (b, args);
	}

	static void Send (GameObject g, string message, params object[] args) {
		foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour> ().ToList ())
			Send (b, message, args);
	}

	static Collision Contact (GameObject self, GameObject other, Vector3 point) {
		return new Collision { contacts = new[] { new ContactPoint { thisCollider = self.GetComponent<Collider> (), otherCollider = other.GetComponent<Collider> (), point = point } } };
	}

	static GameObject With<T> () where T : Component {
		return Object.scene.FirstOrDefault (g => g.GetComponent<T> () != null);
	}

	//runs one typed command and prints the screen, or says in one line why it can't apply
	public void Do (string line) {
		// At most two parts, the command word and the rest unchanged: "type 1 Ann Lee" gives type
		// and "1 Ann Lee". An empty line gives an empty word, rejected as unknown.
		string[] words = line.Trim ().Split (' ', 2);
		string arg = words.Length > 1 ? words [1] : "";
		string error = Apply (words [0], arg);
		// A rejected command prints its reason and runs no frame; state prints its own lines in
		// place of the screen.
		if (error != null)
			Console.WriteLine (error);
		else if (words [0] != "state")
			Show ();
	}

	//the level's name and what OnGUI drew
	public void Show () {
		Console.WriteLine ("== " + Application.loadedLevelName);
		GUI.drawn.ForEach (Console.WriteLine);
	}

	string Apply (string word, string arg) {
		// Looked up before the command runs, so a ball not yet in the scene makes hit, bounce and
		// lose fail.
		GameObject ball = GameObject.FindGameObjectWithTag ("Ball"), pallet = GameObject.FindGameObjectWithTag ("pallet");
		List<GameObject> bricks = Object.scene.Where (g => g.GetComponent<BrickScript> () != null).ToList ();
		Action physics = null;
		int n;
		float x;
		// n is the first word of arg, or 0 when that is not an integer, which each range check
		// below rejects.
		int.TryParse (arg.Split (' ') [0], out n);
		bool number = float.TryParse (arg, NumberStyles.Float, CultureInfo.InvariantCulture, out x);
		switch (word) {
		case "type":
			if (n < 1 || n > GUI.fields)
				return "no such text field: " + arg;
			GUI.typedField = n;
			GUI.typed = arg.Substring (arg.IndexOf (' ') + 1);
			break;
		case "click":
			if (!GUI.drawn.Contains ("<" + arg + ">"))
				return "no such button: " + arg;
			GUI.clicked = arg;
			break;
		case "axis":
			if (!number)
				return "not a number: " + arg;
			Input.axis = x;
			break;
		case "key":
			if (arg != "space" && arg != "p")
				return "no such key: " + arg;
			Input.key = arg;
			break;
		case "frames":
			if (n < 1)
				return "not a number of frames: " + arg;
			// Runs n - 1 frames here and the last at the end like any command: frames 100 runs 99,
			// then 1.
			for (int i = 1; i < n; i++)
				Frame (null);
			break;
		case "hit":
			// ball tests false when missing or destroyed; n counts bricks from 1 in scene order.
			if (!ball || n < 1 || n > bricks.Count)
				return "no ball or no such brick: " + arg;
			GameObject brick = bricks [n - 1];
			physics = () => Send (brick, "OnCollisionEnter", Contact (brick, ball, brick.transform.position));
			break;
		case "bounce":
			if (!ball || !number)
				return "no ball or not a number: " + arg;
			physics = () => Send (pallet, "OnCollisionEnter", Contact (pallet, ball, pallet.transform.position + new Vector3 (x, 0, 0)));
			break;
		case "lose":
			if (!ball)
				return "no ball";
			physics = () => Send (With<DeathFieldScript> (), "OnTriggerEnter", ball.GetComponent<Collider> ());
			break;
		case "catch":
			GameObject bomb = With<BombController> ();
			if (!bomb)
				return "no bomb";
			physics = () => Send (bomb, "OnTriggerEnter", pallet.GetComponent<Collider> ());
			break;
		case "state":
			foreach (GameObject g in Object.scene) {
				Renderer r = g.GetComponent<Renderer> ();
				Rigidbody body = g.GetComponent<Rigidbody> ();
				Console.WriteLine (g.name + " at " + g.transform.position + (r != null && r.material ? " " + r.material.name : "") + (body != null ? " velocity " + body.velocity : ""));
			}
			return null;
		default:
			return "unknown command: " + word;
		}
		// Every other accepted command ends in one frame, with its physics event first.
		Frame (physics);
		return null;
	}
}
