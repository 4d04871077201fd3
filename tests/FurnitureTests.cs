/*
 * Checks level 1 scenery that reacts to the player or runs on timers: a falling platform,
 * breakable rock and crate, the spiked ball and spinner, a moving platform, and the spike, fire,
 * start point and rock head animations. Each test places the player or waits, then asserts on
 * positions, colliders and Animator parameters at chosen times.
 */
using UnityEngine;
using Xunit;

public class FurnitureTests : Started
{
    private static void PunchAt(float x)
    {
        // Stands 1.05 units left of x and turns right before punching, so the punch reaches the
        // object at x.
        PlacePlayer(x - 1.05f);
        Run("axis 1", "wait 0.02", "axis 0", "mouse 0", "wait 0.5");
    }

    [Fact]
    public void APlatformFallsUnderThePlayerAndARockBreaksUnderPunches()
    {
        Start();
        EnterLevel1();
        PlacePlayer(34f, 2f);
        // Once the player has landed, the platform has sunk to 1.2 by 0.5 s. By 0.7 s it is
        // falling with its collider off, so the player drops through. It is below 0.8 by 1.2 s and
        // destroyed by 1.7 s.
        WaitFor(() => Player.transform.position.y < 1.9f);
        Run("wait 0.5");
        Assert.Equal(1.2f, Find("FallingPlatform").transform.position.y, 2);
        Run("wait 0.2");
        Assert.True(Find("FallingPlatform").GetComponent<Animator>().GetBool("Falling"));
        Assert.False(Find("FallingPlatform").GetComponent<Collider2D>().enabled);
        Run("wait 0.5");
        Assert.True(Find("FallingPlatform").transform.position.y < 0.8f);
        Run("wait 0.5");
        Assert.Null(Find("FallingPlatform"));

        // One punch leaves the rock at Hardness 5; the second turns its collider off, and the rock
        // is destroyed within 0.1 s.
        PunchAt(50f);
        Assert.Equal(5f, Find("BreakableRock").GetComponent<Animator>().GetFloat("Hardness"));
        PunchAt(50f);
        Assert.False(Find("BreakableRock").GetComponent<Collider2D>().enabled);
        Run("wait 0.1");
        Assert.Null(Find("BreakableRock"));
    }

    [Fact]
    public void ABreakableBreaksOnlyBelowZero()
    {
        Start();
        EnterLevel1();
        var crate = Find("Crate").GetComponent<Breakable>();
        // A hit of 10 leaves the crate standing and 1 more breaks it, which with the test name
        // puts its health at 10: breaking needs it below zero, not at zero.
        crate.Hit(10);
        Run("wait 0.5");
        Assert.True(crate.GetComponent<Collider2D>().enabled);
        crate.Hit(1);
        Assert.False(crate.GetComponent<Collider2D>().enabled);
        Run("wait 0.5");
        Assert.Null(Find("Crate"));
    }

    [Fact]
    public void TheSpikedBallLaysItsChainAndTurnsClockwiseWhileTheSpinnerTurnsBack()
    {
        Start();
        Run("click Play", "click Level1", "wait 1.02");
        Transform pivot = Find("SpikedBall").transform;
        // Chain2 at 0.6 and Ball at 2.37 from the pivot show the chain laid out along the arm.
        Assert.Equal(0.6f, Vector2.Distance(pivot.position, Find("Chain2").transform.position), 3);
        Assert.Equal(2.37f, Vector2.Distance(pivot.position, Find("Ball").transform.position), 3);
        Transform spinner = Find("Spinner").transform;
        float angle = pivot.eulerAngles.z, spun = spinner.eulerAngles.z;
        // Over one second the pivot's z angle falls 90 and the spinner's rises 90; in Unity a
        // falling z angle turns clockwise.
        Run("wait 1");
        Assert.Equal(angle - 90f, pivot.eulerAngles.z, 1);
        Assert.Equal(spun + 90f, spinner.eulerAngles.z, 1);
    }

    [Fact]
    public void AMovingPlatformCarriesThePlayerAndDropsItOnLeaving()
    {
        Start();
        EnterLevel1();
        Transform platform = Find("MovingPlatform").transform;
        // Dropped from y 2 onto the platform, the player becomes its child, so their x offset
        // holds to 0.1 as the platform moves; the jump on space detaches it.
        PlacePlayer(platform.position.x, 2f);
        Run("wait 0.5");
        Assert.Same(platform, Player.transform.parent);
        float offset = Player.transform.position.x - platform.position.x;
        Run("wait 1");
        Assert.Equal(offset, Player.transform.position.x - platform.position.x, 1);
        Run("key space", "wait 0.3");
        Assert.Null(Player.transform.parent);
    }

    [Fact]
    public void SpikesFireAndTheStartPointCycleOnTheirTimers()
    {
        Start();
        Run("click Play", "click Level1", "wait 1.02");
        Animator spike = Find("Spike").GetComponent<Animator>(), fire = Find("Fire").GetComponent<Animator>();
        Animator start = Find("StartPoint").GetComponent<Animator>(), rockHead = Find("RockHead").GetComponent<Animator>();
        // Spike and fire are on at first, off after 1 s and on again after 2 s, while the start
        // point stops moving within those 2 s.
        Assert.True(spike.GetBool("Up"));
        Assert.True(fire.GetBool("FireOn"));
        Assert.True(start.GetBool("Moving"));
        Run("wait 1");
        Assert.False(spike.GetBool("Up"));
        Assert.False(fire.GetBool("FireOn"));
        Run("wait 1");
        Assert.True(spike.GetBool("Up"));
        Assert.True(fire.GetBool("FireOn"));
        Assert.False(start.GetBool("Moving"));
        // The rock head is blinking at 5 s and has stopped 0.3 s later.
        Run("wait 3");
        Assert.True(rockHead.GetBool("Blink"));
        Run("wait 0.3");
        Assert.False(rockHead.GetBool("Blink"));
    }
}
