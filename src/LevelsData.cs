/*
 * Asset listing every level's data, with a lookup that returns the first entry whose Id matches.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[CreateAssetMenu(fileName = "LevelsData", menuName = "Data/LevelsData")]
public class LevelsData : ScriptableObject
{
    public List<LevelData> levelList;

    public LevelData GetLevelById(int id) {
        LevelData level = levelList.FirstOrDefault(x => x.Id == id);

        if (level == null)
        {
            // Logs an error and still returns null, so callers must handle a missing id.
            Debug.LogError("Level not found by id");
        }

        return level;
    }
}
