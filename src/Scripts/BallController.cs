using UnityEngine;

[System.Serializable]
public class BallController : MonoBehaviour {

	public Material[] materialList;

	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {

		// Needs at least two materials: index 0 is used at or below y = 0, index 1 above it.
		if (transform.position.y <= 0)
			renderer.material = materialList [0];
		else
			renderer.material = materialList [1];
	}
}
