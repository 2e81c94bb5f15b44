using UnityEngine;

[System.Serializable]
public class BombController : MonoBehaviour {

	int bombSpeed;

	// Use this for initialization
	public virtual void Start () {
		bombSpeed = 7;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		transform.Translate (Vector3.down * (bombSpeed * Time.deltaTime));
	}

	/// <summary>
	/// Bombs that leave the screen are destroyed so they do not keep falling forever.
	/// </summary>
	public virtual void OnBecameInvisible () {
		Destroy (gameObject);
	}

	//function to check if bomb powerup has been hit by pallet
	public virtual void OnTriggerEnter (Collider otherObject) {
		if (otherObject.tag == "pallet") {
			// Catching a bomb sets lives straight to 1 rather than taking one away.
			PalletController.playerLives = 1;
			Destroy (gameObject);
		}
	}

}
