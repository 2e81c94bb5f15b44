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
			if (PalletController.playerLives == 5) {
				Destroy (otherObject.gameObject);
				GameObject Live1 = null;
				Live1 = GameObject.FindGameObjectWithTag ("Live1");
				Destroy (Live1);
			} else if (PalletController.playerLives == 3) {
				Destroy (otherObject.gameObject);
				GameObject Live2 = null;
				Live2 = GameObject.FindGameObjectWithTag ("Live2");
				Destroy (Live2);
			} else if (PalletController.playerLives == 1) {
				Destroy (otherObject.gameObject);
				GameObject Live3 = null;
				Live3 = GameObject.FindGameObjectWithTag ("Live3");
				Destroy (Live3);
			}
		}
	}
}
