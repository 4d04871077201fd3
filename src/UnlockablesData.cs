/*
 * Serializable record of level and skin unlock entries, saved by DataManager as
 * unlockablesData.json. The unlock managers read and edit these lists in place.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class UnlockablesData
{
    [SerializeField] List<UnlockableItem> unlockedLevels;
    [SerializeField] List<UnlockableItem> unlockedSkins;

    public UnlockablesData()
    {
        // Starts both lists empty, so lookups can add entries without null checks.
        unlockedLevels = new List<UnlockableItem>();
        unlockedSkins = new List<UnlockableItem>();
    }
    public UnlockablesData(List<UnlockableItem> unlockedLevels, List<UnlockableItem> unlockedSkins)
    {
        // Keeps the given lists themselves, without copying.
        this.unlockedLevels = unlockedLevels;
        this.unlockedSkins = unlockedSkins;
    }

    /// <summary>
    /// The setters copy the given list, so later changes to the source do not reach this record,
    /// and a null value throws; the getters return the live list.
    /// </summary>
    public List<UnlockableItem> UnlockedSkins { get => unlockedSkins; set => unlockedSkins = new List<UnlockableItem>(value); }
    public List<UnlockableItem> UnlockedLevels { get => unlockedLevels; set => unlockedLevels = new List<UnlockableItem>(value); }
}
