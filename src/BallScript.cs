/*
 * Makes this ball follow the Player. On each physics step, if the ball is on the Player's layer
 * and closer than Distance, its velocity is set to the Player's. Entering or leaving a trigger
 * tagged Button sends that collider Activate or DisActivate.
 */
using UnityEngine;

public class BallScript : MonoBehaviour 
{
	private GameObject player;
	private Rigidbody2D rigid;
	public float Distance;
	// Use this for initialization
	void Start () 
	{
		rigid = GetComponent<Rigidbody2D>();
		player = GameObject.Find ("Player");
	
	}
	
	// Update is called once per frame
	void FixedUpdate () 
	{
        // The Player moves between layers 0 and 8 when it flips, so the ball follows only while
        // both are on the same one.
        if (player.layer.Equals(gameObject.layer))
        {
            Vector2 vecToPlayer = transform.position - player.transform.position;
            float dis = vecToPlayer.magnitude;
            if (dis < Distance)
            {
                rigid.velocity = new Vector2(player.GetComponent<Rigidbody2D>().velocity.x, player.GetComponent<Rigidbody2D>().velocity.y);
            }
        }
    }


    void OnTriggerEnter2D (Collider2D collider)
    {
        if(collider.tag == "Button")
        {
            collider.SendMessage("Activate");
        }
    }

    void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.tag == "Button")
        {
            collider.SendMessage("DisActivate");
        }
    }
}
