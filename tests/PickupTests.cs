/*
 * Checks keys, the door, the chests and fruit in level 1. Keys walked through are parented to
 * numbered key slots; the door and chests each use up a key, and the golden chest pays five coins.
 * Fruit heals the player, and each pickup disappears once its effect has run.
 */
using UnityEngine;
using Xunit;

public class PickupTests : Started
{
    /// <summary>
    /// Tests tell which key a slot holds by comparing a key's parent with these slot transforms.
    /// </summary>
    private static Transform Slot(int n) => Find("KeySlot" + n).transform;

    [Fact]
    public void KeysOpenTheDoorAndTheChestsAndTheGoldenChestPays()
    {
        Start();
        EnterLevel1();
        // Walking right from x 10 puts the door key in slot 1 and the chest key in slot 2 within
        // 0.6 s; the door then uses its key, rises above 1.5 and is destroyed 2 s later.
        PlacePlayer(10f);
        Run("axis 1", "wait 0.6");
        Assert.Same(Slot(1), Find("DoorKey").transform.parent);
        Assert.Same(Slot(2), Find("ChestKey").transform.parent);
        Run("wait 1", "axis 0");
        Assert.Null(Find("DoorKey"));
        Assert.True(Find("Door").transform.position.y > 1.5f);
        Run("wait 2");
        Assert.Null(Find("Door"));

        // Further walking takes the master key into the freed slot 1; the chest uses the chest key
        // and the golden chest the master key, adding 5 coins to the HUD and the save.
        Run("axis 1", "wait 1.5");
        Assert.Same(Slot(1), Find("MasterKey").transform.parent);
        Run("wait 1");
        Assert.Null(Find("ChestKey"));
        Run("wait 2.5");
        Assert.Null(Find("MasterKey"));
        Assert.Equal("+5", Text("ChestCoinText"));
        Assert.Equal("x5", Text("CoinText"));
        Assert.Equal(5, DataManager.Instance.playerData.CoinAmount);
        Run("wait 3");
        Assert.Null(Find("Chest"));
        Assert.Null(Find("GoldenChest"));
    }

    [Fact]
    public void FullSlotsLeaveAKeyAndTheExactKeyGoesBeforeTheMaster()
    {
        Start();
        EnterLevel1();
        // Visiting x 16 first picks up the master key, so from x 10 the door key fills slot 2 and
        // the chest key is left unparented at x 12. The door then uses the door key, not the
        // master key.
        PlacePlayer(16f);
        Run("wait 0.1");
        PlacePlayer(10f);
        Run("axis 1", "wait 0.6");
        Assert.Same(Slot(1), Find("MasterKey").transform.parent);
        Assert.Same(Slot(2), Find("DoorKey").transform.parent);
        Assert.Null(Find("ChestKey").transform.parent);
        Assert.Equal(12f, Find("ChestKey").transform.position.x);
        Run("wait 0.3", "axis 0");
        Assert.Null(Find("DoorKey"));
        Assert.Same(Slot(1), Find("MasterKey").transform.parent);
    }

    [Fact]
    public void WithoutAKeyTheDoorAndChestStayShut()
    {
        Start();
        EnterLevel1();
        // Without keys the door stays at y 1.5 and stops the player short of x 14.
        PlacePlayer(13f);
        Run("axis 1", "wait 1");
        Assert.Equal(1.5f, Find("Door").transform.position.y);
        Assert.True(Player.transform.position.x < 14f);
        // At x 17 with no key the chest stays closed.
        PlacePlayer(17f);
        Run("wait 1", "axis 0");
        Assert.False(Find("Chest").GetComponent<Animator>().GetBool("IsOpened"));
    }

    [Fact]
    public void FruitHealsAndPickupsGoAfterTheirEffect()
    {
        Start();
        EnterLevel1();
        // Hit 10 leaves 90; the fruit at x 4 restores 5, giving 95.
        Player.PlayerDamageable.Hit(10);
        PlacePlayer(4f);
        Run("wait 0.1");
        Assert.Equal(95, Player.PlayerDamageable.Health);
        // Collecting turns the collider off and sets Collected at once; the fruit stays for about
        // 0.2 s more and is gone by 0.3 s.
        Assert.False(Find("Fruit").GetComponent<Collider2D>().enabled);
        Assert.True(Find("Fruit").GetComponent<Animator>().GetBool("Collected"));
        Run("wait 0.2");
        Assert.NotNull(Find("Fruit"));
        Run("wait 0.1");
        Assert.Null(Find("Fruit"));
    }
}
