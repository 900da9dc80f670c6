/*
 * Exercises the level scripts other than the player controller by building objects in an emptied
 * scene, stepping it, and sending the Unity messages that collisions, triggers, animation events
 * and input would send. Some tests start from Level.Build, which returns the player and leaves
 * named objects such as Button, Barrier and Main Camera to find. Others add bare objects with
 * Level.Add and attach one script each. The helpers Shown and Barrier read and make barriers, and
 * Music makes an audio object for the music tests. Assertions read velocities, scales, animator
 * bools, enabled flags and the loaded level.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class LevelTests : SceneTest
{
    /// <summary>
    /// True only when both the collider and the sprite renderer are enabled, so a barrier with
    /// either one turned off counts as hidden.
    /// </summary>
    static bool Shown(GameObject barrier)
    {
        return barrier.GetComponent<Collider2D>().enabled && barrier.GetComponent<SpriteRenderer>().enabled;
    }

    static GameObject Barrier(string name)
    {
        // Placed at (50, 50), away from the built level. The object from Level.Add already carries
        // the Collider2D that Shown reads, so only the sprite renderer and BarrierScript are
        // added.
        var barrier = Level.Add(name, 50, 50);
        barrier.AddComponent<SpriteRenderer>();
        barrier.AddComponent<BarrierScript>();
        return barrier;
    }

    [Fact]
    public void A_pressed_button_hides_its_barrier_until_released()
    {
        Level.Build();
        var button = GameObject.Find("Button");
        var barrier = GameObject.Find("Barrier");
        Scene.Step();
        // Two contacts enter, so the button has to count them: the first exit below must not
        // release it while one contact remains.
        button.SendMessage("OnCollisionEnter2D", new Collision2D());
        button.SendMessage("OnCollisionEnter2D", new Collision2D());
        Scene.Step();
        Assert.True(button.GetComponent<Animator>().GetBool("Activated"));
        Assert.False(barrier.GetComponent<Collider2D>().enabled);
        Assert.False(barrier.GetComponent<SpriteRenderer>().enabled);

        // The player steps off while the crate still rests on the button.
        button.SendMessage("OnCollisionExit2D", new Collision2D());
        Scene.Step();
        Assert.True(button.GetComponent<Animator>().GetBool("Activated"));
        Assert.False(barrier.GetComponent<Collider2D>().enabled);

        // The second exit brings the count to zero, so Activated clears and the barrier's collider
        // and sprite both come back.
        button.SendMessage("OnCollisionExit2D", new Collision2D());
        Scene.Step();
        Assert.False(button.GetComponent<Animator>().GetBool("Activated"));
        Assert.True(Shown(barrier));
    }

    [Fact]
    public void The_ball_follows_a_near_player_in_its_world_and_presses_buttons()
    {
        var player = Level.Build();
        // The ball is 1.5 along x, within its Distance of 2. With Horizontal at 1 it takes the
        // player's walking velocity of (5, 0).
        var ball = Level.Add("Ball", 1.5f, 0);
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<BallScript>().Distance = 2;
        Input.SetAxis("Horizontal", 1);
        Scene.Step();
        Assert.Equal(new Vector2(5, 0), Body(ball).velocity);

        // Neither case may move the ball, so the (0, -1) set just before must survive the step. At
        // layer 8 the ball is in the other world from the player on layer 0, and at x 5 it is
        // beyond Distance.
        foreach (var (layer, x) in new[] { (8, 1.5f), (0, 5f) })
        {
            ball.layer = layer;
            ball.transform.position = new Vector3(x, 0, 0);
            Body(ball).velocity = new Vector2(0, -1);
            Scene.Step();
            Assert.Equal(new Vector2(0, -1), Body(ball).velocity);
        }

        var button = GameObject.Find("Button");
        // The ball reacts to a trigger tagged Button. The barrier's Hide flag follows the enter
        // and the exit at once, with no step between.
        button.tag = "Button";
        ball.SendMessage("OnTriggerEnter2D", button.GetComponent<Collider2D>());
        Assert.True(GameObject.Find("Barrier").GetComponent<BarrierScript>().Hide);
        ball.SendMessage("OnTriggerExit2D", button.GetComponent<Collider2D>());
        Assert.False(GameObject.Find("Barrier").GetComponent<BarrierScript>().Hide);
    }

    [Fact]
    public void An_activated_block_moves_and_reverses_at_switches_and_its_enemy_faces_the_way()
    {
        var go = Level.Add("Block", 0, 0);
        go.AddComponent<Rigidbody2D>();
        var block = go.AddComponent<BlockScript>();
        block.directionx = 1;
        go.AddComponent<FlipEnemy>();
        // Before Activate the block stays still, yet FlipEnemy already sets localScale.x to -1 for
        // directionx 1.
        Scene.Step();
        Assert.Equal(Vector2.zero, Body(go).velocity);
        Assert.Equal(-1, go.transform.localScale.x);

        go.SendMessage("Activate");
        Scene.Step();
        Assert.Equal(new Vector2(1, 0), Body(go).velocity);
        Assert.Equal(-1, go.transform.localScale.x);

        // A trigger tagged switch reverses travel from (1, 0) to (-1, 0) and turns the scale to 1.
        // In both states shown, scale x is the opposite sign of the direction.
        go.SendMessage("OnTriggerEnter2D", Collider("Switch", "switch"));
        Scene.Step();
        Assert.Equal(new Vector2(-1, 0), Body(go).velocity);
        Assert.Equal(1, go.transform.localScale.x);
    }

    [Fact]
    public void A_counter_activates_its_target_only_with_the_required_inputs()
    {
        var barrier = Barrier("Barrier");
        var counter = new GameObject("Counter").AddComponent<multAct>();
        counter.requiredActivate = 2;
        counter.activationObject = barrier;
        // With requiredActivate at 2, the first Activate leaves the barrier shown and the second
        // hides it. One DisActivate then falls below the count and shows it again. Each message
        // gets two steps before the check.
        foreach (var (message, shown) in new[] { ("Activate", true), ("Activate", false), ("DisActivate", true) })
        {
            counter.SendMessage(message);
            Steps(2);
            Assert.Equal(shown, Shown(barrier));
        }
    }

    [Fact]
    public void A_crate_turns_off_its_child_while_carried_activates_it_and_stays_on_its_target()
    {
        var crate = Level.Add("Crate", 0, 0).AddComponent<CrateScript>();
        var inside = Collider("Inside").GetComponent<BoxCollider2D>();
        crate.child = inside.gameObject;
        // pickedUp turns the child's collider off and dropped turns it on again, each seen after
        // one step.
        crate.SendMessage("pickedUp");
        Scene.Step();
        Assert.False(inside.enabled);
        crate.SendMessage("dropped");
        Scene.Step();
        Assert.True(inside.enabled);

        var child = Barrier("Barrier");
        crate.child = child;
        // Activate is passed on to the child, so a barrier child's sprite is hidden two steps
        // later.
        crate.SendMessage("Activate");
        Steps(2);
        Assert.False(child.GetComponent<SpriteRenderer>().enabled);

        // Once target is set, one step puts the crate exactly at the target's position.
        crate.target = new GameObject("Target").transform;
        crate.target.position = new Vector3(4, 2, 0);
        Scene.Step();
        Assert.Equal(new Vector3(4, 2, 0), crate.transform.position);
    }

    [Fact]
    public void A_grabbed_opposite_block_drives_the_other_against_the_player()
    {
        Level.Build();
        var other = new GameObject("Other").AddComponent<Rigidbody2D>();
        var go = Level.Add("Opposite", 50, 50);
        // The block's own (1, 1) velocity shows that grabbing zeroes it.
        go.AddComponent<Rigidbody2D>().velocity = new Vector2(1, 1);
        go.AddComponent<OppositeBlock>().otherBlock = other.gameObject;
        Scene.Step();
        // While grabbed with Horizontal at 1, the other block gets (-5, 0). That is the player's
        // speed of 5 mirrored, and its vertical 3 is overwritten.
        go.SendMessage("pickedUp");
        other.velocity = new Vector2(0, 3);
        Input.SetAxis("Horizontal", 1);
        Scene.Step();
        Assert.Equal(new Vector2(-5, 0), other.velocity);
        Assert.Equal(Vector2.zero, Body(go).velocity);

        // After dropped, the other block is no longer driven and keeps the zero velocity set
        // before the step.
        go.SendMessage("dropped");
        other.velocity = Vector2.zero;
        Scene.Step();
        Assert.Equal(Vector2.zero, other.velocity);
    }

    [Fact]
    public void A_scene_change_trigger_a_level_exit_and_a_finished_movie_load_the_next_level()
    {
        var player = Level.Build();
        Scene.Step();
        // A trigger tagged sceneChange loads level 1 at once, and the player no longer exists
        // afterwards.
        player.SendMessage("OnTriggerEnter2D", Collider("Exit", "sceneChange"));
        Assert.Equal(1, Application.loadedLevel);
        Assert.Null(GameObject.Find("Player"));

        var door = Level.Add("Door", 0, 0).AddComponent<LoadLevelNext>();
        // LoadLevelNext answers a plain untagged collider and goes from level 1 to level 2, the
        // level after the current one.
        door.SendMessage("OnTriggerEnter2D", Collider("Ball"));
        Assert.Equal(2, Application.loadedLevel);

        var movie = new MovieTexture { audioClip = new AudioClip() };
        var screen = new GameObject("Screen");
        screen.AddComponent<Renderer>().material.mainTexture = movie;
        var sound = screen.AddComponent<AudioSource>();
        // The movie is found through the renderer's main texture. Over three steps the movie
        // starts, the AudioSource takes the movie's audioClip and plays, and the level stays at 2.
        // One step after the movie stops, level 3 loads.
        screen.AddComponent<MovieScript>();
        Steps(3);
        Assert.True(movie.isPlaying);
        Assert.Same(movie.audioClip, sound.clip);
        Assert.True(sound.isPlaying);
        Assert.Equal(2, Application.loadedLevel);
        movie.Stop();
        Scene.Step();
        Assert.Equal(3, Application.loadedLevel);
    }

    [Fact]
    public void Escape_pauses_time_and_music_and_exit_game_clears_everything_for_the_menu()
    {
        var player = Level.Build();
        var camera = GameObject.Find("Main Camera");
        var music = camera.GetComponent<AudioSource>();
        // The camera's music is started first so that pausing can be seen to stop it. While
        // paused, walking input leaves the player with no x velocity.
        music.Play();
        Input.PressKey(KeyCode.Escape);
        Scene.Step();
        Input.SetAxis("Horizontal", 1);
        Steps(2);
        Assert.True(camera.GetComponent<Pause>().isPause);
        Assert.Equal(0, Time.timeScale);
        Assert.False(music.isPlaying);
        Assert.Equal(0, Body(player).velocity.x);

        // A second Escape unpauses, restoring timeScale 1 and resuming the music.
        Input.PressKey(KeyCode.Escape);
        Scene.Step();
        Assert.Equal(1, Time.timeScale);
        Assert.True(music.isPlaying);

        // An object kept with DontDestroyOnLoad must still be cleared. The Player survives the
        // third Escape, so nothing is removed until exit game is clicked; that click also restores
        // timeScale 1 and loads Main Menu.
        Object.DontDestroyOnLoad(new GameObject("Kept"));
        Input.PressKey(KeyCode.Escape);
        Scene.Step();
        Assert.NotNull(GameObject.Find("Player"));
        GUILayout.Click("exit game");
        Scene.Step();
        Assert.Empty(Object.FindObjectsOfType<GameObject>());
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("Main Menu", Application.loadedLevelName);
    }

    [Fact]
    public void Escape_shows_and_hides_the_pause_menu()
    {
        var menu = new GameObject("PauseMenu");
        menu.SetActive(false);
        new GameObject("Pauser").AddComponent<PauseGame>().pauseMenu = menu;
        // The menu starts inactive, so Find misses it. The first Escape activates it and the
        // second deactivates it again.
        foreach (var shown in new[] { true, false })
        {
            Input.PressKey(KeyCode.Escape);
            Scene.Step();
            Assert.Equal(shown, GameObject.Find("PauseMenu") != null);
        }
    }

    [Fact]
    public void Menu_labels_light_up_and_menu_buttons_load_levels_and_remove_music()
    {
        var text = new GameObject("Play").AddComponent<Text>();
        var label = text.gameObject.AddComponent<MenuButton>();
        // The label is driven through the pointer interfaces directly: red on enter, white on
        // exit.
        label.theText = text;
        ((IPointerEnterHandler)label).OnPointerEnter(new PointerEventData());
        Assert.Equal(Color.red, text.color);
        ((IPointerExitHandler)label).OnPointerExit(new PointerEventData());
        Assert.Equal(Color.white, text.color);

        var music = new GameObject("Music");
        music.AddComponent<AudioSource>();
        var ui = new GameObject("UI").AddComponent<UILoadOnClick>();
        // StopMusic removes the AudioSource component but leaves the Music object itself, and
        // LoadScene loads by index.
        ui.StopMusic();
        Assert.Null(music.GetComponent<AudioSource>());
        Assert.NotNull(GameObject.Find("Music"));
        ui.LoadScene(2);
        Assert.Equal(2, Application.loadedLevel);
    }

    /// <summary>
    /// Steps once before returning, so callers see what the script did on its first frame, such as
    /// destroying itself as a duplicate.
    /// </summary>
    static GameObject Music<T>(string name) where T : MonoBehaviour, new()
    {
        var go = new GameObject(name);
        go.AddComponent<AudioSource>();
        go.AddComponent<T>();
        Scene.Step();
        return go;
    }

    [Fact]
    public void Music_objects_stay_single_stop_other_music_and_play_clips()
    {
        var other = new GameObject("Other").AddComponent<AudioSource>();
        other.Play();
        // StopMusic stops other playing sources, keeps the first instance as StopMusic.Instance,
        // and destroys a later copy while the first keeps playing. It then survives LoadLevel(1).
        var first = Music<StopMusic>("Menu Music");
        Assert.False(other.isPlaying);
        Assert.True(first.GetComponent<AudioSource>().isPlaying);
        Assert.Null(GameObject.Find(Music<StopMusic>("Second Music").name));
        Assert.Same(first.GetComponent<StopMusic>(), StopMusic.Instance);
        Assert.True(first.GetComponent<AudioSource>().isPlaying);
        Application.LoadLevel(1);
        Assert.NotNull(GameObject.Find("Menu Music"));

        // PlayAudioMenu also destroys a second copy, but one created after LoadLevel(2) becomes
        // Instance.
        Music<PlayAudioMenu>("Menu");
        Assert.Null(GameObject.Find(Music<PlayAudioMenu>("Menu 2").name));
        Application.LoadLevel(2);
        var next = Music<PlayAudioMenu>("Menu 3");
        Assert.Same(next.GetComponent<PlayAudioMenu>(), PlayAudioMenu.Instance);

        // PlayAudioGame leaves no AudioSource in the scene, yet the Menu Music object remains.
        Music<PlayAudioGame>("Game");
        Assert.Empty(Object.FindObjectsOfType<AudioSource>());
        Assert.NotNull(GameObject.Find("Menu Music"));

        var clip = new AudioClip();
        var speaker = new GameObject("Speaker").AddComponent<AudioSource>();
        // playAudio plays the clip once at volume 0.7 through the object's AudioSource.
        speaker.gameObject.AddComponent<PlayAudio>().playAudio(clip);
        Assert.Equal(new[] { (clip, 0.7f) }, speaker.oneShots);
    }
}
