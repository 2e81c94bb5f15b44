/*
 * Draws the profile screen each GUI pass, reading name, surname, age and three scores from
 * PlayerPrefs under keys made of a prefix plus DetailsScript.player, the name chosen on the
 * details screen.
 */
using UnityEngine;

[System.Serializable]
public class MyProfileScript : MonoBehaviour {

	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}

	public virtual void OnGUI() {
		GUI.Label (new Rect(170, 10, 120, 50), "My Profile");

		GUI.Label (new Rect(150, 40, 300, 150), "Name: " + PlayerPrefs.GetString("PlayerName" + DetailsScript.player));
		GUI.Label (new Rect(150, 70, 300, 150), "Surname: " + PlayerPrefs.GetString("PlayerSurname" + DetailsScript.player));
		GUI.Label (new Rect(150, 100, 300, 150), "Age: " + PlayerPrefs.GetString("PlayerAge" + DetailsScript.player));

		GUI.Label (new Rect(170, 140, 120, 50), "My Scores");

		// These are the three keys BrickScript rewrites in descending order after Level3, so
		// Number 1 is the highest score.
		GUI.Label (new Rect(150, 170, 300, 150), "Number 1: " + PlayerPrefs.GetInt("PlayerScore0" + DetailsScript.player) + " points");
		GUI.Label (new Rect(150, 200, 300, 150), "Number 2: " + PlayerPrefs.GetInt("PlayerScore1" + DetailsScript.player) + " points");
		GUI.Label (new Rect(150, 230, 300, 150), "Number 3: " + PlayerPrefs.GetInt("PlayerScore2" + DetailsScript.player) + " points");

		if(GUI.Button(new Rect(170, 260, 80, 50), "Main Menu"))
			Application.LoadLevel(0);
	}
}
