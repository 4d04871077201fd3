/*
 * Runs level 1 enemies against a placed player and checks each enemy's cooldowns, ranges, turning
 * and death. Each test starts the game, enters the level, puts the player at a fixed x and runs
 * input and wait commands. It then asserts on the player's health and on private enemy fields read
 * by name through Field. Punch and HurtAgainOnlyAfter wrap the two steps the tests repeat:
 * stepping up to an enemy to punch it, and timing the gap between two hits.
 */
using UnityEngine;
using Xunit;

public class EnemyTests : Started
{
    private static T Enemy<T>(string name) => Find(name).GetComponent<T>();
    /// <summary>
    /// Tests compare the sign of this x before and after to detect a turn, and multiply by it to
    /// put the player ahead of or behind an enemy.
    /// </summary>
    private static float Facing(EnemyAI enemy) => ((Vector2)Field(enemy, "direction")).x;
    /// <summary>
    /// ToString lets tests compare the state by name, such as "Run" or "Death".
    /// </summary>
    private static string State(string name) => Field(Enemy<EnemyAI>(name), "state").ToString();

    /// <summary>Next to the enemy, facing it, and punching.</summary>
    private static void Punch(string name)
    {
        // Stands 1.1 units left of the enemy; the short axis 1 then axis 0 step turns the player
        // toward it without walking far, and the last wait lets the punch land.
        PlacePlayer(Find(name).transform.position.x - 1.1f);
        Run("axis 1", "wait 0.02", "axis 0", "mouse 0", "wait 0.5");
    }

    /// <summary>Standing at x, the player is hurt once, then not again for quiet seconds, then again within late more.</summary>
    private static void HurtAgainOnlyAfter(float x, float quiet, float late)
    {
        PlacePlayer(x);
        // One hit takes 10 here, so 90 marks the first hit and 80 the second.
        WaitFor(() => Health == 90);
        // InvariantCulture keeps a dot as the decimal point on any locale, so the command reads as
        // "wait 1.7" and not "wait 1,7".
        Run("wait " + quiet.ToString(System.Globalization.CultureInfo.InvariantCulture));
        Assert.Equal(90, Health);
        Run("wait " + late.ToString(System.Globalization.CultureInfo.InvariantCulture));
        Assert.Equal(80, Health);
    }

    [Fact]
    public void ASpiderShootsThePlayerAndIsKilledByPunches()
    {
        Start();
        EnterLevel1();
        PlacePlayer(94.8f);
        Run("wait 1");
        Assert.Equal(90, Health);
        // The first punch leaves the spider alive and the second puts it in Death, so it dies on
        // two punches and its object is gone within 0.5 s.
        Punch("Spider");
        Assert.NotNull(Find("Spider"));
        Punch("Spider");
        Assert.Equal("Death", State("Spider"));
        Run("wait 0.5");
        Assert.Null(Find("Spider"));
    }

    [Fact]
    public void AnEnemyKeepsItsTargetUpToOneUnitPastItsRangeAndClampsItsHealth()
    {
        Start();
        EnterLevel1();
        var spider = Enemy<EnemyAI>("Spider");
        // Distances of 3.5 and 4.9 keep the player as target and 5.2 loses it, so the give-up
        // distance lies between 4.9 and 5.2.
        PlacePlayer(spider.transform.position.x - 3.5f);
        Run("wait 0.2");
        Assert.Same(Player.transform, Field(spider, "target"));
        PlacePlayer(spider.transform.position.x - 4.9f);
        Run("wait 0.2");
        Assert.Same(Player.transform, Field(spider, "target"));
        PlacePlayer(spider.transform.position.x - 5.2f);
        Run("wait 0.2");
        Assert.Null(Field(spider, "target") as Transform);
        // Healing by 50 stops at 20 and damage of 25 stops at 0, so health stays within 0..20.
        spider.ChangeHealth(50);
        Assert.Equal(20, Field(spider, "health"));
        spider.ChangeHealth(-25);
        Assert.Equal(0, Field(spider, "health"));
    }

    [Fact]
    public void ASpiderCoolsDownBetweenLasers()
    {
        Start();
        EnterLevel1();
        // After the first laser hit there is none for 2 s, then one within 0.5 s more, so the
        // spider's cooldown lies between 2 and 2.5 s.
        HurtAgainOnlyAfter(94.8f, 2f, 0.5f);
    }

