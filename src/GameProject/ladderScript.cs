using UnityEngine;

namespace GameProject
{
    /// <summary>
    /// Lets the player climb while overlapping this trigger.
    /// </summary>
    public class ladderScript : MonoBehaviour
    {
        private GameObject PlayerObj;
        private PlayerScript playerscript;


        // Use this for initialization
        void Start()
        {
            PlayerObj = GameObject.Find("Player");
            playerscript = PlayerObj.GetComponent<PlayerScript>();
        }

        // Update is called once per frame
        void Update()
        {

        }

        void OnTriggerEnter2D(Collider2D collider)
        {
            // if the player collides with the ladder, set it so the player can climb on the ladder
            if (collider.name == PlayerObj.name)
            {
                playerscript.canClimb = true;
            }
        }

        void OnTriggerExit2D(Collider2D collider)
        {
            // if the player leaves the ladder, set it so the player cant climb on the ladder
            if (collider.name == PlayerObj.name)
            {
                // Leaving any ladder turns climbing off, even while still inside an overlapping
                // ladder.
                playerscript.canClimb = false;
            }
        }
    }
}
