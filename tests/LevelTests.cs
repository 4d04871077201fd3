/*
 * Plays through levels to check the game loop: the starting HUD, coins, damage and the losing
 * sequence, restarting, and winning at the end point to unlock the next level. It also covers
 * wrapping from the last level to the first, the pause menu and the saved sound flags. Some tests
 * write save JSON before Start so the game begins from a chosen state.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Started
{
    /// <summary>
    /// Save contents with levels 0, 1 and 2 unlocked and no skins, so Level3 can be chosen.
    /// </summary>
    private const string AllLevels = "{\"unlockedLevels\":[{\"ID\":0,\"IsUnlocked\":true},{\"ID\":1,\"IsUnlocked\":true},{\"ID\":2,\"IsUnlocked\":true}],\"unlockedSkins\":[]}";

    private static void WalkIntoEndPoint()
    {
        // Starts at x 132, y 2.4 and walks right for 0.5 s into the end point.
        PlacePlayer(132f, 2.4f);
        Run("axis 1", "wait 0.5", "axis 0");
    }

    [Fact]
    public void CoinsLosingAndWinning()
    {
        Start();
        EnterLevel1();
        Assert.Equal(new Vector3(0, 0.5f, 0), Player.transform.position);
        Assert.Same(Player.transform, Find("Camera").GetComponent<Cinemachine.CinemachineVirtualCamera>().Follow);
        Assert.Equal(GameManager.StateGame.Start, GameManager.Instance.GetState());
        Assert.Equal("x0", Text("CoinText"));
        Assert.Equal(1f, Find("HealthBar").GetComponent<Slider>().value);
        Assert.Null(Find("MenuPanel"));
        Assert.Equal("Icon0", Find("Icon").GetComponent<Image>().sprite.name);
        Assert.Equal(1f, Time.timeScale);

        // Walking right for 1 s picks up exactly one coin, shown on the HUD and saved.
        Run("axis 1", "wait 1", "axis 0");
        Assert.Equal("x1", Text("CoinText"));
        Assert.Equal(1, DataManager.Instance.playerData.CoinAmount);

        // Hit 70 leaves 30 of 100, slider 0.3; Hit 100 then kills the player and turns the game to
        // Lose.
        Player.PlayerDamageable.Hit(70);
        Assert.Equal(0.3f, Find("HealthBar").GetComponent<Slider>().value, 3);
        Player.PlayerDamageable.Hit(100);
        Assert.Equal(PlayerManager.State.death, Player.GetState());
        Assert.Equal(GameManager.StateGame.Lose, GameManager.Instance.GetState());
        // The player clone is still there at 0.9 s and gone by 1.1 s, when the game-over panel
        // appears; by 1.7 s it shows x1 and the box rests at y 50.
        Run("wait 0.9");
        Assert.NotNull(Find("Player0(Clone)"));
        Assert.Null(Find("GameoverPanel"));
        Run("wait 0.2");
        Assert.Null(Find("Player0(Clone)"));
        Assert.NotNull(Find("GameoverPanel"));
        Run("wait 0.6");
        Assert.Equal("x1", Text("CoinCollected"));
        Assert.Equal(50f, Find("GameoverBox").transform.localPosition.y);

        // Restart reloads Level1 within 2.2 s with the HUD count back at x0.
        Run("click Restart", "wait 2.2");
        Assert.Equal("Level1", Scene);
        Assert.Equal("x0", Text("CoinText"));
        WalkIntoEndPoint();
        // Winning sets LevelId to 1 and unlocks level 1, the second with IDs counted from 0;
        // Level2 loads within 1 s.
        Assert.Equal(GameManager.StateGame.Win, GameManager.Instance.GetState());
        Assert.Equal(1, DataManager.Instance.playerData.LevelId);
        Assert.True(LevelUnlockManager.Instance.GetUnlockState(1));
        Run("wait 1");
        Assert.Equal("Level2", Scene);
    }

    [Fact]
    public void TheEndPointWinsOnceAndNeverAfterLosing()
    {
        Start();
        EnterLevel1();
        // A second walk into the end point in the same level leaves LevelId at 1, so a win counts
        // once.
        WalkIntoEndPoint();
        PlacePlayer(130f, 2.4f);
        WalkIntoEndPoint();
        Assert.Equal(1, DataManager.Instance.playerData.LevelId);
        Run("wait 1.5", "wait 2");
        Assert.Equal("Level2", Scene);
        // After dying in Level2 the end point no longer wins: the state stays Lose and LevelId
        // stays 1 instead of moving to 2.
        Player.PlayerDamageable.Hit(100);
        WalkIntoEndPoint();
        Assert.Equal(GameManager.StateGame.Lose, GameManager.Instance.GetState());
        Assert.Equal(1, DataManager.Instance.playerData.LevelId);
    }

    [Fact]
    public void WinningTheLastLevelWrapsToTheFirstAndUnlocksNothing()
    {
        // The file goes into the save folder before Start, so the game loads with all three levels
        // unlocked.
        Directory.CreateDirectory(save);
        File.WriteAllText(Path.Combine(save, "unlockablesData.json"), AllLevels);
        Start();
        Run("click Play", "click Level3", "wait 2.5");
        Assert.Equal("Level3", Scene);
        WalkIntoEndPoint();
        // Winning the last level sets LevelId back to 0, adds no unlock beyond the three entries,
        // and loads Level1.
        Assert.Equal(0, DataManager.Instance.playerData.LevelId);
        Assert.Equal(3, DataManager.Instance.unlockablesData.UnlockedLevels.Count);
        Run("wait 1");
        Assert.Equal("Level1", Scene);
    }

    [Fact]
    public void ThePauseMenuFreezesTimeUntilContinue()
    {
        Start();
        EnterLevel1();
        // At 0.2 s after the click time still runs and by 0.4 s timeScale is 0, so the menu opens
        // before time stops.
        Run("click MenuButton", "wait 0.2");
        Assert.Equal(1f, Time.timeScale);
        Run("wait 0.2");
        Assert.Equal(0f, Time.timeScale);
        Assert.Null(Find("MenuButton"));
        // The ball keeping its position over a one-second wait shows the scene is frozen.
        Vector3 ball = Find("Ball").transform.position;
        Run("wait 1");
        Assert.Equal(ball, Find("Ball").transform.position);
        // Continue restores timeScale 1 at once, and the panels close within 0.4 s.
        Run("click Continue");
        Assert.Equal(1f, Time.timeScale);
        Run("wait 0.4");
        Assert.Null(Find("MenuPanel"));
        Assert.Null(Find("MusicPanel"));
        Assert.NotNull(Find("MenuButton"));
    }

    [Fact]
    public void TheMusicPanelShowsAndFlipsTheSavedFlags()
    {
        // Seeds playerData with sound off and music on.
        Start("{\"coinAmount\":0,\"skinId\":0,\"levelId\":0,\"soundOff\":true,\"musicOff\":false}");
        EnterLevel1();
        AudioSource music = Find("Music").GetComponent<AudioSource>(), sfx = Find("Sfx").GetComponent<AudioSource>();
        // Music plays unmuted and sfx is muted, as the seeded flags say.
        Assert.True(music.isPlaying);
        Assert.False(music.mute);
        Assert.True(sfx.mute);
        Run("click MenuButton", "wait 0.4");
        Assert.Equal("ToggleOff", Find("Sound").GetComponent<Image>().sprite.name);
        Assert.Equal("ToggleOn", Find("Music").GetComponent<Image>().sprite.name);
        // Each click flips one flag: music becomes muted and sound unmuted, and the saved flags
        // and toggle sprites follow.
        Run("click Music", "click Sound");
        Assert.True(music.mute);
        Assert.False(sfx.mute);
        Assert.True(DataManager.Instance.playerData.MusicOff);
        Assert.False(DataManager.Instance.playerData.SoundOff);
        Assert.Equal("ToggleOff", Find("Music").GetComponent<Image>().sprite.name);
        Assert.Equal("ToggleOn", Find("Sound").GetComponent<Image>().sprite.name);
    }
}
