using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, on a save folder of its own, and quits it at the end.
/// </summary>
public abstract class Started : IDisposable
{
    protected readonly string save = Path.Combine(Path.GetTempPath(), "platformer-test-" + Guid.NewGuid().ToString("N"));

    protected void Start(string playerJson = null)
    {
        Directory.CreateDirectory(save);
        if (playerJson != null) File.WriteAllText(Path.Combine(save, "playerData.json"), playerJson);
        Game.Start(save);
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands) Assert.DoesNotContain("no active button", Game.Run(command));
    }

    /// <summary>From Home to the first level, the wipe done.</summary>
    protected static void EnterLevel1() => Run("click Play", "click Level1", "wait 2.5");

    protected static string Scene => SceneManager.GetActiveScene().name;
    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static string Text(string name) => Find(name).GetComponent<TextMeshProUGUI>().text;
    protected static PlayerManager Player => PlayerManager.Instance;

    /// <summary>Runs frames until the condition holds, for at most the given seconds.</summary>
    protected static void WaitFor(Func<bool> condition, float seconds = 5f)
    {
        for (int i = 0; i < seconds / 0.02f && !condition(); i++) Run("wait 0.02");
        Assert.True(condition());
    }

    /// <summary>A protected or private field of a component, for rules no screen shows.</summary>
    protected static object Field(object obj, string name)
    {
        for (Type t = obj.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
            if (f != null) return f.GetValue(obj);
        }
        throw new ArgumentException(name);
    }

    protected static int Health => Player.PlayerDamageable.Health;

    /// <summary>Puts the player at x on the ground (a test's set-up, where a walk would pass other things first).</summary>
    protected static void PlacePlayer(float x, float y = 0.5f)
    {
        Player.transform.position = new Vector3(x, y, 0);
        Player.PlayerMovement.Rb.velocity = Vector2.zero;
    }

    public void Dispose()
    {
        if (Game.Running) Application.Quit();
        Directory.Delete(save, true);
    }
}
