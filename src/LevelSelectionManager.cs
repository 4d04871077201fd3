/*
 * At Start, sets each level button's unlock state from LevelUnlockManager. Through the Unlock
 * setter, this also updates each button's icon.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionManager : MonoBehaviour
{
    [SerializeField] List<LevelSelectionButton> levelSelectionButtons;
    private LevelUnlockManager levelUnlockManager;

    void Start()
    {
        Init();
    }

    void Init()
    {
        levelUnlockManager = LevelUnlockManager.Instance;

        foreach (var levelButton in levelSelectionButtons) 
        {
            levelButton.Unlock = levelUnlockManager.GetUnlockState(levelButton.levelData.Id);
        }
    }

}
