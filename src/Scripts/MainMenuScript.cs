using UnityEngine;

[System.Serializable]
public class MainMenuScript : MonoBehaviour {

	// Update is called once per frame
	public virtual void Update () {
		
	}

	public virtual void OnGUI(){
		//if start button is clicked
		if(GUI.Button(new Rect(150, 50, 120, 50), "Start Game"))
				Application.LoadLevel(1);

		//if quit button is clicked,
		if(GUI.Button(new Rect(150, 220, 120, 50), "Quit"))
				Application.Quit();
	}
}
