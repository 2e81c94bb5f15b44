using UnityEngine;

[System.Serializable]
public class DetailsScript : MonoBehaviour {

	/// <summary>
	/// These fields hold the text field contents between OnGUI calls, which run several times per
	/// frame.
	/// </summary>
	string username; string surname; string age;

	string play;

	/// <summary>
	/// Static so BrickScript and MyProfileScript can build this player's PlayerPrefs keys in later
	/// scenes.
	/// </summary>
	public static string player;

	public GUISkin skin;

	// Use this for initialization
	public virtual void Start () {
		username = string.Empty; //initialise username string to empty
		surname = string.Empty; //initialise surname string to empty
		age = string.Empty; //initialise age string to empty
		play = string.Empty;
		player = string.Empty;
		PalletController.totalPoints = 0; //a new game starts its total from 0
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}

	//when gui is on screen
	public virtual void OnGUI() {
		//set gui control
		GUI.skin = skin;

		GUI.Label (new Rect (70, 50, 330, 22), "For existing users please enter your name to play:");  //show the text for existing users
		
		//input name of an existing user
		play = GUI.TextField (new Rect (70, 80, 100, 20), play, 30);

		// Play and Show Profile only appear once a name has been typed.
		if (play != string.Empty) {
			//play the game here
			if (GUI.Button (new Rect (180, 78, 55, 30), "Play!")) {
				// An unknown name goes back to scene 0, and player is left unset.
				if (PlayerPrefs.HasKey ("PlayerName" + play)) {
					Application.LoadLevel (2);
					player = play;
				} else
					Application.LoadLevel (0);
			}
			//show profile
			if (GUI.Button (new Rect (250, 78, 88, 30), "Show Profile")) {
				if (PlayerPrefs.HasKey ("PlayerName" + play)) {
					Application.LoadLevel (5);
					player = play;
				} else
					Application.LoadLevel (0);
			}
		}
		
		GUI.Label (new Rect (70, 120, 230, 22), "Please enter your details to register us: ");  //show the text for registration
		GUI.Label (new Rect (40, 150, 210, 20), "Please enter your name: ");  //show the text "Please enter your name:"

		//input username
		username = GUI.TextField (new Rect (210, 150, 100, 20), username, 30);

		GUI.Label (new Rect (40, 180, 210, 20), "Please enter your surname: ");  //show the text "Please enter your surname:"

		//input surname
		surname = GUI.TextField (new Rect (210, 180, 100, 20), surname, 30);

		GUI.Label (new Rect (40, 210, 210, 22), "Please enter your age: ");  //show the text "Please enter your age:"

		//input age
		age = GUI.TextField (new Rect (210, 210, 100, 20), age, 2);

		//if fields are not empty and button is clicked
		if (username != string.Empty && surname != string.Empty && age != string.Empty) {
			if (GUI.Button (new Rect (80, 250, 200, 50), "Save Profile and Continue")) {
				// An existing name is never overwritten, so registering it again just plays as
				// that player and keeps their scores.
				if (!PlayerPrefs.HasKey ("PlayerName" + username)) {
					PlayerPrefs.SetString ("PlayerName" + username, username); //assign the username input
					PlayerPrefs.SetString ("PlayerSurname" + username, surname); //assign the surname input
					PlayerPrefs.SetString ("PlayerAge" + username, age); //assign the age input
					// Three zero scores are stored so the top-three merge in BrickScript always
					// finds values to read.
					PlayerPrefs.SetInt ("PlayerScore0" + username, 0); //set score1 to 0
					PlayerPrefs.SetInt ("PlayerScore1" + username, 0); //set score2 to 0
					PlayerPrefs.SetInt ("PlayerScore2" + username, 0); //set score3 to 0
				}
				//load the game
				Application.LoadLevel (2);
				player = username;
			}
		}
	}
}
