/*
 * The home screen singleton, which shows one of three panels at a time: main, level or options.
 * Start opens the main panel, and the panel buttons call these methods to switch.
 */
using UnityEngine;

public class HomeUI : Singleton<HomeUI>
{
    [SerializeField] private GameObject mainPanel;
    [SerializeField] private GameObject levelPanel;
    [SerializeField] private GameObject optionsPanel;

    private void Start()
    {
        ShowMainPanel();
    }

    public void ShowMainPanel()
    {
        mainPanel.SetActive(true);
        levelPanel.SetActive(false);
        optionsPanel.SetActive(false);
    }

    public void ShowLevelPanel()
    {
        levelPanel.SetActive(true);
        optionsPanel.SetActive(false);
        mainPanel.SetActive(false);
    }

    public void ShowOptionsPanel()
    {
        levelPanel.SetActive(false);
        optionsPanel.SetActive(true);
        mainPanel.SetActive(false);
    }


}
