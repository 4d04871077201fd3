/*
 * Checks the player's movement, attacks, jumps, buffs, traps and health against exact values. Each
 * test starts a game on its own save folder and enters level 1. It then alternates Run batches of
 * input and waiting with PlacePlayer, which sets position and zeroes velocity.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : Started
{
    private static Rigidbody2D Body => Player.PlayerMovement.Rb;

    [Fact]
    public void WalkPunchAndThrowKillAnEnemy()
    {
        Start();
        EnterLevel1();
        Run("axis -1", "wait 0.5");
        // Half a second of left input must give the walking speed of 4 within three decimals, and
        // a negative x scale flips the sprite.
        Assert.Equal(-4f, Body.velocity.x, 3);
        Assert.Equal(-1f, Player.transform.localScale.x);
        Assert.Equal(PlayerManager.State.walking, Player.GetState());
        // The Animator's state integer follows the state enum: walking is 1 and attackWalk is 8.
        Assert.Equal(1, Player.GetComponent<Animator>().GetInteger("state"));

        Run("axis 0");
        PlacePlayer(55f);
        Run("wait 0.1");
        // The player starts 1.1 units left of the enemy, and the 0.02 second right tap only turns
        // it to face the enemy before the punch.
        PlacePlayer(Find("WalkerEnemy").transform.position.x - 1.1f);
        Run("axis 1", "wait 0.02", "axis 0", "mouse 0", "wait 0.1");
        Assert.Equal(PlayerManager.State.attack, Player.GetState());
        Assert.True(Player.GetComponent<Animator>().GetBool("attack"));
        Run("wait 0.4");
        Assert.Equal(PlayerManager.State.idle, Player.GetState());
        // One punch leaves the enemy alive, and the throw a second later removes it.
        Assert.NotNull(Find("WalkerEnemy"));
        PlacePlayer(53.6f);
        Run("mouse 1", "wait 0.1");
        Assert.Equal(0f, Body.velocity.x);
        Assert.Equal(PlayerManager.State.throwing, Player.GetState());
        Run("wait 1");
        Assert.Null(Find("WalkerEnemy"));
    }

    [Fact]
    public void MovingDuringAPunchTurnsItIntoAttackWalkThatEndsWalking()
    {
        Start();
        EnterLevel1();
        // Clicking while moving gives attackWalk, which ends in plain walking.
        Run("mouse 0", "axis 1", "wait 0.1");
        Assert.Equal(PlayerManager.State.attackWalk, Player.GetState());
        Assert.Equal(8, Player.GetComponent<Animator>().GetInteger("state"));
        Run("wait 0.5");
        Assert.Equal(PlayerManager.State.walking, Player.GetState());
    }

    [Fact]
    public void AThrownRockFliesTheWayThePlayerFacesThenFallsAndGoesBackToThePool()
    {
        Start();
        EnterLevel1();
        PlacePlayer(41f);
        // Facing left after a short walk sends the rock at -6 on x.
        Run("axis -1", "wait 0.1", "axis 0", "mouse 1", "wait 0.2");
        GameObject rock = Find("Rock(Clone)");
        Assert.Equal(-6f, rock.GetComponent<Rigidbody2D>().velocity.x);
        Assert.Equal(0f, rock.GetComponent<Rigidbody2D>().gravityScale);
        Run("wait 0.3");
        // Gravity starts at 0 and is 0.85 after 0.3 seconds, and the rock is later deactivated
        // rather than destroyed.
        Assert.Equal(0.85f, rock.GetComponent<Rigidbody2D>().gravityScale);
        Run("wait 1.5");
        Assert.False(rock.activeSelf);
    }

    [Fact]
    public void JumpingNeedsGroundAndNoPushing()
    {
        Start();
        EnterLevel1();
        Run("key space", "wait 0.3");
        Assert.Equal(PlayerManager.State.jumping, Player.GetState());
        float top = Player.transform.position.y;
        // A second space press mid jump must not lift the player half a unit higher.
        Run("key space", "wait 0.1");
        Assert.True(Player.transform.position.y < top + 0.5f);
        Run("wait 1");
        Assert.Equal(0.5f, Player.transform.position.y, 2);

        Run("axis -1", "wait 1");
        // Walking left from the start ends in pushing at half the walking speed, and pushing
        // blocks jumping.
        Assert.Equal(PlayerManager.State.pushing, Player.GetState());
        Assert.Equal(-2f, Body.velocity.x, 3);
        Run("key space", "wait 0.1");
        Assert.Equal(0.5f, Player.transform.position.y, 2);
    }

    [Fact]
    public void TheRampIsWalkedAlongItsSurfaceAndAWallStopsThePlayer()
    {
        Start();
        EnterLevel1();
        PlacePlayer(123f);
        Run("axis 1", "wait 1.5");
        Vector2 v = Body.velocity;
        // On the ramp the speed of 4 is kept along a 20 degree slope, not on x alone.
        Assert.Equal(20f, Mathf.Abs(Vector2.Angle(v, Vector2.right)), 0);
        Assert.Equal(4f, v.magnitude, 1);
        Run("axis 0", "wait 1");
        Vector3 resting = Player.transform.position;
        Run("wait 1");
        // Once input stops, the player must not slide on the ramp.
        Assert.Equal(resting, Player.transform.position);

        PlacePlayer(-13f);
        Run("axis -1", "wait 1");
        // A wall stops the walk at x = -14.6.
        Assert.Equal(-14.6f, Player.transform.position.x, 1);
    }

    [Fact]
    public void BuffsLastTheirDurationRestartAndNeverStack()
    {
        Start();
        EnterLevel1();
        Player.PowerUp.Buff(BuffType.SpeedBoost);
        Player.PowerUp.Buff(BuffType.SpeedBoost);
        // A second buff given at once changes nothing, so buffs do not stack.
        Assert.Equal(6f, Player.PlayerMovement.MoveSpeed);
        Run("wait 4");
        Player.PowerUp.Buff(BuffType.SpeedBoost);
        Run("wait 4");
        // The rebuff at 4 seconds restarts the timer, so the speed is still 6 at 8 seconds and is
        // back to 4 by 9.1.
        Assert.Equal(6f, Player.PlayerMovement.MoveSpeed);
        Run("wait 1.1");
        Assert.Equal(4f, Player.PlayerMovement.MoveSpeed);

        Player.PowerUp.Buff(BuffType.DamageBoost);
        Player.PowerUp.Buff(BuffType.DamageBoost);
        Assert.Equal(20, Player.PlayerAttackController.CurrentDamage);
        Player.PowerUp.Buff(BuffType.Invincibility);
        Player.PlayerDamageable.Hit(50);
        // Invincibility blocks the 50 hit until it runs out within 3.1 seconds.
        Assert.Equal(100, Player.PlayerDamageable.Health);
        Run("wait 3.1");
        Player.PlayerDamageable.Hit(50);
        Assert.Equal(50, Player.PlayerDamageable.Health);
    }

    [Fact]
    public void ABuffItemGivesItsBuffAndIsRemoved()
    {
        Start();
        EnterLevel1();
        PlacePlayer(5.5f);
        Run("axis 1", "wait 0.1", "axis 0");
        // Walking right from x = 5.5 for a tenth of a second reaches the SpeedBoost item, which
        // sets the speed to 6.
        Assert.Equal(6f, Player.PlayerMovement.MoveSpeed);
        Run("wait 0.5");
        Assert.Null(Find("SpeedBoost"));
    }

    [Fact]
    public void ATrapHurtsTenAtMostEveryFourTenthsOfASecond()
    {
        Start();
        EnterLevel1();
        PlacePlayer(26f);
        Run("wait 0.1");
        Assert.Equal(90, Player.PlayerDamageable.Health);
        Assert.Equal(PlayerManager.State.hurt, Player.GetState());
        Run("wait 0.3");
        // The trap hits again only 0.4 seconds after its first hit, not at 0.3.
        Assert.Equal(90, Player.PlayerDamageable.Health);
        Run("wait 0.1");
        Assert.Equal(80, Player.PlayerDamageable.Health);
        PlacePlayer(27f);
        Run("wait 0.9");
        Assert.Equal(PlayerManager.State.idle, Player.GetState());
    }

    [Fact]
    public void HealthIsClampedAndTheDeadIgnoreInput()
    {
        Start();
        EnterLevel1();
        Player.PlayerDamageable.Heal(30);
        Assert.Equal(100, Player.PlayerDamageable.Health);
        Player.PlayerDamageable.Hit(150);
        // Health is clamped to 0..100: healing from full stays at 100, and 150 damage stops at 0.
        Assert.Equal(0, Player.PlayerDamageable.Health);
        Run("axis 1", "wait 0.2", "mouse 0");
        // Dead, the player does not move on input.
        Assert.Equal(0.0f, Player.transform.position.x, 2);
        Assert.Equal(PlayerManager.State.death, Player.GetState());
    }
}
