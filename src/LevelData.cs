/*
 * Asset pairing a level id with that level's prefab; LevelsData looks levels up by this id.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "newLevelData", menuName = "Data/LevelData")]
public class LevelData : ScriptableObject,ISelectable
{
    [SerializeField] private int idLevel;
    [SerializeField] GameObject levelPrefabs;
    public int Id => idLevel;
    public GameObject PrefabTemplate => levelPrefabs;
}
