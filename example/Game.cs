/*
 * Hosts the program. Start builds the assets, sets which layers the Projectile layer ignores,
 * registers Home and one Level scene per level, loads Home and runs a first frame. After that, Run
 * parses one text command at a time and drives input, frames and button clicks, while Show prints
 * the active scene's hierarchy. Time advances only through Wait, which steps frames of 0.02
 * seconds, so commands that press something run one frame afterwards.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: makes the assets, registers the scenes, loads Home and runs frames on typed commands.
/// </summary>
public static class Game
{
    public static bool Running => Application.isPlaying;

    public static void Start(string saveFolder = null)
    {
        // With no folder given, the default persistent path stays.
        if (saveFolder != null) Application.persistentDataPath = saveFolder;
        // Assets come first, because the scene builders and the level count below read them.
        Assets.Make();
        // The project's layer collision matrix: a rock meets only the ground, blocks and enemies.
        foreach (int layer in new[] { 0, Build.PlayerLayer, Build.EnemyBounds, Build.Projectile })
            Physics2D.IgnoreLayerCollision(Build.Projectile, layer);
        SceneManager.AddScene("Home", Scenes.Home);
        // Names run Level1 to Level3 for the three levels, and each uses the same builder.
        for (int i = 1; i <= Assets.Levels.levelList.Count; i++) SceneManager.AddScene("Level" + i, Scenes.Level);
        SceneManager.LoadScene("Home");
        Application.RunFrame();
    }

    public static void Wait(float seconds)
    {
        // Steps whole frames of 0.02 s, rounding the count, so 1 second gives 50 frames; it stops
        // early once the application quits.
        for (int i = 0; i < Math.Round(seconds / 0.02f) && Running; i++) Application.RunFrame();
    }

    /// <summary>Runs one command line; returns what it prints.</summary>
    public static string Run(string line)
    {
        // Splits into at most two parts, the command and the rest; the rest is trimmed again below
        // because extra spaces can stay at its start.
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            // Numbers are parsed with the invariant culture, so "0.5" works in any locale; bad
            // input throws.
            case "wait": Wait(float.Parse(arg, CultureInfo.InvariantCulture)); return "";
            case "axis": Input.SetAxis("Horizontal", float.Parse(arg, CultureInfo.InvariantCulture)); return "";
            // Key names are matched ignoring case, so "space" finds KeyCode.Space; one frame then
            // runs so the press is seen.
            case "key": Input.PressKey(Enum.Parse<KeyCode>(arg, true)); Wait(0.02f); return "";
            case "mouse": Input.PressMouseButton(int.Parse(arg)); Wait(0.02f); return "";
            case "focus": Application.Focus(bool.Parse(arg)); return "";
            case "show": return Show();
            case "quit": Application.Quit(); return "";
            case "click":
                // GameObject.Find returns only active objects, so a button on a hidden panel
                // cannot be clicked, and with two active buttons of one name it takes the first
                // match.
                Button button = GameObject.Find(arg)?.GetComponent<Button>();
                if (button == null || !button.enabled) return $"no active button {arg}\n";
                button.onClick.Invoke();
                Wait(0.02f);
                return "";
            default: return $"unknown command {words[0]}; commands: wait S, axis V, key space, mouse 0|1, click NAME, focus false, show, quit\n";
        }
    }

    /// <summary>The active scene and each active object with what it shows.</summary>
    public static string Show()
    {
        // Each root of the active scene is printed depth-first, in the order the scene returns
        // them.
        var text = new StringBuilder($"scene {SceneManager.GetActiveScene().name}\n");
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects()) Show(root, 0, text);
        return text.ToString();
    }

    private static void Show(GameObject go, int depth, StringBuilder text)
    {
        // An inactive object is skipped together with its whole subtree.
        if (!go.activeInHierarchy) return;
        Vector3 p = go.transform.position;
        // Indents two spaces per depth and prints the world position to two decimals in invariant
        // format.
        text.Append(new string(' ', depth * 2)).Append(go.name).Append(FormattableString.Invariant($" ({p.x:0.00}, {p.y:0.00})"));
        foreach (Component c in go.GetComponents<Component>())
        {
            switch (c)
            {
                case TextMeshProUGUI t: text.Append($" text \"{t.text}\" {t.color}"); break;
                case Slider s: text.Append(FormattableString.Invariant($" value {s.value:0.00}")); break;
                case Image i: text.Append($" sprite {i.sprite?.name}{(i.material != null ? " material " + i.material.name : "")}"); break;
                case SpriteRenderer r: text.Append($" sprite {r.sprite?.name}{(r.material != null ? " material " + r.material.name : "")}"); break;
                case AudioSource a: text.Append($" audio {a.clip?.name}{(a.isPlaying ? " playing" : " stopped")}{(a.mute ? " muted" : "")}"); break;
            }
        }
        text.Append('\n');
        foreach (Transform child in go.transform) Show(child.gameObject, depth + 1, text);
    }
}
