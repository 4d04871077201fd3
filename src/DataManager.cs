/*
 * Persistent singleton that loads the player and unlockables records from JSON files in the
 * persistent data folder when it wakes. When a file is missing it substitutes a fresh object.
 * Other managers read playerData and unlockablesData and change those objects in place, so their
 * edits reach disk when both are written back on focus loss or quit. The static Save, Load and
 * Delete helpers work on any path and serializable type.
 */
using System.IO;
using UnityEngine;

public class DataManager : Singleton<DataManager>
{
    // File paths
    private static string playerFilePath;
    /// <summary>
    /// Both paths are null until Awake sets them.
    /// </summary>
    private static string unlockablesFilePath;

    // Default Data Object
    [SerializeField] private SaveGameSO defaultSaveGameFile;

    // Instances
    public PlayerData playerData { get; private set; }
    public UnlockablesData unlockablesData { get; private set; }


    protected override void Awake()
    {
        base.Awake();
        // Keeps the loaded data alive across scene loads, so the same objects keep being saved.
        DontDestroyOnLoad(this);
        // Set file paths
        playerFilePath = Path.Combine(Application.persistentDataPath, "playerData.json");
        unlockablesFilePath = Path.Combine(Application.persistentDataPath, "unlockablesData.json");

        // Loading in Awake makes the data ready before the Start methods of components in the same
        // scene read it, as SkinManager and UnlockablesDataManager do.
        Init();

        Debug.Log(playerFilePath);
        Debug.Log(unlockablesFilePath);

    }
    private void Init()
    {
        LoadPlayerData();
        LoadUnlockablesData();
    }

    // Load Player Data
    private void LoadPlayerData()
    {
        playerData = LoadData<PlayerData>(playerFilePath);

        // LoadData returns null when the file is missing, so a new player starts with zero coins
        // and default ids.
        if (playerData == null)
        {
            playerData = new PlayerData();
        }
    }

    // Load Unlockables Data 
    private void LoadUnlockablesData()
    {
        unlockablesData = LoadData<UnlockablesData>(unlockablesFilePath);

        if (unlockablesData == null)
        {
            // A new UnlockablesData starts with both lists empty.
            unlockablesData = new UnlockablesData();
        }
    }


    // Save Data
    public static void SaveData<T>(T data, string filePath)
    {
        // Pretty-printed JSON; JsonUtility writes public and SerializeField fields, so
        // PlayerData's private fields are included.
        string json = JsonUtility.ToJson(data, true);
        // Replaces any existing file at the path.
        File.WriteAllText(filePath, json);
        Debug.Log("Data Saved: " + filePath);
    }

    // Load Data 
    public static T LoadData<T>(string filePath)
    {
        if (File.Exists(filePath))
        {
            string json = File.ReadAllText(filePath);
            return JsonUtility.FromJson<T>(json);
        }
        else
        {
            Debug.LogWarning("No Save Data Found! Creating New Data.");
            // default is null for the class types loaded here, which the Load methods above
            // replace with new objects.
            return default;
        }
    }

    // Delete Save Data
    public static void DeleteSaveData(string filePath)
    {
        if (File.Exists(filePath))
        {
            File.Delete(filePath);
            Debug.Log("Save Data Deleted.");
        }
    }

    void OnApplicationFocus(bool focus)
    {
        // Saves whenever focus is lost, so changes are written even if OnApplicationQuit is never
        // reached.
        if (!focus)
        {
            SaveData(playerData, playerFilePath);
            SaveData(unlockablesData, unlockablesFilePath);

        }
    }


    void OnApplicationQuit()
    {
        SaveData(playerData, playerFilePath);
        SaveData(unlockablesData, unlockablesFilePath);

    }

}
