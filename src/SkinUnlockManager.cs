/*
 * Singleton over the shared unlockables record that answers and changes skin unlock state by id
 * and survives scene loads. Querying an unknown id adds an entry as a side effect, with only skin
 * 0 unlocked by default. The data is fetched in the inherited Start, so calls made earlier find
 * unlockablesData null.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SkinUnlockManager : UnlockablesDataManager
{
    public static SkinUnlockManager Instance { get; private set; }

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            // Kept alive across scene loads, unlike LevelUnlockManager.
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public List<UnlockableItem> GetAllSkin()
    {
        // Returns the live list, so edits to it change the saved data.
        return unlockablesData.UnlockedSkins;
    }

    // Unlock Skin state
    public void UnlockSkin(int skinId)
    {
        var item = unlockablesData.UnlockedSkins.Find(x => x.ID == skinId);
        if (item != null)
        {
            item.IsUnlocked = true;
        }
        else
        {
            // Unknown ids are added already unlocked.
            unlockablesData.UnlockedSkins.Add(new UnlockableItem(skinId, true));
        }
    }

    // Get Unlock State for a skin
    public bool GetUnlockState(int skinId)
    {
        var item = unlockablesData.UnlockedSkins.Find(x => x.ID == skinId);
        if (item != null)
        {
            return item.IsUnlocked;
        }
        else
        {
            // Default first skin is unlocked when the player is new
            bool isDefaultUnlocked = skinId == 0;
            // E.g. asking for skin 2 with no entry adds (2, locked) and returns false; asking for
            // 0 adds (0, unlocked) and returns true.
            unlockablesData.UnlockedSkins.Add(new UnlockableItem(skinId, isDefaultUnlocked));
            return isDefaultUnlocked;
        }
    }

    // Get Locked Skins
    public List<UnlockableItem> GetLockedSkins()
    {
        // Only ids already in the list appear; the list is new but holds the same item objects.
        return unlockablesData.UnlockedSkins.Where(x => !x.IsUnlocked).ToList();
    }

    // Get Unlocked Skins
    public List<UnlockableItem> GetUnlockedSkins()
    {
        return unlockablesData.UnlockedSkins.Where(x => x.IsUnlocked).ToList();
    }
}
