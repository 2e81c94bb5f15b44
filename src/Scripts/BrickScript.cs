using UnityEngine;

[System.Serializable]
public class BrickScript : MonoBehaviour {

	public Rigidbody bomb;
	private int hitCount;
	public Material[] materialList;
	
	//hitCount is set to 0
	public virtual void Start () {
		hitCount = 0;
	}
	
	public virtual void Update () {
    }
	
	//function to generate bomb power when it is the case
	public virtual void GenerateBomb(){
		Instantiate (bomb, transform.position, transform.rotation);
	}

	/// <summary>
	/// The integer Random.Range excludes its upper bound, so bomb odds are 1 in 14 on Level1, 1 in
	/// 9 on Level2 and 1 in 6 on Level3. Level1 bricks break on the first hit; Level2 and Level3
	/// bricks break on the second.
	/// </summary>
	public virtual void OnCollisionEnter (Collision collision){
		//if level is Level1
		if (Application.loadedLevelName == "Level1") {
			//bomb power is generated with bomb chance
			if (Random.Range (1, 15) == 5)
				GenerateBomb ();
			//as brick is collided with the ball, destroy brick
			Destroy (gameObject);
			//increment point
			PalletController.points++;
			// totalPoints carries across levels; only DetailsScript.Start resets it.
			PalletController.totalPoints++;
			//if point indicated to complete the level
			if (PalletController.points >= PalletController.enemies) {
				// points is reset so the next level counts its bricks from zero.
				PalletController.points = 0;
				//load the next level
				Application.LoadLevel (3);
			}
		//if level is Level2
		} else if (Application.loadedLevelName == "Level2") {
			//increment hit counter
			hitCount = hitCount + 1;
			//if a brick is hit twice
			if (hitCount == 2) {
				//bomb power is generated with bomb chance
				if (Random.Range (1, 10) == 5)
					GenerateBomb ();
				//as brick is collided with the ball, destroy brick
				Destroy (gameObject);
				//increment point
				PalletController.points++;
				PalletController.totalPoints++;
			//if a brick is hit once, change the color of the brick
			} else if (hitCount == 1) {
				// materialList needs at least two entries.
				renderer.material = materialList [1];
			}
			//if point indicated to complete the level
			if (PalletController.points >= PalletController.enemies) {
				PalletController.points = 0;
				//load the next level
				Application.LoadLevel (4);
			} 
		//if level is Level3
		} else if (Application.loadedLevelName == "Level3") {
			//increment hit counter
			hitCount = hitCount + 1;
			//if a brick is hit twice
			if (hitCount == 2) {
				//bomb power is generated with bomb chance
				if (Random.Range (1, 7) == 4)
					GenerateBomb ();
				//as brick is collided with the ball, destroy brick
				Destroy (gameObject);
				//increment point
				PalletController.points++;
				PalletController.totalPoints++;
			//if a brick is hit once, change the color of the brick
			} else if (hitCount == 1) {
				renderer.material = materialList [1];
			}
			//if point indicated to complete the level
			if (PalletController.points >= PalletController.enemies) {
				// The player's three stored scores and this run's total fill slots 0 to 3. After
				// sorting high to low, the loop stops one short of the end, so with four entries
				// the lowest is dropped and the top three are kept.
				PalletController.highScores [0] = PlayerPrefs.GetInt ("PlayerScore0" + DetailsScript.player);
				PalletController.highScores [1] = PlayerPrefs.GetInt ("PlayerScore1" + DetailsScript.player);
				PalletController.highScores [2] = PlayerPrefs.GetInt ("PlayerScore2" + DetailsScript.player);
				PalletController.highScores [3] = PalletController.totalPoints;
				PalletController.highScores.Sort();
				PalletController.highScores.Reverse ();
				for (int i = 0; i < PalletController.highScores.length - 1; i++) {
					// Keys are "PlayerScore" + rank + player name, the same format DetailsScript
					// and MyProfileScript use.
					PlayerPrefs.SetInt ("PlayerScore" + i + DetailsScript.player, (int)PalletController.highScores [i]);
				}
				//load the next level
				Application.LoadLevel (5);
			} 
		}
	}
}
