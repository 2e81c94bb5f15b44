/*
 * Moves a paddle sideways from the horizontal input axis, kept inside the camera's visible width,
 * and holds a spawned ball above it until space launches it. Lives, points, enemies and high
 * scores are public statics, so other scripts can read and change them. Update also respawns the
 * ball at certain life counts, saves the top scores and returns to the first scene when lives
 * reach 1, and toggles pause with P.
 */
using UnityEngine;

[System.Serializable]
public class PalletController : MonoBehaviour {

	private int palletSpeed;
	public Rigidbody ball;
	private Rigidbody ballRigid;
	/// <summary>
	/// While this is non-null, the ball is pinned above the paddle every frame. It is set to null
	/// once the ball is launched.
	/// </summary>
	private Rigidbody tempBall = null;

	[System.NonSerialized]
	public static float force;

	private float leftmost;
	private float rightmost;

	private bool paused;

	[System.NonSerialized]
	public static int playerLives;
	[System.NonSerialized]
	public static int points;
	[System.NonSerialized]
	public static int totalPoints;
	[System.NonSerialized]
	public static int enemies;

	private Vector3 startPos = new Vector3(0, 0.55f, 0);
	private Vector3 PalletPos = new Vector3(0, -9, 5);

	[System.NonSerialized]
	public static string player;
	[System.NonSerialized]
	public static UnityScript.Lang.Array highScores = new UnityScript.Lang.Array();


	public virtual void SpawnBall (){
		tempBall = Instantiate(ball) as Rigidbody;
	}
	
	public virtual void Start (){
		transform.position = PalletPos;
		
		SpawnBall();
		points = 0;
		force = 0;
		// Update reacts only to particular values: 5 respawns the ball and becomes 4, 3 does the
		// same and becomes 2, and 1 ends the game.
		playerLives = 6;//life counter
		palletSpeed = 13;
		paused = false;

		//high score list clearer
		highScores[0] = 0;
		highScores[1] = 0;
		highScores[2] = 0;
		highScores[3] = 0;
	}

	public virtual void Update (){

		//make shure the landscape collision can be detected by moving the pallet
		leftmost = Camera.main.ScreenToWorldPoint(new Vector3 (0,0,0)).x;
		rightmost = Camera.main.ScreenToWorldPoint(new Vector3 (Screen.width, 0, 0)).x;

		//hade to change controls so the game would makes more since in which way things are moving
		if(playerLives > 0){
		float playerInput = Input.GetAxis("Horizontal") * palletSpeed * Time.deltaTime;
		transform.Translate(Vector3.right * playerInput);

		// The paddle's centre may come no closer than half its rendered width to an edge, so the
		// whole paddle stays on screen.
		if(transform.position.x > rightmost - renderer.bounds.size.x /2){

			float maxX = this.rightmost - this.renderer.bounds.size.x /2;
			this.transform.position = new Vector3 (maxX,
			                                       this.transform.position.y,
			                                       this.transform.position.z);
		}
		if(transform.position.x < leftmost + renderer.bounds.size.x /2){

			float minX = this.leftmost + this.renderer.bounds.size.x /2;
			this.transform.position = new Vector3(minX,
			                                      this.transform.position.y,
			                                      this.transform.position.z);
		}
		//starts the ball at the beginning
		if (tempBall){
			ballRigid = tempBall;
			ballRigid.position = transform.position + startPos;
			if(Input.GetKeyDown ("space")){
				ballRigid.isKinematic = false;
				force = 1000;
				ballRigid.AddForce(300 * Input.GetAxis("Horizontal"), force, 0);
				tempBall = null;
			}	
			//adjusts the direction for level 2
			if(Application.loadedLevelName == "Level2"){
				ballRigid.AddRelativeForce(100 * Input.GetAxis("Horizontal"), 400, 0);
			}
			//adjusts the direction for level 3
			if(Application.loadedLevelName == "Level3"){
				ballRigid.AddRelativeForce(100 * Input.GetAxis("Horizontal"), 500, 0);
			}
		}

		////spawns ball if you loose one
		if(playerLives == 5){
			SpawnBall ();
			playerLives = 4;
		}

		if(playerLives == 3){
			SpawnBall ();
			playerLives = 2;
		}

		//losing condition
		if(playerLives == 1){
			//load saved scores and add the new one
			highScores[0] = PlayerPrefs.GetInt("PlayerScore0" + DetailsScript.player);
			highScores[1] = PlayerPrefs.GetInt("PlayerScore1" + DetailsScript.player);
			highScores[2] = PlayerPrefs.GetInt("PlayerScore2" + DetailsScript.player);
			highScores[3] = totalPoints;
			// Sort then Reverse puts the four scores in descending order. The loop stops at length
			// - 1, so only the top three are saved. For example, saved scores 50, 30 and 10 plus a
			// new 40 leave 50, 40 and 30.
			highScores.Sort();
			highScores.Reverse();
			for(int i = 0; i < highScores.length - 1; i++){
				PlayerPrefs.SetInt("PlayerScore" + i + DetailsScript.player, (int)highScores[i]);
			}
			print("Sorry ... You lost the game :(");
			Application.LoadLevel(0);
		}
		//pause functionality
		if(Input.GetKeyDown(KeyCode.P)){
			paused = !paused;
		}
		
		if(paused == true){
			// A time scale of 0 makes deltaTime 0, so the paddle stops moving. Update still runs,
			// so P can still unpause.
			Time.timeScale = 0;
		} else {
			Time.timeScale = 1;
		}
	}
	}
	public virtual void OnGUI(){
		//Displays score and enemies left on the left side of the screen
		GUI.contentColor = Color.white;
		GUI.Label(new Rect(25, 300, 150, 100), "Score: " + points + "/" + enemies);
	}

	public virtual void OnCollisionEnter(Collision collision){
		foreach (ContactPoint contact in collision.contacts){
			if(contact.thisCollider == this.collider){
				// A hit 0.5 units right of the paddle's centre pushes the other body with a force
				// of 100 along x. A hit left of centre pushes it left.
				float collisionPointOffseToCenter = contact.point.x - transform.position.x;
				contact.otherCollider.rigidbody.AddForce(200 * collisionPointOffseToCenter, 0, 0);
			}
		}
	}
}
