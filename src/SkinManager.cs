/*
 * Persistent singleton that tracks the selected skin id. It reads the id from DataManager's player
 * record in Start and writes changes straight back into that record, so they are saved with it.
 */
using UnityEngine;

public class SkinManager : Singleton<SkinManager>
{
    public SkinsData skinsData;

    [SerializeField][ReadOnly][Tooltip("ID of the selected skin")] int currentSkinId;

    PlayerData playerData;

    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        // Needs DataManager's Awake to have run first; this holds the same PlayerData object, not
        // a copy.
        playerData = Singleton<DataManager>.Instance.playerData;
        currentSkinId = playerData.SkinId;
    }

    // Set Skin ID
    public void SetSkinId(int skinId)
    {
        // Writes into the shared PlayerData, which DataManager saves on focus loss or quit.
        playerData.SkinId = skinId;
        currentSkinId = skinId;
    }

    // Get Skin ID
    public int GetSkinId() => currentSkinId;

    // Get Current Skin Data
    public SkinData GetCurrentSkinData() => skinsData.GetSkinById(currentSkinId);



}
