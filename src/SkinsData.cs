/*
 * Asset listing every skin's data, with a lookup that returns the first entry whose Id matches.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[CreateAssetMenu(fileName = "SkinsData", menuName = "Data/SkinsData")]
public class SkinsData : ScriptableObject
{
    public List<SkinData> skinList;

    public SkinData GetSkinById(int id)
    {
        SkinData Skin = skinList.FirstOrDefault(x => x.Id == id);

        if (Skin == null)
        {
            // Logs an error and still returns null, so callers such as SkinManager must handle a
            // missing id.
            Debug.LogError("Skin not found by id");
        }

        return Skin;
    }
}
