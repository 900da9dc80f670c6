/*
 * Exercises the player's scripts on the level from Level.Build: walking, jumping, slopes, ladders,
 * world flips, grabbing, death and respawn, camera follow and zoom, and sound events. SceneTest is
 * the shared base for both test classes; it clears the scene before each test and offers the Body,
 * Collider and Steps helpers. PlayerTests builds the level in its constructor and keeps the
 * player, its Animator and its ControllerScript. Most tests step once before sending input or
 * messages.
 */
using GameProject;
using UnityEngine;
using Xunit;

// The stand-in's scene is static, as Unity's is: tests run one at a time, each on an empty scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xunit creates a new instance for each test, and a base constructor runs before a derived one. So
/// the scene is cleared once per test, before a subclass builds its level.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Scene.Clear();
    }

    protected static Rigidbody2D Body(GameObject go)
    {
        return go.GetComponent<Rigidbody2D>();
    }

    // A collider away from everything else, for the host to send in contact messages.
    protected static Collider2D Collider(string name, string tag = "Untagged")
    {
        return Level.Add(name, 50, 50, tag).GetComponent<Collider2D>();
    }

    protected static void Steps(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Scene.Step();
        }
    }
}

public class PlayerTests : SceneTest
{
    /// <summary>
    /// Not readonly, because the respawn-list test clears the scene and rebuilds, replacing the
    /// player. anim and controller still refer to the first build's components.
    /// </summary>
    GameObject player;
    readonly Animator anim;
    readonly ControllerScript controller;

    public PlayerTests()
    {
        player = Level.Build();
        anim = player.GetComponent<Animator>();
        controller = player.GetComponent<ControllerScript>();
    }

    void Touch(string message, Collider2D other)
    {
        player.SendMessage(message, other);
    }

    [Fact]
    public void Walking_sets_speed_and_faces_the_way_and_a_moving_block_carries_the_player()
    {
        Input.SetAxis("Horizontal", 1);
        Scene.Step();
        Assert.Equal(5, Body(player).velocity.x);

        Input.SetAxis("Horizontal", -1);
        Scene.Step();
        Assert.Equal(-5, Body(player).velocity.x);
        // Facing left sets localScale.x to -1.
        Assert.Equal(-1, player.transform.localScale.x);

        // A block tagged movingBlock just under the player, moving at 1, adds its x velocity to
        // the walking speed: 5 + 1 = 6.
        Level.Add("Block", 0, -1, "movingBlock").AddComponent<Rigidbody2D>().velocity = new Vector2(1, 0);
        Input.SetAxis("Horizontal", 1);
        Scene.Step();
        Assert.Equal(6, Body(player).velocity.x);
    }

    [Fact]
    public void Jump_is_latched_on_the_ground_and_the_animation_event_lifts_once()
    {
        // While grounded, Jumpin is latched into the Jumping bool. The velocity changes only when
        // the Jump animation event arrives, and a second Jump adds nothing, leaving y at 13 and
        // clearing Jumping.
        Scene.Step();
        Input.PressButton("Jumpin");
        Steps(2);
        Assert.True(anim.GetBool("Jumping"));
        player.SendMessage("Jump");
        player.SendMessage("Jump");
        Assert.Equal(13, Body(player).velocity.y);
        Assert.False(anim.GetBool("Jumping"));

        // With the ground destroyed, the press is not latched.
        Object.Destroy(GameObject.Find("Ground"));
        Input.PressButton("Jumpin");
        Steps(2);
        Assert.False(anim.GetBool("Jumping"));
    }

    [Fact]
    public void The_player_eases_onto_a_slope()
    {
        // The ground's up is tilted 30 degrees toward -x (sin and cos of 30 are 0.5 and 0.866).
        // One step leaves the player partway, and after 100 more it settles within half a degree
        // of 30.
        GameObject.Find("Ground").transform.rotation = Quaternion.FromToRotation(Vector3.up, new Vector3(-0.5f, 0.866f, 0));
        Scene.Step();
        Assert.InRange(Tilt(), 1, 29);
        Steps(100);
        Assert.InRange(Tilt(), 29.5, 30.5);
    }

    /// <summary>
    /// Angle of the player's up vector from world up, in degrees, positive when it leans toward -x.
    /// Up (-0.5, 0.866) gives atan2(0.5, 0.866) = 30.
    /// </summary>
    double Tilt()
    {
        var up = player.transform.rotation * Vector3.up;
        return System.Math.Atan2(-up.x, up.y) * 180 / System.Math.PI;
    }

