/*
 * Asset holding a player record and an unlockables record, the same shapes DataManager saves.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SaveGame SO", menuName = "Assets/Save Game")]
public class SaveGameSO : ScriptableObject
{
    public PlayerData playerData;
    public UnlockablesData unlockablesData;
}
