/*
 * Checks that coins, settings, skin and level progress in playerData.json survive quitting and
 * starting again. It also checks that a missing file gives fresh data, and how unlock queries
 * record ids. Later Start calls pass no JSON, so they read what the run before saved on quit or on
 * losing focus.
 */
using System.IO;
using Xunit;

public class SaveTests : Started
{
    private string PlayerFile => Path.Combine(save, "playerData.json");

    [Fact]
    public void ProgressComesBackAfterQuittingAndStartingAgain()
    {
        // From 59 coins the run must save exactly 60.
        Start("{\"coinAmount\":59,\"skinId\":0,\"levelId\":0,\"soundOff\":false,\"musicOff\":false,\"lastSpinTime\":0}");
        EnterLevel1();
        Run("axis 1", "wait 1", "axis 0", "click MenuButton", "wait 0.4", "click Music", "click Continue", "wait 0.4");
        PlacePlayer(132f, 2.4f);
        // After this walk the saved level id must be 1.
        Run("axis 1", "wait 0.5", "axis 0", "wait 1.5", "quit");
        Assert.False(Game.Running);
        // The match needs a space after the colon.
        Assert.Contains("\"coinAmount\": 60", File.ReadAllText(PlayerFile));

        Start();
        Assert.Equal(60, DataManager.Instance.playerData.CoinAmount);
        Assert.True(DataManager.Instance.playerData.MusicOff);
        Assert.Equal(1, DataManager.Instance.playerData.LevelId);
        Run("click Options", "click Right", "click Buy1", "click Back", "click Play");
        Assert.NotNull(Find("Level2Icon"));
        // Losing focus alone saves the new skin.
        Run("focus false");
        Assert.Contains("\"skinId\": 1", File.ReadAllText(PlayerFile));
        Run("quit");

        Start();
        Run("click Options");
        // Buying skin 1 spent all 60 coins.
        Assert.Equal("0", Text("TotalCoin"));
        Assert.NotNull(Find("Preview1"));
        Assert.Null(Find("Buy1"));
        Assert.True(Find("Music").GetComponent<UnityEngine.AudioSource>().mute);
    }

    [Fact]
    public void NoFileGivesFreshDataAndDeleteRemovesOne()
    {
        Start();
        PlayerData data = DataManager.Instance.playerData;
        // Without a file every field starts at zero or false.
        Assert.Equal((0, 0, 0, false, false), (data.CoinAmount, data.SkinId, data.LevelId, data.SoundOff, data.MusicOff));
        Assert.Empty(DataManager.Instance.unlockablesData.UnlockedLevels.FindAll(x => x.IsUnlocked && x.ID != 0));
        Run("focus false");
        Assert.True(File.Exists(PlayerFile));
        DataManager.DeleteSaveData(PlayerFile);
        Assert.False(File.Exists(PlayerFile));
    }

    [Fact]
    public void QueriesRecordUnknownIdsLockedAndUnlockingAddsOnce()
    {
        Start();
        UnlockablesData data = DataManager.Instance.unlockablesData;
        Assert.False(SkinUnlockManager.Instance.GetUnlockState(7));
        // Querying unknown skin 7 returns false and records one locked entry for it.
        Assert.Single(data.UnlockedSkins, x => x.ID == 7 && !x.IsUnlocked);
        SkinUnlockManager.Instance.UnlockSkin(7);
        SkinUnlockManager.Instance.UnlockSkin(8);
        // Unlocking flips that entry rather than adding one, and unseen id 8 gets a single
        // unlocked entry.
        Assert.Single(data.UnlockedSkins, x => x.ID == 7 && x.IsUnlocked);
        Assert.Single(data.UnlockedSkins, x => x.ID == 8 && x.IsUnlocked);
        Assert.True(LevelUnlockManager.Instance.GetUnlockState(0));
        LevelUnlockManager.Instance.UnlockLevel(5);
        LevelUnlockManager.Instance.UnlockLevel(5);
        // Unlocking level 5 twice leaves one entry.
        Assert.Single(data.UnlockedLevels, x => x.ID == 5 && x.IsUnlocked);
    }
}
