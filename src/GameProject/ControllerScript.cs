using UnityEngine;

namespace GameProject
{
    // This class is used to get Input from the player and send it to the PlayerScript for processing
    [RequireComponent(typeof(PlayerScript))]
    public class ControllerScript : MonoBehaviour
    {
        /// <summary>
        /// jumped latches a button press from Update until FixedUpdate consumes it, so presses
        /// between physics steps are not lost.
        /// </summary>
        private bool jumped = false;
        private bool flipped;
        private bool flip;
        /// <summary>
        /// Starts true so a held Flip axis at load does not trigger a flip until it has returned to
        /// zero.
        /// </summary>
        private bool hasFlipped = true;
        private float vert;
        private float horiz;
        bool next;
        /// <summary>
        /// Count of colliders overlapping BackgroundCheck; flipping is allowed only while it is
        /// zero.
        /// </summary>
        public int numBehind;
        public bool pulling;
        public AudioClip clip;
        public AudioClip page_turn;
        AudioSource aud;
        public bool behindSomething;

        private PlayerScript player;
        GameObject UI;

        void Start()
        {
            numBehind = 0;
            UI = GameObject.Find("FlipUI");
            player = GetComponent<PlayerScript>();
            // Overrides any page_turn set in the Inspector with clip.
            page_turn = clip;
        }


        // Update is called once per frame
        void Update()
        {
            // if it hasn't been set to jump yet, read the input for jump and save it
            if (!jumped)
            {
                jumped = Input.GetButtonDown("Jumpin");
            }

            if (!hasFlipped)
            {
                // Fires once per press: hasFlipped stays true until the Flip axis returns to
                // exactly zero.
                if (Input.GetAxis("Flip") == 1 || Input.GetKeyDown(KeyCode.J))
                {
                    hasFlipped = true;
                    // A flip is refused while something is behind the player, while the player is
                    // dead, and while a previous request still waits for FixedUpdate.
                    if (!flip && numBehind <= 0 && !player.isDead)
                    {
                        flip = true;

                        // Activating Flip Animation
                        if(flip == true)
                        {
                            // The UI gets the value of flipped before toggling it, so the animator
                            // shows the state being left.
                            UI.GetComponent<Animator>().SetBool("Light", flipped);
                            GetComponent<AudioSource>().PlayOneShot(page_turn, 0.7f);
                            flipped = !flipped;
                        }
                    }
                }
            }
            if (hasFlipped == true && Input.GetAxis("Flip") == 0)
            {
                hasFlipped = false;
            }


            if (Input.GetButtonDown("Submit"))
            {
                // Submit toggles grab mode; PlayerScript can clear it when the pulled object gets
                // too far.
                pulling = !pulling;
            }

            if (Input.GetKeyDown(KeyCode.P))
            {
                next = true;
            }
        }

        // sends all of the input data to the PlayerScript to process
        void FixedUpdate()
        {
            // While dead, grab and jump requests are dropped and no input is sent, leaving the
            // player frozen until Respawn.
            if (player.isDead)
            {
                pulling = false;
                jumped = false;
            }
            if (!player.isDead)
            {
                horiz = Input.GetAxis("Horizontal");
                vert = Input.GetAxis("Vertical");

                player.Move(horiz, flip, jumped, pulling, vert, next);

                // Jump and flip are consumed only after Move has seen them, so each press acts in
                // one physics step.
                jumped = false;
                flip = false;
            }
            // The checkpoint skip is a one-step request, consumed here.
            next = false;
        }

        void playAudio(AudioClip animClip)
        {
            clip = animClip;
            GetComponent<AudioSource>().PlayOneShot(clip, 0.7f);
        }

        void addBehind()
        {
            numBehind++;
        }

        void removeBehind()
        {
            // Clamped at zero so an unmatched exit cannot drive the count negative.
            if (numBehind > 0)
            {
                numBehind--;
            }
            else
            {
                numBehind = 0;
            }
        }
    }
}
