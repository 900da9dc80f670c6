/*
 * Moves a block once Activate is received. Every frame its velocity is speed times direction times
 * the fixed timestep. A trigger tagged switch reverses both direction components.
 */
using UnityEngine;

public class BlockScript : MonoBehaviour
{

    public bool isActivated;
    public int directionx;
    public int directiony;
    public float speed = 50f;
	private Rigidbody2D rigid;
    // Use this for initialization
    void Start ()
	{
		rigid = GetComponent<Rigidbody2D>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (isActivated) 
		{
            // With speed 50, directionx 1 and a 0.02 s fixed step, the x velocity is 1.
            rigid.velocity = new Vector2(speed * directionx * Time.fixedDeltaTime, speed * directiony * Time.fixedDeltaTime);
		}

	}

	void OnTriggerEnter2D(Collider2D collider)
	{
		if(collider.tag == "switch")
		{
			directionx*=-1;
			directiony*=-1;
		}
	}

	 void Activate()
	{
		isActivated = true;
	}
}
