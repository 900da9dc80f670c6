/*
 * Keeps this object on the Player every frame and reports overlaps to the Player's
 * ControllerScript. Each trigger entered by anything other than objects named Player or camChange
 * sends addBehind, and each such exit sends removeBehind. The controller uses that count to refuse
 * flips.
 */
using UnityEngine;

namespace GameProject
{
    public class BackgroundCheckScript : MonoBehaviour
    {
        private ControllerScript player;
        private Transform target;

        // Use this for initialization
        void Start()
        {
            player = GameObject.Find("Player").GetComponent<ControllerScript>();
            target = GameObject.Find("Player").transform;
        }

        // Update is called once per frame
        void Update()
        {
            transform.position = new Vector3(target.position.x, target.position.y, target.position.z);
        }

        void OnTriggerEnter2D(Collider2D collide)
        {
            // Names, not tags, exclude the player itself and camera zones.
            if (collide.name != "Player" && collide.name != "camChange")
            {
                player.SendMessage("addBehind");
            }
        }

        void OnTriggerExit2D(Collider2D collide)
        {
            if (collide.name != "Player" && collide.name != "camChange")
            {
                player.SendMessage("removeBehind");
            }
        }
    }
}
