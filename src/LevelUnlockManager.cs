/*
 * Scene-level singleton over the shared unlockables record that answers and changes the unlock
 * state of levels by id. Querying an unknown id adds an entry as a side effect, with only level 0
 * unlocked by default, so the saved list grows as levels are asked about. The data is fetched in
 * the inherited Start, so calls made before then find unlockablesData null.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LevelUnlockManager : UnlockablesDataManager
{
    public static LevelUnlockManager Instance { get; private set; }

    /// <summary>
    /// A duplicate destroys its whole GameObject; unlike SkinUnlockManager, this instance is not
    /// kept across scene loads.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public List<UnlockableItem> GetAllLevel()
    {
        // Returns the live list rather than a copy, so edits to it change the saved data.
        return unlockablesData.UnlockedLevels;
    }

    // Get Unlock State for a level
    public bool GetUnlockState(int levelId)
    {
        // Both paths in this class check for an existing entry before adding, so they never create
        // duplicate ids.
        var item = unlockablesData.UnlockedLevels.Find(x => x.ID == levelId);
        if (item != null)
        {
            return item.IsUnlocked;
        }
        else
        {
            // Auto create the first level as unlocked when the player is new
            bool isFirstLevel = levelId == 0;
            // E.g. asking for id 3 with no entry adds (3, locked) and returns false; asking for 0
            // adds (0, unlocked) and returns true.
            unlockablesData.UnlockedLevels.Add(new UnlockableItem(levelId, isFirstLevel));
            return isFirstLevel;
        }
    }

    // Unlock Level state
    public void UnlockLevel(int levelId)
    {
        var item = unlockablesData.UnlockedLevels.Find(x => x.ID == levelId);
        if (item != null)
        {
            item.IsUnlocked = true;
        }
        else
        {
            // Unknown ids are added already unlocked.
            unlockablesData.UnlockedLevels.Add(new UnlockableItem(levelId, true));
        }
    }

    // Get Locked Levels
    public List<UnlockableItem> GetLockedLevels()
    {
        // Only ids already in the list appear, so levels never queried or unlocked are not
        // reported as locked. The list is new but holds the same item objects.
        return unlockablesData.UnlockedLevels.Where(x => !x.IsUnlocked).ToList();
    }

    // Get Unlocked Levels
    public List<UnlockableItem> GetUnlockedLevels()
    {
        return unlockablesData.UnlockedLevels.Where(x => x.IsUnlocked).ToList();
    }
}
