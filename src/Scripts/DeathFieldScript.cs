using UnityEngine;

[System.Serializable]
public class DeathFieldScript : MonoBehaviour {

	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}

	//if ball hits a deathfield, decrement player lives by one
	public virtual void OnTriggerEnter(Collider otherObject){
		if (otherObject.tag == "Ball") {
			PalletController.playerLives--;
			// The ball and a life icon are only removed when lives reach 5, 3 or 1; at any other
			// count the ball carries on.
			if (PalletController.playerLives == 5) {
				Destroy (otherObject.gameObject);
				Destroy (GameObject.FindGameObjectWithTag ("Live1"));
			} else if (PalletController.playerLives == 3) {
				Destroy (otherObject.gameObject);
				Destroy (GameObject.FindGameObjectWithTag ("Live2"));
			} else if (PalletController.playerLives == 1) {
				Destroy (otherObject.gameObject);
				Destroy (GameObject.FindGameObjectWithTag ("Live3"));
			}
		}
	}
}
