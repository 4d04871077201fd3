/*
 * A button for one level. A click loads levelData's level through the scene loader, but only while
 * the level is unlocked and only once. ShowIcon swaps between the normal and unavailable icons.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionButton : SelectionButton
{
    public LevelData levelData;

    [SerializeField] private Image icon;
    [SerializeField] private Image iconUnavailable;

    private bool isClickChooseLevel;

    private void Awake()
    {
        button = GetComponent<Button>();
    }

    void Start()
    {
        isClickChooseLevel = false;
        button.onClick.AddListener(OnClickChooseLevel);
    }

    void OnClickChooseLevel()
    {
        if(isClickChooseLevel || !unlock)
        {
            return;
        }

        // The flag is set before the load call, so later clicks are ignored while the level loads.
        isClickChooseLevel = true;
        Singleton<GameSceneLoader>.Instance.ChooseLevel(levelData.Id);
    }

    public override void ShowIcon(bool value)
    {
        icon.gameObject.SetActive(value);
        iconUnavailable.gameObject.SetActive(!value);
    }
}