    [Fact]
    public void A_ladder_lets_the_player_climb_without_gravity_until_left()
    {
        // canClimb follows the ladder's trigger enter and exit at once. While climbing, Vertical 1
        // gives a y velocity of 5 with gravityScale 0, and one step after leaving, gravityScale is
        // 3 again.
        var ladder = Collider("Ladder", "ladder").gameObject;
        ladder.AddComponent<ladderScript>();
        var script = player.GetComponent<PlayerScript>();
        Scene.Step();
        ladder.SendMessage("OnTriggerEnter2D", player.GetComponent<Collider2D>());
        Assert.True(script.canClimb);
        Input.SetAxis("Vertical", 1);
        Scene.Step();
        Assert.Equal(5, Body(player).velocity.y);
        Assert.Equal(0, Body(player).gravityScale);

        ladder.SendMessage("OnTriggerExit2D", player.GetComponent<Collider2D>());
        Assert.False(script.canClimb);
        Scene.Step();
        Assert.Equal(3, Body(player).gravityScale);
    }

    /// <summary>
    /// Two steps after the key press, as with the other inputs in these tests.
    /// </summary>
    void PressAndStep(KeyCode key)
    {
        Input.PressKey(key);
        Steps(2);
    }

    [Fact]
    public void J_flips_the_world_unless_something_is_behind()
    {
        var groundCheck = player.transform.Find("GroundCheck").gameObject;
        Scene.Step();
        // J moves the player and its GroundCheck child to layer 8 and sets the camera mask to 260
        // (256 + 4). Flipping back gives 5 (1 + 4). The flip dims FlipUI's Light and plays the
        // controller's clip once at 0.7.
        PressAndStep(KeyCode.J);
        Assert.Equal(8, player.layer);
        Assert.Equal(8, groundCheck.layer);
        Assert.Equal(260, Camera.main.cullingMask);
        Assert.False(GameObject.Find("FlipUI").GetComponent<Animator>().GetBool("Light"));
        Assert.Equal(new[] { (controller.clip, 0.7f) }, player.GetComponent<AudioSource>().oneShots);
        PressAndStep(KeyCode.J);
        Assert.Equal(0, player.layer);
        Assert.Equal(5, Camera.main.cullingMask);

        var behind = new GameObject("BackgroundCheck");
        behind.AddComponent<BackgroundCheckScript>();
        var wall = Collider("Wall");
        Scene.Step();
        // With the player's collider and a wall entered, J leaves the layer at 0. Two exits of the
        // wall bring numBehind back to 0, after which J flips again.
        behind.SendMessage("OnTriggerEnter2D", player.GetComponent<Collider2D>());
        behind.SendMessage("OnTriggerEnter2D", wall);
        PressAndStep(KeyCode.J);
        Assert.Equal(0, player.layer);
        behind.SendMessage("OnTriggerExit2D", wall);
        behind.SendMessage("OnTriggerExit2D", wall);
        Assert.Equal(0, controller.numBehind);
        PressAndStep(KeyCode.J);
        Assert.Equal(8, player.layer);
    }

    [Fact]
    public void A_flip_zone_flips_once_until_left()
    {
        // Entering a Flip zone flips once, and a second enter without leaving does nothing. After
        // an exit, the next enter flips back to layer 0.
        var zone = Collider("Zone", "Flip");
        Scene.Step();
        Touch("OnTriggerEnter2D", zone);
        Touch("OnTriggerEnter2D", zone);
        Assert.Equal(8, player.layer);
        Touch("OnTriggerExit2D", zone);
        Touch("OnTriggerEnter2D", zone);
        Assert.Equal(0, player.layer);
    }

    /// <summary>
    /// Puts the crate 0.8 ahead of the player and gives it a velocity, so that zeroing on grab can
    /// be seen, then presses Submit and steps twice.
    /// </summary>
    GameObject GrabCrate()
    {
        var crate = GameObject.Find("Crate");
        crate.transform.position = new Vector3(0.8f, 0, 0);
        Body(crate).velocity = new Vector2(2, 0);
        Input.PressButton("Submit");
        Steps(2);
        return crate;
    }

    [Fact]
    public void Submit_grabs_a_moveable_object_in_reach_and_drops_it()
    {
        var inside = Collider("Inside").GetComponent<BoxCollider2D>();
        GameObject.Find("Crate").GetComponent<CrateScript>().child = inside.gameObject;
        Scene.Step();
        var crate = GrabCrate();
        // The grabbed crate is parented to the player with its velocity zeroed, its child collider
        // off, its scale set to (-0.3, -0.33, 0.3) and Pushing on. Moving the player to x 1
        // carries the crate with it, to 0.8 + 1 = 1.8.
        Assert.Equal(player.transform, crate.transform.parent);
        Assert.False(inside.enabled);
        Assert.Equal(Vector2.zero, Body(crate).velocity);
        Assert.Equal(new Vector3(-0.3f, -0.33f, 0.3f), crate.transform.localScale);
        Assert.True(anim.GetBool("Pushing"));
        player.transform.position = new Vector3(1, 0, 0);
        Assert.Equal(1.8f, crate.transform.position.x, 4);

        Input.PressButton("Submit");
        Steps(2);
        Assert.Null(crate.transform.parent);
        Assert.True(inside.enabled);

        player.transform.position = new Vector3(0, 0, 0);
        Assert.Equal(player.transform, GrabCrate().transform.parent);
        // Moving the crate to x 5, out of reach, makes the next step drop it and clear pulling.
        // Submit then grabs nothing.
        crate.transform.position = new Vector3(5, 0, 0);
        Scene.Step();
        Assert.Null(crate.transform.parent);
        Assert.False(controller.pulling);

        Input.PressButton("Submit");
        Steps(2);
        Assert.Null(crate.transform.parent);
    }

