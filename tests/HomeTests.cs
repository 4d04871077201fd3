/*
 * Checks the home menu and the scene flow out of it: which panel shows, choosing a level through
 * the transition, a locked level, quitting with a save, and returning home from a level. It also
 * checks that the listed managers appear once in the active scene after each change.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class HomeTests : Started
{
    /// <summary>
    /// Lists the panels Find currently finds, always in this fixed order, so an array compare shows
    /// which are on show.
    /// </summary>
    private static string[] Panels() =>
        new[] { "MainPanel", "LevelPanel", "OptionsPanel" }.Where(p => GameObject.Find(p) != null).ToArray();

    [Fact]
    public void PanelsAndLevelSelectionLoadTheChosenLevelBehindTheTransition()
    {
        Start();
        Assert.Equal(new[] { "MainPanel" }, Panels());
        Run("click Options");
        Assert.Equal(new[] { "OptionsPanel" }, Panels());
        Run("click Back", "click Play");
        Assert.Equal(new[] { "LevelPanel" }, Panels());
        Assert.NotNull(Find("Level1Icon"));
        Assert.NotNull(Find("Level2Locked"));

        Run("click Level1");
        Assert.NotNull(Find("TransitionBG"));
        Assert.Equal(0, DataManager.Instance.playerData.LevelId);
        // After the second click the scene is still Home at 0.9 s and Level1 by 1.1 s; the
        // transition image stays until between 1.1 and 2.2 s.
        Run("click Level1", "wait 0.9");
        Assert.Equal("Home", Scene);
        Run("wait 0.2");
        Assert.Equal("Level1", Scene);
        Assert.NotNull(Find("TransitionBG"));
        Run("wait 1.1");
        Assert.Null(Find("TransitionBG"));
        // Exactly one of each manager among the root objects shows the scene change made no
        // copies.
        foreach (string manager in new[] { "DataManager", "SkinManager", "SkinUnlockManager", "GameSceneLoader", "SceneTransition" })
            Assert.Single(SceneManager.GetActiveScene().GetRootGameObjects(), o => o.name == manager);
    }

    [Fact]
    public void ALockedLevelIgnoresClicksAndQuitEndsTheGameAndSaves()
    {
        Start();
        // Level2 is locked, so after 1.5 s the game is still Home and no transition has begun.
        Run("click Play", "click Level2", "wait 1.5");
        Assert.Equal("Home", Scene);
        Assert.Null(Find("TransitionBG"));
        Run("click Back", "click Quit");
        Assert.False(Game.Running);
        // save is the harness's save folder; quitting must have written playerData.json there.
        Assert.True(System.IO.File.Exists(System.IO.Path.Combine(save, "playerData.json")));
    }

    [Fact]
    public void ReturningHomeKeepsOneOfEachPersistentManager()
    {
        Start();
        EnterLevel1();
        Run("click MenuButton", "wait 0.5", "click MenuHome", "wait 1.2");
        Assert.Equal("Home", Scene);
        Assert.Equal(new[] { "MainPanel" }, Panels());
        // Find("HomeUI") is added to the roots so it counts whether or not it sits at the root; ?.
        // covers a null from Find, which then fails Single for HomeUI.
        foreach (string manager in new[] { "DataManager", "SkinManager", "SkinUnlockManager", "GameSceneLoader", "SceneTransition", "HomeUI" })
            Assert.Single(SceneManager.GetActiveScene().GetRootGameObjects().Concat(new[] { Find("HomeUI") }), o => o?.name == manager);
        // HomeUI.Instance must be the component on the one HomeUI that remains.
        Assert.Same(Find("HomeUI").GetComponent<HomeUI>(), HomeUI.Instance);
        Run("click Play", "click Level1", "wait 1.1");
        Assert.Equal("Level1", Scene);
    }
}
