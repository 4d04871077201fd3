/*
 * Asset describing one skin by its id, prefab, icon and price; SkinsData looks skins up by this
 * id.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "newSkinData", menuName = "Data/SkinData")]
public class SkinData : ScriptableObject, ISelectable
{
    [SerializeField] private int idSkin;
    [SerializeField] GameObject skinPrefabs;
    [SerializeField] Sprite icon;
    [SerializeField] private int price;
    public int Id => idSkin;
    public Sprite Icon => icon;
    public GameObject PrefabTemplate => skinPrefabs;
    public int Price => price;
}
