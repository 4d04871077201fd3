using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionManager : MonoBehaviour
{
    [SerializeField] List<LevelSelectionButton> levelSelectionButtons;
    private LevelUnlockManager levelDataManager;

    void Start()
    {
        Init();
    }

    /// <summary>
    /// Syncs each button's lock state from LevelUnlockManager by level Id. Setting Unlock also
    /// swaps the icons.
    /// </summary>
    void Init()
    {
        levelDataManager = LevelUnlockManager.Instance;

        foreach (var levelButton in levelSelectionButtons) 
        {
            var levelDataId = levelButton.levelData.Id;
            levelButton.Unlock = levelDataManager.GetUnlockState(levelDataId);
        }
    }

}
