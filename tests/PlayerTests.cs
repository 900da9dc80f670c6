using GameProject;
using UnityEngine;
using Xunit;

// The stand-in's scene is static, as Unity's is: tests run one at a time, each on an empty scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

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
}

public class PlayerTests : SceneTest
{
    readonly GameObject player;

    public PlayerTests()
    {
        player = Level.Build();
    }

    [Fact]
    public void Walking_sets_speed_and_faces_the_way()
    {
        Input.SetAxis("Horizontal", 1);
        Scene.Step();
        Assert.Equal(5, Body(player).velocity.x);

        Input.SetAxis("Horizontal", -1);
        Scene.Step();
        Assert.Equal(-5, Body(player).velocity.x);
        Assert.Equal(-1, player.transform.localScale.x);
    }
}
