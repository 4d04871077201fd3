/*
 * Serializable pair of an id and an unlocked flag, used as the element type of both unlock lists.
 */
using System;
using UnityEngine;

[Serializable]
public class UnlockableItem
{
    public int ID;
    public bool IsUnlocked;
    public UnlockableItem(int id, bool isUnlocked)
    {
        ID = id;
        IsUnlocked = isUnlocked;
    }
}
