using UnityEngine;

/// <summary>
/// Mirrors a BlockScript's sprite to match its horizontal direction; it assumes the sprite starts
/// facing left.
/// </summary>
public class FlipEnemy : MonoBehaviour {

	BlockScript block;
	bool FacingLeft = true;
	// Use this for initialization
	void Start ()
	{
		block = GetComponent<BlockScript> ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Flips only on a mismatch, so a zero direction keeps the current facing.
		if(block.directionx > 0 && FacingLeft == true)
			flip();
		else if(block.directionx < 0 && FacingLeft == false)
			flip();

	}

	void flip()
	{
		FacingLeft = !FacingLeft;
		Vector3 temp = transform.localScale;
		temp.x = temp.x * -1;
		transform.localScale = temp;
	}
}