    [Fact]
    public void Death_freezes_the_player_until_respawn_at_the_checkpoint()
    {
        var script = player.GetComponent<PlayerScript>();
        Scene.Step();
        var crate = GrabCrate();
        // The checkpoint, at x 10, is touched before the spikes. Dying sets isDead and Dead, lets
        // go of the crate and ignores walking input, and Respawn puts the player back at the
        // checkpoint.
        Touch("OnTriggerEnter2D", GameObject.Find("Checkpoint").GetComponent<Collider2D>());
        Touch("OnTriggerEnter2D", GameObject.Find("Spikes").GetComponent<Collider2D>());
        Assert.True(script.isDead);
        Assert.True(anim.GetBool("Dead"));
        Assert.Null(crate.transform.parent);
        Input.SetAxis("Horizontal", 1);
        Scene.Step();
        Assert.Equal(0, Body(player).velocity.x);

        player.SendMessage("Respawn");
        Assert.Equal(new Vector3(10, 0, 0), player.transform.position);
        Assert.False(script.isDead);
    }

    [Fact]
    public void P_skips_along_the_respawn_list_and_stops_at_its_end()
    {
        Scene.Step();
        // Without a RespawnList, P leaves the player at the origin.
        PressAndStep(KeyCode.P);
        Assert.Equal(new Vector3(0, 0, 0), player.transform.position);

        Scene.Clear();
        player = Level.Build();
        var list = new GameObject("RespawnList");
        foreach (var (name, x) in new[] { ("A", 10), ("B", 20), ("C", 30) })
        {
            var point = new GameObject(name);
            point.transform.position = new Vector3(x, 0, 0);
            point.transform.parent = list.transform;
        }
        Scene.Step();
        // With points at 10, 20 and 30, the first P lands at 20, and further presses stop at the
        // last point, 30.
        PressAndStep(KeyCode.P);
        Assert.Equal(20, player.transform.position.x);
        PressAndStep(KeyCode.P);
        PressAndStep(KeyCode.P);
        Assert.Equal(30, player.transform.position.x);
    }

    [Fact]
    public void The_camera_follows_above_and_behind_the_player()
    {
        player.transform.position = new Vector3(2, 1, 0);
        Scene.Step();
        // The camera sits 0.5 above the player and 10 back, so (2, 1) gives (2, 1.5, -10).
        Assert.Equal(new Vector3(2, 1.5f, -10), Camera.main.transform.position);
    }

    [Fact]
    public void A_zoom_zone_eases_the_camera_to_its_size()
    {
        var zone = Collider("Zoom", "camChange");
        var zoom = zone.gameObject.AddComponent<camChange>();
        zoom.camSize = 6;
        Scene.Step();
        // Entering a camChange zone with camSize 6 eases orthographicSize toward 6. After five
        // steps it is partway, and after fifty more it equals 6 exactly and interpolate is off.
        Touch("OnTriggerEnter2D", zone);
        Steps(5);
        Assert.InRange(Camera.main.orthographicSize, 3.62f, 5.99f);
        Steps(50);
        Assert.Equal(6, Camera.main.orthographicSize);
        Assert.False(zoom.interpolate);
    }

    [Fact]
    public void Sound_events_play_the_clip_at_0_7_from_each_script_that_answers()
    {
        var clip = new AudioClip { name = "step" };
        Scene.Step();
        // playAudio stores the clip on both ControllerScript and PlayerScript, while playAudio2
        // plays its clip once.
        player.SendMessage("playAudio", clip);
        Assert.Same(clip, controller.clip);
        Assert.Same(clip, player.GetComponent<PlayerScript>().clip);
        var clip2 = new AudioClip { name = "land" };
        player.SendMessage("playAudio2", clip2);
        // playAudio is answered by both PlayerScript and ControllerScript on the Player.
        Assert.Equal(new[] { (clip, 0.7f), (clip, 0.7f), (clip2, 0.7f) }, player.GetComponent<AudioSource>().oneShots);
    }
}
