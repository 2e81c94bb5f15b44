/*
 * Drives Game only through Do, as the console loop does, then checks what the commands leave: the
 * level name, what OnGUI drew in GUI.drawn, the scene's objects, the PlayerPrefs keys and the
 * console output. Players are either written straight into PlayerPrefs by Known or registered
 * through the details screen, and scores are read back by key. xUnit builds a new instance for
 * each test, so each one starts with its own captured output and a new Game at the main menu.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Each job driven as the start drives it: a new Game, then the typed commands. Player names carry this run's stamp.
public class GameTests {

	/// <summary>
	/// PlayerPrefs stays in a file in the working directory between runs, so a fresh stamp keeps
	/// names from meeting players saved before.
	/// </summary>
	static readonly string run = DateTime.Now.Ticks.ToString ();
	StringWriter output = new StringWriter ();
	Game game;

	public GameTests () {
		// Captures screens, rejection lines and print output for the asserts.
		Console.SetOut (output);
		game = new Game ();
	}

	void Do (params string[] commands) {
		foreach (string command in commands)
			game.Do (command);
	}

	/// <summary>
	/// Each hit goes to the first brick in the scene's order at that moment.
	/// </summary>
	void Hit (int times) {
		for (int i = 0; i < times; i++)
			game.Do ("hit 1");
	}

	static GameObject[] With<T> () where T : Component {
		return Object.scene.Where (g => g.GetComponent<T> () != null).ToArray ();
	}

	static Vector3 Position (string tag) {
		return GameObject.FindGameObjectWithTag (tag).transform.position;
	}

	static string Score (string player, int i) {
		return PlayerPrefs.GetString ("PlayerScore" + i + player);
	}

	//a registered player, kept as DetailsScript keeps one
	static string Known (string name, params int[] scores) {
		name += run;
		PlayerPrefs.SetString ("PlayerName" + name, name);
		PlayerPrefs.SetString ("PlayerSurname" + name, "Smith");
		PlayerPrefs.SetString ("PlayerAge" + name, "30");
		for (int i = 0; i < 3; i++)
			PlayerPrefs.SetInt ("PlayerScore" + i + name, scores.Length > i ? scores [i] : 0);
		return name;
	}

	string Play (string name) {
		// Main menu, details screen, the name in text field 1, then the Play! button.
		Do ("click Start Game", "type 1 " + name, "click Play!");
		return name;
	}

	[Fact]
	public void MainMenuStartsTheDetailsAndQuits () {
		Do ("click Start Game");
		Assert.Equal ("PlayerDetails", Application.loadedLevelName);
		new Game ().Do ("click Quit");
		Assert.True (Application.quit);
	}

	[Fact]
	public void RegisterSavesANewPlayerPlaysAndKeepsAKnownOne () {
		string name = "Ann" + run;
		Do ("click Start Game", "type 2 " + name, "type 3 Lee");
		Assert.DoesNotContain ("<Save Profile and Continue>", GUI.drawn);
		// The typed age 123 is expected to be kept as 12.
		Do ("type 4 123", "click Save Profile and Continue");
		Assert.Equal ("Level1", Application.loadedLevelName);
		Assert.Equal (new[] { name, "Lee", "12", "0", "0", "0" }, new[] { "Name", "Surname", "Age", "Score0", "Score1", "Score2" }.Select (k => PlayerPrefs.GetString ("Player" + k + name)));
		Hit (2);
		Do ("lose", "lose", "lose", "click Start Game", "type 1 " + name, "click Show Profile");
		Assert.Contains ("Number 1: 2 points", GUI.drawn);
		// Saving a name that is already known is expected to keep its surname and its score.
		Do ("click Main Menu", "click Start Game", "type 2 " + name, "type 3 Ray", "type 4 40", "click Save Profile and Continue");
		Assert.Equal ("Level1", Application.loadedLevelName);
		Assert.Equal (new[] { "Lee", "2" }, new[] { PlayerPrefs.GetString ("PlayerSurname" + name), Score (name, 0) });
	}

	[Fact]
	public void PlayStartsLevel1ForAKnownPlayerOnly () {
		Play (Known ("Pat"));
		Assert.Equal ("Level1", Application.loadedLevelName);
		Assert.Equal ("Pat" + run, DetailsScript.player);
		game = new Game ();
		Play ("Nobody" + run);
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void ProfileShowsThePlayerAndGoesBack () {
		string name = Known ("Sue", 9, 4, 2);
		Do ("click Start Game", "type 1 " + name, "click Show Profile");
		Assert.Equal ("Profile", Application.loadedLevelName);
		foreach (string label in new[] { "Name: " + name, "Surname: Smith", "Age: 30", "Number 1: 9 points", "Number 2: 4 points", "Number 3: 2 points" })
			Assert.Contains (label, GUI.drawn);
		Do ("click Main Menu");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Theory]
	[InlineData (2, 60)]
	[InlineData (3, 30)]
	[InlineData (4, 50)]
	public void LevelsLayTheirBricks (int level, int bricks) {
		Application.LoadLevel (level);
		// The load asked for above happens at the end of this frame, which then also runs the
		// level's first frame.
		Do ("frames 1");
		Assert.Equal (bricks, With<BrickScript> ().Length);
		Assert.Contains ("Score: 0/" + bricks, GUI.drawn);
	}

	[Fact]
	public void PalletMovesCarriesLaunchesPausesAndBounces () {
		Play (Known ("Pia"));
		Do ("axis 1");
		Assert.Equal (0.26f, Position ("pallet").x, 3);
		Assert.Equal (Position ("pallet") + new Vector3 (0, 0.55f, 0), Position ("Ball"));
		Do ("frames 100");
		// The view's half width is 10 x 800 / 600 = 13.33, less 1.5, which is half of the pallet's
		// 3-unit bounds set in Load.
		Assert.Equal (400f / 3 / 10 - 1.5f, Position ("pallet").x, 3);
		// key p lasts one frame, so the pallet is expected to stand still from then until the
		// second p.
		Do ("axis -1", "key p", "frames 5");
		float paused = Position ("pallet").x;
		Do ("frames 5");
		Assert.Equal (paused, Position ("pallet").x);
		Do ("key p", "frames 5");
		Assert.True (Position ("pallet").x < paused);
		Do ("key space", "frames 5");
		Rigidbody ball = GameObject.FindGameObjectWithTag ("Ball").GetComponent<Rigidbody> ();
		Assert.True (ball.velocity.y > 0 && ball.position.y > Position ("pallet").y + 0.55f);
		float vx = ball.velocity.x;
		// The contact lies 1 unit to the right of the pallet's centre.
		Do ("bounce 1");
		Assert.True (ball.velocity.x > vx);
	}

	[Fact]
	public void BricksBreakScoreAndLeadOn () {
		string name = Play (Known ("Bo"));
		Hit (1);
		Assert.Equal (59, With<BrickScript> ().Length);
		Assert.Contains ("Score: 1/60", GUI.drawn);
		Hit (59);
		Assert.Equal ("Level2", Application.loadedLevelName);
		Hit (1);
		// Level2's bricks are expected to take two hits: this one stays and turns to its second
		// material.
		Assert.Equal (30, With<BrickScript> ().Length);
		Assert.Equal ("brick-second", With<BrickScript> () [0].GetComponent<Renderer> ().material.name);
		Hit (1);
		Assert.Equal (29, With<BrickScript> ().Length);
		Hit (58);
		Assert.Equal ("Level3", Application.loadedLevelName);
		//a win keeps the earlier levels' points
		Hit (100);
		// 140 = 60 + 30 + 50, the bricks of Level1, Level2 and Level3.
		Assert.Equal ("140", Score (name, 0));
	}

	[Fact]
	public void Level3WinRecordsItsBricksAmongTheBestAndOpensTheProfile () {
		string name = Play (Known ("Max", 70, 40, 10));
		Application.LoadLevel (4);
		Do ("frames 1");
		Hit (100);
		Assert.Equal ("Profile", Application.loadedLevelName);
		// Level3's 50 points go in between 70 and 40, and 10 drops out.
		Assert.Equal (new[] { "70", "50", "40" }, new[] { Score (name, 0), Score (name, 1), Score (name, 2) });
	}

	[Fact]
	public void LostBallsTakeLivesThenEndTheGame () {
		string name = Play (Known ("Lu", 9, 4, 2));
		Hit (3);
		// One lost ball is expected to take Live1 and put the ball back, kinematic, 0.55 above the
		// pallet.
		Do ("lose", "frames 1");
		Assert.Null (GameObject.FindGameObjectWithTag ("Live1"));
		Rigidbody ball = With<BallController> ().Single ().GetComponent<Rigidbody> ();
		Assert.True (ball.isKinematic);
		Assert.Equal (Position ("pallet") + new Vector3 (0, 0.55f, 0), ball.position);
		Do ("lose", "lose");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Assert.Contains ("Sorry ... You lost the game :(", output.ToString ());
		// The 3 points replace the lowest kept score, 2.
		Assert.Equal (new[] { "9", "4", "3" }, new[] { Score (name, 0), Score (name, 1), Score (name, 2) });
		//a new game, lost after Level1, keeps Level1's points only
		Play (name);
		Hit (60);
		Do ("lose", "lose", "lose");
		// The 60 points go first and 3 drops out.
		Assert.Equal (new[] { "60", "9", "4" }, new[] { Score (name, 0), Score (name, 1), Score (name, 2) });
	}

	[Fact]
	public void BombFallsAwayOrEndsTheGameWhenCaught () {
		Play (Known ("Bea"));
		// Called directly; the next frame is expected to show one bomb, which then falls.
		With<BrickScript> () [0].GetComponent<BrickScript> ().GenerateBomb ();
		Do ("frames 1");
		float y = With<BombController> ().Single ().transform.position.y;
		Do ("frames 1");
		Assert.True (With<BombController> ().Single ().transform.position.y < y);
		// Within 200 frames the bomb is expected to leave the scene.
		Do ("frames 200");
		Assert.Empty (With<BombController> ());
		With<BrickScript> () [0].GetComponent<BrickScript> ().GenerateBomb ();
		Do ("catch");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Assert.Contains ("Sorry ... You lost the game :(", output.ToString ());
	}

	[Fact]
	public void BallColourFollowsItsHeight () {
		Play (Known ("Cy"));
		Renderer ball = With<BallController> ().Single ().GetComponent<Renderer> ();
		Assert.Equal ("ball-first", ball.material.name);
		Do ("key space", "frames 30");
		// After 30 frames of flight the ball is expected to have changed material.
		Assert.Equal ("ball-second", ball.material.name);
	}

	[Fact]
	public void CommandsThatCannotApplySaySoAndChangeNothing () {
		// On the main menu each of these is rejected before any frame runs: no button Nope, no
		// text field, no ball, no bomb, no number and no such command.
		Do ("click Nope", "type 1 x", "lose", "catch", "frames x", "jump");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Play (Known ("Di"));
		Do ("hit 61", "bounce x", "catch", "key q");
		Assert.Equal (60, With<BrickScript> ().Length);
		// The rejection lines in the order printed, picked out of the output by their first word.
		Assert.Equal (new[] { "no such button: Nope", "no such text field: 1 x", "no ball", "no bomb", "not a number of frames: x",
			"unknown command: jump", "no ball or no such brick: 61", "no ball or not a number: x", "no bomb", "no such key: q" },
			output.ToString ().Split ('\n').Where (l => l.StartsWith ("no") || l.StartsWith ("unknown")));
	}
}
