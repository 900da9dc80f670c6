// The start: a host for the scripts. It builds one small level from them, as a Unity scene would
// hold it, and plays it with scripted input. In Unity's place it moves the bodies, sends the
// contacts and the animation events, and presses the keys.
using System;
using GameProject;
using UnityEngine;

public static class Level
{
    /// <summary>
    /// Each object gets a BoxCollider2D of the stub's default 1 x 1 size, so before scaling its box
    /// runs half a unit either side of (x, y), and z is always 0.
    /// </summary>
    public static GameObject Add(string name, float x, float y, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y, 0);
        go.AddComponent<BoxCollider2D>();
        return go;
    }

    // The player, its camera and FlipUI, on ground at layer 0; the rest of the level beside them.
    public static GameObject Build()
    {
        // The MainCamera tag is what Camera.main looks for, and Main later reads Pause from this
        // object through its name "Main Camera".
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraScript>();
        camera.AddComponent<AudioSource>();
        camera.AddComponent<Pause>();
        new GameObject("FlipUI").AddComponent<Animator>();

        var player = Add("Player", 0, 0);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        player.AddComponent<AudioSource>();
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<PlayerScript>();
        player.AddComponent<ControllerScript>().clip = new AudioClip { name = "page_turn" };
        new GameObject("GroundCheck").transform.parent = player.transform;
        new GameObject("PullCheck").transform.parent = player.transform;
        // The checks are placed after parenting, so these are world positions: GroundCheck sits
        // half a unit under the player's centre, which is the top of Ground (centre y -1, height
        // 1, so it spans -1.5 to -0.5).
        player.transform.Find("GroundCheck").position = new Vector3(0, -0.5f, 0);
        player.transform.Find("PullCheck").position = new Vector3(0.5f, 0, 0);
        // Scaled 40 by 1, the ground's box spans x -20 to 20, which covers every position Main
        // sets for the player, up to x 12.
        Add("Ground", 0, -1).transform.localScale = new Vector3(40, 1, 1);

        // The crate carries the moveableObject tag, and Main tells whether Submit grabbed it by
        // reading the crate's transform parent.
        var crate = Add("Crate", 3, 0, "moveableObject");
        crate.AddComponent<Rigidbody2D>();
        crate.AddComponent<CrateScript>();
        var barrier = Add("Barrier", 8, 0.5f);
        barrier.AddComponent<SpriteRenderer>();
        barrier.AddComponent<BarrierScript>();
        var button = Add("Button", 6, -0.4f);
        button.AddComponent<Animator>();
        // The barrier is handed to the button as thingToActivate, as the Inspector would set it;
        // Main checks the barrier's collider after the button is pressed.
        button.AddComponent<ButtonScript>().thingToActivate = barrier;
        Add("Checkpoint", 10, 0, "checkPoint");
        Add("Spikes", 12, -0.4f, "Death");
        return player;
    }
}

public static class Program
{
    static GameObject player;

    // Frames, with the player moved by its velocity as Unity's physics would move it.
    static void Run(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            // Step runs the scripts first, so the move below uses the velocity they set this
            // frame; the first Step also gives every script Awake and Start.
            Scene.Step();
            var body = player.GetComponent<Rigidbody2D>();
            // Only x is moved: at velocity 5, one frame adds 5 * 0.02 = 0.1, and y keeps whatever
            // was last set.
            player.transform.position += new Vector3(body.velocity.x * Time.fixedDeltaTime, 0, 0);
        }
    }

    static void Say(string what)
    {
        var p = player.transform.position;
        Console.WriteLine($"{what}: player at ({p.x:0.##}, {p.y:0.##}), velocity ({player.GetComponent<Rigidbody2D>().velocity.x:0.##}, {player.GetComponent<Rigidbody2D>().velocity.y:0.##}), layer {player.layer}");
    }

    static void Touch(GameObject receiver, string message, GameObject other)
    {
        // GetComponent<Collider2D> finds the BoxCollider2D that Add gave every level object, and
        // the message reaches each script on the receiver.
        receiver.SendMessage(message, other.GetComponent<Collider2D>());
    }

    public static void Main()
    {
        player = Level.Build();
        // One frame first, so Awake and Start have run before any input arrives.
        Run(1);
        Say("Start");

        Input.SetAxis("Horizontal", 1);
        // The axis holds until it is reset, so all 22 frames see full right input; the Run(1)
        // after the reset lets the scripts see it at 0.
        Run(22);
        Input.SetAxis("Horizontal", 0);
        Run(1);
        Say("Walked right");

        // A button press lasts one frame, so the second frame of Run(2) sees it released.
        Input.PressButton("Jumpin");
        Run(2);
        Console.WriteLine($"Jump pressed: Jumping {player.GetComponent<Animator>().GetBool("Jumping")}");
        // The host sends the animation event itself with SendMessage, after reading the Jumping
        // flag.
        player.SendMessage("Jump");
        Say("Jump event");
        player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        // Each J press lasts one frame; the camera mask is printed after the first flip and again
        // after the second.
        Input.PressKey(KeyCode.J);
        Run(2);
        Say($"World flip, camera mask {Camera.main.cullingMask}");
        Input.PressKey(KeyCode.J);
        Run(2);
        Say($"Flipped back, camera mask {Camera.main.cullingMask}");

        var crate = GameObject.Find("Crate");
        Input.PressButton("Submit");
        Run(2);
        Console.WriteLine($"Grabbed the crate: its parent is {crate.transform.parent.name}");
        Input.SetAxis("Horizontal", 1);
        Run(30);
        Input.SetAxis("Horizontal", 0);
        Say($"Pulled the crate to x {crate.transform.position.x:0.##}");
        var button = GameObject.Find("Button");
        // The collision is sent straight to the button with an empty Collision2D, and the next
        // frame lets the scripts act on it before the barrier's collider is read.
        button.SendMessage("OnCollisionEnter2D", new Collision2D());
        Run(1);
        Console.WriteLine($"The crate presses the button: barrier collider on {GameObject.Find("Barrier").GetComponent<Collider2D>().enabled}");
        Input.PressButton("Submit");
        Run(2);
        Console.WriteLine($"Dropped the crate: parent {(crate.transform.parent == null ? "none" : crate.transform.parent.name)}");

        // The player is placed at each object's x before its trigger message, and the checkpoint
        // is touched before the spikes.
        player.transform.position = new Vector3(10, 0, 0);
        Touch(player, "OnTriggerEnter2D", GameObject.Find("Checkpoint"));
        player.transform.position = new Vector3(12, 0, 0);
        Touch(player, "OnTriggerEnter2D", GameObject.Find("Spikes"));
        Run(1);
        Console.WriteLine($"Hit the spikes: dead {player.GetComponent<PlayerScript>().isDead}");
        player.SendMessage("Respawn");
        Say("Respawned at the checkpoint");

        // Step skips FixedUpdate while Time.timeScale is 0 but still runs Update and OnGUI, so
        // scripts keep running after a pause.
        Input.PressKey(KeyCode.Escape);
        Run(1);
        Console.WriteLine($"Escape: paused {GameObject.Find("Main Camera").GetComponent<Pause>().isPause}, time scale {Time.timeScale}");
        Input.PressKey(KeyCode.Escape);
        Run(1);
        Console.WriteLine($"Escape again: paused {GameObject.Find("Main Camera").GetComponent<Pause>().isPause}, time scale {Time.timeScale}");
    }
}
