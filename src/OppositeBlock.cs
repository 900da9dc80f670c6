/*
 * While touched (set by pickedUp, cleared by dropped), drives otherBlock each frame with the
 * Player's horizontal velocity negated and holds this block still.
 */
using UnityEngine;

public class OppositeBlock : MonoBehaviour {
    public GameObject otherBlock;
    private Rigidbody2D rigidPlayer;
    private Rigidbody2D rigidOther;
    private GameObject Player;
    Vector3 OldPos;
    public bool touched;
    // Use this for initialization
    void Start () {
        rigidPlayer = GameObject.Find("Player").GetComponent<Rigidbody2D>();
        rigidOther = otherBlock.GetComponent<Rigidbody2D>();
        OldPos = transform.position;
    }
	
	// Update is called once per frame
	void Update () {
        if(touched)
        {
            // A Player moving right at 3 pushes otherBlock left at 3; vertical speed is always 0.
            rigidOther.velocity = new Vector2(rigidPlayer.velocity.x * -1,0 );
            GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        }
	}

    void pickedUp()
    {
        touched = true;
    }

    void dropped()
    {
        touched = false;
    }
}
