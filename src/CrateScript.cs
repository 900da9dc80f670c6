/*
 * Makes a crate follow a target Transform and drives a child object. While the crate is picked
 * (set by pickedUp, cleared by dropped), the child's BoxCollider2D is off. After Activate, the
 * child receives Activate every frame.
 */
using UnityEngine;

public class CrateScript : MonoBehaviour
{
    private bool isActivated;
    public Transform target;
    public GameObject child;
    private Rigidbody2D RB;
    private bool picked;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (picked && child)
        {
            child.GetComponent<BoxCollider2D>().enabled = false;
        }
        else if (child)
        {
            child.GetComponent<BoxCollider2D>().enabled = true;
        }

        if (isActivated &&child)
        {
            child.SendMessage("Activate");
        }

        if (target)
        {
            // The position is copied from the target every frame, ignoring physics. An activated
            // crate with a target also keeps its own BoxCollider2D enabled.
            transform.position = new Vector3(target.position.x, target.position.y, target.position.z);
            if (isActivated)
            {
                gameObject.GetComponent<BoxCollider2D>().enabled = true;  
            }
        }
    }

    public void Activate()
    {
        isActivated = true;
    }

    public void pickedUp()
    {
        picked = true;
    }

    public void dropped()
    {
        picked = false;
    }

}
