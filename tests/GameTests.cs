/*
 * Checks the level by feeding key lines to Host.Step and reading positions, bodies, health and the
 * loaded level from the shared scene. The constructor rebuilds the level before each test, since
 * xUnit makes a new instance for each one. Helpers look objects up by name, compare only the
 * player's x and y, and move the player onto an object for one frame so that its enter event
 * fires.
 */
using UnityEngine;
using Xunit;

// One class, since the engine's scene is shared; each test builds the host's level afresh.
public class GameTests
{
    public GameTests()
    {
        Host.Build();
    }

    private static Transform Find(string name) => GameObject.Find(name).transform;

    private static player_control Player => GameObject.Find("Player").GetComponent<player_control>();

    private static Rigidbody Body(string name) => GameObject.Find(name).GetComponent<Rigidbody>();

    private static void AssertPlayerAt(Vector3 expected)
    {
        Assert.Equal(expected.x, Find("Player").position.x, 0.001);
        Assert.Equal(expected.y, Find("Player").position.y, 0.001);
    }

    private static void Touch(string name)
    {
        Find("Player").position = Find(name).position;
        Host.Step("");
    }

    [Fact]
    public void WalksWithArrowsAndLetters()
    {
        // Expects a walking speed of 5 a second: 12 frames of 1/60 s take 0.2 s and move 1 unit;
        // then "a 24" takes the player to -1, "d 6" to -0.5 and "left 6" back to -1.
        Host.Step("right 12");
        AssertPlayerAt(new Vector3(1, 1, 0));
        Host.Step("a 24");
        Host.Step("d 6");
        Host.Step("left 6");
        AssertPlayerAt(new Vector3(-1, 1, 0));
    }

    [Fact]
    public void InvertTurnsTheControlsAfterHalfASecond()
    {
        // Invert is sent before these 12 frames, yet right still moves right; once 30 frames, half
        // a second, have passed, right moves the player back by 1.
        Host.Step("Invert right 12");
        Host.Step("18");
        AssertPlayerAt(new Vector3(1, 1, 0));
        Host.Step("right 12");
        AssertPlayerAt(new Vector3(0, 1, 0));
        Host.Step("Invert 30");
        Host.Step("right 12");
        AssertPlayerAt(new Vector3(1, 1, 0));
    }

    [Fact]
    public void JumpsOnlyFromTheGround()
    {
        Find("Player").position = new Vector3(0, 2, 0);
        Host.Step("space");
        Assert.Equal(0, Body("Player").velocity.y);
        Find("Player").position = new Vector3(0, 1, 0);
        // A step without space releases it, so the next space counts as a new press.
        Host.Step("");
        Host.Step("space 3");
        Assert.Equal(16, Body("Player").velocity.y, 0.001);
    }

    [Fact]
    public void DecrementHealthTakesAHundred()
    {
        Host.Step("DecrementHealth");
        Assert.Equal(0, Player.health);
    }

    [Fact]
    public void RotatorTurnsTheLevelAboutThePlayerFor172Seconds()
    {
        Host.Step("left 40");
        var at = Find("Player").position;
        var before = Find("Rotator").position - at;
        Host.Step("right 60");
        AssertPlayerAt(at);
        var after = Find("Rotator").position - at;
        // The Rotator has swung below the player while keeping its distance, since it started
        // level with the player, offset along x only.
        Assert.True(after.y < -0.5);
        Assert.Equal(before.x * before.x, after.x * after.x + after.y * after.y, 0.001);
        Host.Step("40");
        Assert.True(Player.inRotation);
        Host.Step("5");
        var turned = Find("Level").rotation;
        Host.Step("right 6");
        Assert.True(turned == Find("Level").rotation);
        AssertPlayerAt(at + new Vector3(0.5f, 0, 0));
        Host.Build();
        Time.deltaTime = 1f / 30;
        Touch("Rotator");
        Host.Step("60");
        // Sixty frames of 1/30 s span 2 s; z² = 0.5 means z ≈ 0.707, a quarter turn about z.
        Assert.Equal(0.5, Find("Level").rotation.z * Find("Level").rotation.z, 0.03);
    }

    [Fact]
    public void BlockFallsOnlyWhileTheLevelIsLevel()
    {
        Host.Step("");
        Assert.True(Body("Block").useGravity);
        Host.Step("left 60");
        Assert.False(Body("Block").useGravity);
    }

    [Fact]
    public void GatesLeadBothWaysBesideTheirPartner()
    {
        foreach (var (gate, partner) in new[] { ("Gate11", "Gate12"), ("Gate12", "Gate11"), ("Gate21", "Gate22"), ("Gate22", "Gate21") })
        {
            Touch(gate);
            AssertPlayerAt(Find(partner).position + new Vector3(-2, 1, 0));
        }
    }

    [Fact]
    public void EntranceAndTrap2MoveThePlayer()
    {
        Touch("Entrance");
        AssertPlayerAt(Find("Trap1").position);
        Touch("Trap2");
        AssertPlayerAt(Find("Trap3").position);
    }

    [Fact]
    public void WallTriggerFloatsEveryBox()
    {
        Touch("WallTrigger");
        for (var i = 48; i <= 54; i++)
        {
            Assert.False(Body("Box0" + i).useGravity);
        }
    }

    [Fact]
    public void WalkingRightEndsInTheEnding()
    {
        Host.Step("right 300");
        Assert.Equal("Ending", Application.loadedLevelName);
    }

    [Fact]
    public void OnlyThePlayerSetsOffTriggers()
    {
        var block = GameObject.Find("Block").GetComponent<Collider>();
        foreach (var trigger in new[] { "Gate11", "Entrance", "WallTrigger", "Exit" })
        {
            // The Block's collider goes straight to each trigger; the player must stay put, no
            // Rigidbody may appear on the boxes and the level must stay loaded.
            GameObject.Find(trigger).SendMessage("OnTriggerEnter", block);
        }
        AssertPlayerAt(new Vector3(0, 1, 0));
        Assert.Null(Body("Box048"));
        Assert.Equal(Host.LevelName, Application.loadedLevelName);
    }
}
