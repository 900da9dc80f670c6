/*
 * Shows or hides a barrier. Activate sets Hide and DisActivate clears it. Every frame, Update
 * applies Hide by turning the Collider2D and any SpriteRenderer off or on.
 */
using UnityEngine;

public class BarrierScript : MonoBehaviour
{

    public bool Hide;

    // Use this for initialization
    void Start()
    {
        Hide = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Hide)
        {
            gameObject.GetComponent<Collider2D>().enabled = false;
            // The sprite is optional; without one, only the collider is toggled.
            if (GetComponent<SpriteRenderer>())
            {
                GetComponent<SpriteRenderer>().enabled = false;
            }
        }
        else
        {
            gameObject.GetComponent<Collider2D>().enabled = true;
            if (GetComponent<SpriteRenderer>())
            {
                GetComponent<SpriteRenderer>().enabled = true;
            }
        }
    }

    void Activate()
    {
        Hide = true;
    }

    void DisActivate()
    {
        Hide = false;
    }
}
