/*
 * Moves the player character from the input passed into Move, while FixedUpdate samples the
 * surroundings each physics step. That sampling finds ground, a moving platform underfoot and a
 * pullable object in reach, and tilts the body to the surface below. Move uses those results to
 * set velocity, grab, hold or drop an object, climb, request jumps and step through respawn
 * points. RealFlip switches the player between layers 0 and 8 and swaps the ground masks and
 * camera culling with it; it runs on a controller flip request or a trigger tagged Flip. Trigger
 * contacts handle death, checkpoints, camera zones and scene changes.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GameProject
{
    // This class takes the input from the controller and processes it for the player
    public class PlayerScript : MonoBehaviour
    {

        //radius of the circle that checks for ground
        private const float GroundedRadius = .1f;
        /// <summary>
        /// Rebuilt from the vertical speed on every Move call, so the value from Awake is only a
        /// starting point.
        /// </summary>
        private float maxSpeed;
        //Movement speed in the air
        private float airSpeed;
        //upwards speed when you jump
        private float jumpSpeed;
        //player can climb on a ladder
        public bool canClimb;
        //make sure the player is facing the right way
        private bool FacingRight;
        //track if the player is dead or not
        public bool isDead;
        //make sure player cant dbl jump
        private bool isGrounded;
        //used to move objects around
        private bool isPulling;
        //used to switch between checkpoint
        private bool nextRespawn;

        //players code
        private ControllerScript cont;
        //gameobject for the moving platforms
        private Rigidbody2D movingPlatform;
        private GameObject UI;
        //gameobjects that will help with the flip and pulling
        private GameObject thingToPull;
        /// <summary>
        /// Holds the spawn position. It starts as an empty object made in Awake, but stepping with
        /// next replaces it with the current RespawnList child itself.
        /// </summary>
        private GameObject respawnPoint;
        /// <summary>
        /// The held object stays set across steps, unlike thingToPull, which FixedUpdate clears and
        /// refills every step.
        /// </summary>
        private GameObject CurrentlyPulled;

        //check if the player is on the ground and rotating
        private Transform GroundCheck;
        private Transform pullCheck;

        //linked list to hold all the respawn points
        private LinkedList<Transform> respawns;
        /// <summary>
        /// Stays null when there is no RespawnList or it has no children, which turns off
        /// checkpoint skipping.
        /// </summary>
        private LinkedListNode<Transform> curRespawn;
        GameObject respawnList;

        //layer that the ground is on
        private LayerMask whatIsGround;
        //layer that can be rotated by player
        private LayerMask whatToRotate;

        //animators
        private Animator Anim;
        //rigidbody reference to player
        private Rigidbody2D rigidBody;

        //raycast hits below the player
        private RaycastHit2D[] hit;

        //the initial rotation and the projected normal
        private Quaternion iniRot;
        /// <summary>
        /// Starts straight up and is only ever moved toward a hit normal, never reset.
        /// </summary>
        private Vector3 curNormal;

        //grab the player components
        Renderer rend;

        //camera refeerence
        private Camera curCamera;
        public AudioClip clip;
        /// <summary>
        /// Cleared on entering a Flip trigger and set again on leaving one, so passing through a
        /// trigger flips once.
        /// </summary>
        bool canFlip = true;
        AudioSource aud;


        void Awake()
        {
            //initialize player's speed max
            maxSpeed = 5;
            airSpeed = 6;
            jumpSpeed = 13;
            curCamera = Camera.main;

            //initialize game stuff
            isDead = false;
            FacingRight = true;
            isPulling = false;

            cont = GetComponent<ControllerScript>();
            Physics.IgnoreLayerCollision(0, 8, true);
            // 5 is the mask for layers 0 and 2, matching the initial whatIsGround; RealFlip
            // restores it when switching back to layer 0.
            curCamera.cullingMask = 5;
            curCamera.orthographicSize = 3.61f;
            // The tilt raycast starts on layer 0 and ground on layers 0 and 2; RealFlip swaps both
            // to layer 8.
            whatToRotate = 1 << 0;
            whatIsGround = 1 << 0 | 1 << 2;

            respawns = new LinkedList<Transform>();
            rend = GetComponent<SpriteRenderer>();
            curNormal = Vector3.up;

            // Tilts are applied on top of this load-time rotation rather than accumulated.
            iniRot = transform.rotation;


            //defining the respawn point in the game
            respawnPoint = new GameObject();
            rigidBody = GetComponent<Rigidbody2D>();


            GroundCheck = transform.Find("GroundCheck");
            pullCheck = transform.Find("PullCheck");
            Anim = GetComponent<Animator>();
            UI = GameObject.Find("FlipUI");
        }

        // place respawn point where the player starts
        void Start()
        {
            // Copies the start position into the empty respawn object, so a respawn before any
            // checkpoint returns here.
            respawnPoint.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);

            if (GameObject.Find("RespawnList"))
            {
                respawnList = GameObject.Find("RespawnList");
                // Children are added in hierarchy order, and next walks them in that order
                // starting after the first.
                for (int i = 0; i < respawnList.transform.childCount; i++)
                {
                    respawns.AddLast(respawnList.transform.GetChild(i));
                    
                }
                if (respawnList.transform.childCount > 0)
                {
                    curRespawn = respawns.First;
                }
            }
       
        }

        // Update is called once per frame
        void Update()
        {
        }

        /// <summary>
        /// Clears and recomputes isGrounded, thingToPull and movingPlatform from this step's
        /// overlaps, so Move sees only the most recent sample.
        /// </summary>
        void FixedUpdate()
        {
            isGrounded = false;
            thingToPull = null;
            movingPlatform = null;
            Collider2D[] grounds = Physics2D.OverlapCircleAll(GroundCheck.position, GroundedRadius, whatIsGround);
            // Casts one unit down against whatToRotate. The first hit not named Player drives the
            // tilt; with no such hit, the rotation stays as it was.
            hit = Physics2D.RaycastAll(transform.position, Vector3.down, 1, whatToRotate);
            foreach (RaycastHit2D raycast in hit)
            {
                if (raycast.collider.name != "Player")
                {
                    // The normal moves a fraction of the way each step: with a 0.02 s fixed step
                    // the factor is 0.2, so a slope is followed gradually over several steps.
                    curNormal = Vector3.Lerp(curNormal, raycast.normal, 10 * Time.fixedDeltaTime);
                    Quaternion targetRotation = Quaternion.FromToRotation(Vector3.up, curNormal);
                    transform.rotation = targetRotation * iniRot;
                    break;
                }

            }
            // Checks a 0.4 radius circle at PullCheck over the ground layers; if several
            // moveableObject colliders overlap, the last one in the array wins.
            Collider2D[] whatToPull = Physics2D.OverlapCircleAll(pullCheck.position, .4f, whatIsGround);

            foreach (Collider2D inReach in whatToPull)
            {

                if (inReach.tag == "moveableObject")
                {
                    thingToPull = inReach.gameObject;
                }

            }
            for (int i = 0; i < grounds.Length; i++)
            {
                // Anything except the player itself, a ladder-tagged object or the object named
                // BackgroundCheck counts as ground.
                if (grounds[i].gameObject != gameObject 
                    && grounds[i].gameObject.tag != "ladder" && grounds[i].gameObject.name != "BackgroundCheck")
                {
                    isGrounded = true;
                }
                // A movingBlock underfoot lends its Rigidbody2D so Move can add its velocity; with
                // several, the last one wins.
                if (grounds[i].gameObject.tag == "movingBlock")
                {
                    movingPlatform = grounds[i].gameObject.GetComponent<Rigidbody2D>();
                }
                Anim.SetBool("Grounded", isGrounded);
            }
            // While climbing, Move drives the climb values instead of vSpeed.
            if (!canClimb)
            {
                Anim.SetFloat("vSpeed", rigidBody.velocity.y);
            }

        }


        /// <summary>
        /// ControllerScript calls this once per physics step while the player is alive, passing the
        /// buffered jump, flip and next requests and the pulling toggle. It reads isGrounded,
        /// thingToPull and movingPlatform as FixedUpdate last left them.
        /// </summary>
        public void Move(float horiz, bool flip, bool jump, bool pulling, float vert, bool next)
        {
            // Gravity is restored on every call and set to zero further down only while climbing,
            // so leaving a ladder brings it back on the next step.
            rigidBody.gravityScale = 3.0f;
            // Faster falls raise the walk speed: at a vertical speed of -8 the cap is 5 + 8/4 = 7.
            maxSpeed = 5 + Mathf.Abs(rigidBody.velocity.y) / 4;
            float dis = 0;
            // At the last node, or with no respawn list, next does nothing; otherwise the player
            // is moved to the next respawn point.
            if (next && curRespawn != null)
            {
                if(curRespawn.Next != null)
                {
                    curRespawn = curRespawn.Next;
                    respawnPoint = curRespawn.Value.gameObject;
                    Respawn();
                }
               
            }
            // dis stays 0 when nothing is held, which keeps the drop-by-distance branch from
            // running.
            if (CurrentlyPulled)
            {
                Vector2 vecToPull = transform.position - CurrentlyPulled.transform.position;
                dis = vecToPull.magnitude;

            }
            if(thingToPull)
            {
                // A pullable in reach clears the count of objects behind the player, which
                // ControllerScript checks before allowing a flip.
                cont.numBehind = 0;
            }
            // On each step the toggle is on with something in reach, the object is re-parented,
            // gets pickedUp again and has its velocity zeroed, so it moves with the player's
            // transform.
            if (thingToPull != null && pulling != false)
            {

                CurrentlyPulled = thingToPull;

                Anim.SetBool("Pushing", pulling);
                thingToPull.transform.parent = transform;
                thingToPull.SendMessage("pickedUp");
                if(thingToPull.GetComponent<Rigidbody2D>())
                {
                    thingToPull.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                }
                thingToPull.transform.localScale = new Vector3(-0.3f, -0.33f, 0.3f);
               
            }
            else if(dis > 1)
            {
                // Reached when nothing is grabbed this step but the held object is more than one
                // unit away. For example, at 1.2 units it is released and the controller's pulling
                // toggle is cleared.
                Anim.SetBool("Pushing", false);
                cont.pulling = false;
                CurrentlyPulled.SendMessage("dropped");
                CurrentlyPulled.transform.parent = null;
                CurrentlyPulled = null;
            }
            else if (pulling == false)
            {
                // Turning the toggle off releases any held object and sends dropped so it can undo
                // pickedUp.
                Anim.SetBool("Pushing", pulling);
                if (CurrentlyPulled)
                {
                    cont.pulling = false;

                    CurrentlyPulled.SendMessage("dropped");
                    CurrentlyPulled.transform.parent = null;
                    CurrentlyPulled = null;
                }
            }
            if (flip)
            {
                RealFlip();
            }
            Anim.SetFloat("Speed", Mathf.Abs(horiz));
            // Horizontal speed is replaced while vertical speed is kept; with horiz 1 and a cap of
            // 5, the player moves at 5.
            rigidBody.velocity = new Vector2(horiz * maxSpeed, rigidBody.velocity.y);


            if (movingPlatform != null)
            {
                // Added after the walk speed, so standing on a platform moving at (2, 0) gives (2,
                // 0), and walking right at full input gives (7, 0).
                rigidBody.velocity += movingPlatform.velocity;
            }

            // A zero input keeps the current facing.
            if (horiz > 0 && !FacingRight)
            {
                Flip();
            }
            else if (horiz < 0 && FacingRight)
            {
                Flip();
            }

            Anim.SetBool("canClimb", canClimb);
            if (canClimb)
            {
                Anim.SetFloat("climbSpeed", Mathf.Abs(vert));
                Anim.SetBool("Grounded", false);
                // Climbing overrides the velocity above, including the platform share, and turns
                // gravity off for this step.
                rigidBody.velocity = new Vector2(horiz * maxSpeed, vert * maxSpeed);
                rigidBody.gravityScale = 0.0f;
            }


            // if the player is on the ground
            if (jump && isGrounded)
            {
                // A jump only marks the animator's Jumping flag here; Jump applies the impulse,
                // and this doubled cap is rebuilt on the next call.
                maxSpeed *= 2;
                isGrounded = false;
                Anim.SetBool("Jumping", true);
                Anim.SetBool("Grounded", false);
            }
        }

        /// <summary>
        /// Swaps between layers 0 and 8 together with the ground and tilt masks, the GroundCheck
        /// child's layer and the camera culling; a player on any other layer is left unchanged.
        /// </summary>
        private void RealFlip()
        {
            if (this.gameObject.layer == 0)
            {
                UI.GetComponent<Animator>().SetBool("Light", false);
                this.gameObject.layer = 8;
                whatToRotate = 1 << 8;
                whatIsGround = 1 << 8 | 1 << 2;
                GroundCheck.gameObject.layer = 8;
                // While on layer 8, the camera renders the OtherRealm layer plus layer 2.
                curCamera.cullingMask = 1 << LayerMask.NameToLayer("OtherRealm") | 1 << 2;
               
            }
            else if (this.gameObject.layer == 8)
            {
                UI.GetComponent<Animator>().SetBool("Light", true);
                this.gameObject.layer = 0;
                whatIsGround = 1 << 0 | 1 << 2;
                whatToRotate = 1 << 0;
                GroundCheck.gameObject.layer = 0;
                curCamera.cullingMask = 5;
            }
        }

        /// <summary>
        /// Mirrors by negating the x scale; a held object is parented to the player, so it mirrors
        /// too.
        /// </summary>
        void Flip()
        {
            FacingRight = !FacingRight;
            Vector3 theScale = transform.localScale;
            theScale.x *= -1;
            transform.localScale = theScale;
        }

        /// <summary>
        /// Applies the jump impulse of 13 only while the Jumping flag set by Move is on, and clears
        /// it so one request gives one impulse.
        /// </summary>
        void Jump()
        {
            if (Anim.GetBool("Jumping"))
            {
                Anim.SetBool("Jumping", false);
                Debug.Log("Ey");
                rigidBody.AddForce(new Vector2(0, jumpSpeed), ForceMode2D.Impulse);
            }
        }

        // play audio function
        public void playAudio(AudioClip animClip)
        {
            // Keeps the last clip in clip and plays it once at 0.7 volume without stopping other
            // sounds.
            clip = animClip;
            GetComponent<AudioSource>().PlayOneShot(clip, 0.7f);
        }

        void OnTriggerEnter2D(Collider2D other)
        {
            if (other.tag == "Death")
            {
                Anim.SetBool("Pushing", false);
                // Held pullables are unparented so they stay where they are instead of following
                // the dead player.
                for (int i = 0; i < transform.childCount; i++)
                {
                    GameObject pullableObj = transform.GetChild(i).gameObject;
                    if (pullableObj.tag == "moveableObject")
                    {
                        pullableObj.transform.parent = null;
                    }
                }
                Anim.SetBool("Dead", true);
                isDead = true;
            }
            else if (other.tag == "checkPoint")
            {
                // Only the position of the respawn object changes; which object respawnPoint
                // refers to stays the same.
                respawnPoint.transform.position = other.transform.position;
            }
            else if (other.tag == "camChange")
            {
                // The zone eases the camera size itself, starting from its current size.
                other.gameObject.SendMessage("retSize");
            }
            else if (other.tag == "sceneChange")
            {
                // Loads the next scene in build order.
                Application.LoadLevel(Application.loadedLevel + 1);
            }
            else if (other.tag == "Flip")
            {
                if (canFlip)
                {
                    canFlip = false;
                    RealFlip();
                }
            }
        }

        void OnTriggerExit2D(Collider2D collide)
        {
            if (collide.tag == "Flip")
            {
                canFlip = true;
            }
        }

        /// <summary>
        /// Moves the player to the respawn point and clears the dead state and its animation.
        /// </summary>
        void Respawn()
        {
            transform.position = new Vector3(respawnPoint.transform.position.x, respawnPoint.transform.position.y, respawnPoint.transform.position.z);
            Anim.SetBool("Dead", false);
            isDead = false;
        }

        /// <summary>
        /// Same behaviour as playAudio.
        /// </summary>
        public void playAudio2(AudioClip animClip)
        {
            clip = animClip;
            GetComponent<AudioSource>().PlayOneShot(clip, 0.7f);
        }
    }
}
