using UnityEngine;

/// <summary>
/// A pressure button that forwards press and release to thingToActivate by message name.
/// </summary>
public class ButtonScript : MonoBehaviour
{

    public GameObject thingToActivate;
    public AudioClip clip;
    private Animator anim;
    private int pressing;

    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void Activate()
    {
        thingToActivate.SendMessage("Activate");
    }

    void DisActivate()
    {
        thingToActivate.SendMessage("DisActivate");
    }

    /// <summary>
    /// Any collision presses it, whatever the object is; it releases when the last body leaves.
    /// </summary>
    void OnCollisionEnter2D(Collision2D Collide)
    {
        if (pressing++ == 0)
        {
            anim.SetBool("Activated", true);
            Activate();
        }
    }
    
    void OnCollisionExit2D(Collision2D Collision)
    {
        if (--pressing == 0)
        {
            anim.SetBool("Activated", false);
            DisActivate();
        }
    }

}