    [Fact]
    public void ABoarChargesThenIdlesAtItsOwnSpeedAndHitsOncePerAttackTime()
    {
        Start();
        EnterLevel1();
        var boar = Enemy<Boar>("Boar");
        // 2.5 units along its facing puts the player in front of the boar, which within 0.3 s is
        // charging at speed 3.5.
        PlacePlayer(boar.transform.position.x + 2.5f * Facing(boar));
        Run("wait 0.3");
        Assert.Equal("Run", State("Boar"));
        Assert.Equal(3.5f, Field(boar, "speed"));
        // The hit must come within 1 s; CanAttack false straight after and no second hit over 0.8
        // s show the attack cooldown.
        WaitFor(() => Health == 90, 1f);
        Assert.False(boar.CanAttack);
        Run("wait 0.8");
        Assert.Equal(90, Health);
        // At x 45 the boar loses the player and within 2 s is back in Idle at speed 1.5.
        PlacePlayer(45f);
        Run("wait 2");
        Assert.Equal("Idle", State("Boar"));
        Assert.Equal(1.5f, Field(boar, "speed"));
    }

    [Fact]
    public void BoarsOneFleesAndGivesUpAndBoarThreeSeesBehind()
    {
        Start();
        EnterLevel1();
        var boar1 = Enemy<Boar>("Boar1");
        float ahead = Facing(boar1);
        PlacePlayer(boar1.transform.position.x + 2.5f * ahead);
        Run("wait 0.3");
        Assert.Equal("Run", State("Boar1"));
        // The velocity sign opposite to its old facing shows Boar1 running away from the player.
        Assert.Equal(-ahead, Mathf.Sign(boar1.GetComponent<Rigidbody2D>().velocity.x));
        PlacePlayer(45f);
        // Only 0.04 s after the player leaves, Boar1 is already Idle at speed 1.5.
        Run("wait 0.04");
        Assert.Equal("Idle", State("Boar1"));
        Assert.Equal(1.5f, Field(boar1, "speed"));

        var boar3 = Enemy<Boar>("Boar3");
        // This puts the player at Boar3's back, so Run here shows it detects from behind.
        float behind = -Facing(boar3);
        PlacePlayer(boar3.transform.position.x + 2.5f * behind);
        Run("wait 0.3");
        Assert.Equal("Run", State("Boar3"));
    }

    [Fact]
    public void AWalkerTurnsAtTheEndOfItsPen()
    {
        Start();
        EnterLevel1();
        var walker = Enemy<WalkerEnemy>("WalkerEnemy");
        float first = Facing(walker);
        // Waits up to 10 s for the direction to flip; afterwards localScale.x equals the old
        // direction x, and the walker must still be within 54.5..59.5.
        WaitFor(() => Facing(walker) == -first, 10f);
        Assert.Equal(first, walker.transform.localScale.x);
        Assert.InRange(walker.transform.position.x, 54.5f, 59.5f);
    }

    [Fact]
    public void APlantShootsAPeaEachCycle()
    {
        Start();
        EnterLevel1();
        // The second pea lands between 1.7 and 2.1 s after the first.
        HurtAgainOnlyAfter(104.5f, 1.7f, 0.4f);
        // A pea clone that is still found must be inactive; no clone at all also passes.
        Assert.False(Find("Pea(Clone)")?.activeSelf ?? false);
    }

    [Fact]
    public void ABeeAttacksOncePerAttackTimeAndStopsWhenKilled()
    {
        Start();
        EnterLevel1();
        HurtAgainOnlyAfter(114f, 1.6f, 0.6f);
        var bee = Enemy<SmallBee>("SmallBee");
        // 10 damage kills the bee and sets Deadth at once; health still at 80 after 3 s shows the
        // dead bee lands no more hits.
        bee.ChangeHealth(-10);
        Assert.True(bee.GetComponent<Animator>().GetBool("Deadth"));
        Run("wait 3");
        Assert.Equal("Deadth", State("SmallBee"));
        Assert.Equal(80, Health);
    }

    [Fact]
    public void SpikesJumpToTheFarthestEndAndTakeTheirParentWhenKilled()
    {
        Start();
        EnterLevel1();
        GameObject attack = Find("SpikesAttack");
        var spikes = Enemy<Enemy_Spikes>("Spikes");
        // Once the attack collider turns on, 1.1 s later the spikes stand at 122 if they started
        // left of 120, else at 118, with x scale -1 or 1 to match.
        WaitFor(() => attack.GetComponent<Collider2D>().enabled);
        Vector3 from = spikes.transform.position;
        Run("wait 1.1");
        Assert.Equal(from.x < 120f ? 122f : 118f, spikes.transform.position.x, 2);
        Assert.Equal(from.x < 120f ? -1f : 1f, spikes.transform.localScale.x);
        WaitFor(() => !attack.GetComponent<Collider2D>().enabled);
        // 20 damage kills the spikes, and within 0.6 s their parent EnemySpikes is gone as well.
        spikes.ChangeHealth(-20);
        Run("wait 0.6");
        Assert.Null(Find("EnemySpikes"));
    }
}
