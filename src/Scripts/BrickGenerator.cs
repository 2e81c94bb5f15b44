using UnityEngine;

[System.Serializable]
public class BrickGenerator : MonoBehaviour {

	public Rigidbody brick;
	private Rigidbody tempBrick;
	float leftmost, rightmost, topmost;
	/// <summary>
	/// These start positions are moved as bricks are placed and their y values are never reset, so
	/// GenerateBricks only lays out a correct grid once per instance.
	/// </summary>
	private Vector3 startPos = new Vector3 (-11.5f, 9, 5), startPosdown = new Vector3 (1, 9, 5), startPosLdown = new Vector3 (-1.5f, 9, 5);
	private Vector3 Level3startPos = new Vector3 (1, 11, 5), Level3startPosdown = new Vector3 (1, 3.5f, 5), Level3startPosup = new Vector3 (-1.5f, 11, 5), Level3startPosRDown = new Vector3 (-1.5f, 3.5f, 5); 
	public static float speed;

	//This method generates bricks in side by side by looking the loaded level
	public virtual void GenerateBricks(){
		//If it is Level1, generates bricks in the middle of the top
		if (Application.loadedLevelName == "Level1") {
			//count number of rows
			for (int i = 0; i < 6; i++) {
				//count number of columns			
				for (int j = 0; j < 10; j++) {
					// Each brick spawns at the generator's position, is then moved to an absolute
					// grid spot with z fixed at 5, and is parented so Start can count it.
					tempBrick = (Rigidbody)Instantiate (brick, transform.position, transform.rotation);
					tempBrick.gameObject.transform.position = new Vector3 (startPos.x, startPos.y, 5);
					tempBrick.transform.parent = transform;
					startPos.x = startPos.x + 2.5f;
				}
				// Level1 makes 6 rows of 10 bricks (60): x runs -11.5 to 11 in steps of 2.5, and y
				// runs 9 down to 1.5.
				startPos.x = -11.5f;
				startPos.y = startPos.y - 1.5f;
			}
		}
		//If it is Level2, generates bricks at the corners of the top
		else if (Application.loadedLevelName == "Level2") {
			// y drops before each row, so the first row is at 7.5. Rows hold 5, 4, 3, 2, 1 bricks
			// (15), built leftwards from -1.5; the second loop mirrors this rightwards from 1, for
			// 30 in all.
			for (int i = 0; i < 5; i++) {
				startPosLdown.y = startPosLdown.y - 1.5f;
				for (int j=5; j>i; j--) {
					tempBrick = (Rigidbody)Instantiate (brick, transform.position, transform.rotation);
					tempBrick.gameObject.transform.position = new Vector3 (startPosLdown.x, startPosLdown.y, 5);
					tempBrick.transform.parent = transform;
					startPosLdown.x = startPosLdown.x - 2.5f;
				}
				startPosLdown.x = -1.5f;
			}
			for (int i = 0; i < 5; i++) {
				startPosdown.y = startPosdown.y - 1.5f;
				for (int j=5; j>i; j--) {
					tempBrick = (Rigidbody)Instantiate (brick, transform.position, transform.rotation);
					tempBrick.gameObject.transform.position = new Vector3 (startPosdown.x, startPosdown.y, 5);
					tempBrick.transform.parent = transform;
					startPosdown.x = startPosdown.x + 2.5f;
				}
				startPosdown.x = 1;
			}
		//If it is Level3, makes a square with white bricks and create 4 triangle with black bricks at each corner
		} else if (Application.loadedLevelName == "Level3") {
			// Rows of 5 down to 1 bricks starting at y = 2, built rightwards from x = 1.
			for (int i = 0; i < 5; i++) {
				Level3startPosdown.y = Level3startPosdown.y - 1.5f;
				for (int j=5; j>i; j--) {
					tempBrick = (Rigidbody)Instantiate (brick, transform.position, transform.rotation);
					tempBrick.gameObject.transform.position = new Vector3 (Level3startPosdown.x, Level3startPosdown.y, 5);
					tempBrick.transform.parent = transform;
					Level3startPosdown.x = Level3startPosdown.x + 2.5f;
				}
				Level3startPosdown.x = 1;
			}
			// Rows of 0 to 4 bricks (10), so the first row at y = 9.5 is empty; built leftwards
			// from -1.5.
			for (int i = 0; i < 5; i++) {
				Level3startPosup.y = Level3startPosup.y - 1.5f;
				for (int j=0; j<i; j++) {
					tempBrick = (Rigidbody)Instantiate (brick, transform.position, transform.rotation);
					tempBrick.gameObject.transform.position = new Vector3 (Level3startPosup.x, Level3startPosup.y, 5);
					tempBrick.transform.parent = transform;
					Level3startPosup.x = Level3startPosup.x - 2.5f;
				}
				Level3startPosup.x = -1.5f;
			}
			for (int i = 0; i < 5; i++) {
				Level3startPosRDown.y = Level3startPosRDown.y - 1.5f;
				for (int j=5; j>i; j--) {
					tempBrick = (Rigidbody)Instantiate (brick, transform.position, transform.rotation);
					tempBrick.gameObject.transform.position = new Vector3 (Level3startPosRDown.x, Level3startPosRDown.y, 5);
					tempBrick.transform.parent = transform;
					Level3startPosRDown.x = Level3startPosRDown.x - 2.5f;
				}
				Level3startPosRDown.x = -1.5f;
			}
			// Level3 totals 15 + 10 + 15 + 10 = 50 bricks.
			for (int i = 0; i < 5; i++) {
				Level3startPos.y = Level3startPos.y - 1.5f;
				for (int j=0; j<i; j++) {
					tempBrick = (Rigidbody)Instantiate (brick, transform.position, transform.rotation);
					tempBrick.gameObject.transform.position = new Vector3 (Level3startPos.x, Level3startPos.y, 5);
					tempBrick.transform.parent = transform;
					Level3startPos.x = Level3startPos.x + 2.5f;
				}
				Level3startPos.x = 1;
			}
		}
	}

	public virtual void Start () {
		// Brick positions are absolute, so moving the generator here only changes where bricks
		// spawn before they are placed.
		transform.position = startPos;
		GetSpaceBound (); //gets the space of the environment to update boundaries
		GenerateBricks ();
		// Must run after GenerateBricks: the child count is the number of bricks needed to finish
		// the level.
		PalletController.enemies = transform.GetChildCount ();
	}

	// Update is called once per frame
	public virtual void Update () {
		GetSpaceBound (); //if device orientation is change, boundaries are updated.
	}

	//gets the space of the environment to update boundaries
	public virtual void GetSpaceBound(){
		//convert screen to world coordinates for the left side
		leftmost = Camera.main.ScreenToWorldPoint(new Vector3(25,0,0)).x;
		//convert screen to world coordinates for the right side
		rightmost = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width-25,0,0)).x;
		//convert screen to world coordinates for the top
		topmost = Camera.main.ScreenToWorldPoint(new Vector3(0,Screen.height,0)).y;

	}
}
