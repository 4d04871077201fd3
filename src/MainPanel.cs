/*
 * The main menu buttons. Play opens the level panel, options opens the options panel, and quit
 * exits the application.
 */
using UnityEngine;

public class MainPanel : MonoBehaviour
{
    public void OnClickPlayButton()
    {
        Singleton<HomeUI>.Instance.ShowLevelPanel();
    }

    public void OnClickOptionsButton()
    {
        Singleton<HomeUI>.Instance.ShowOptionsPanel();
    }

    public void OnQuitButton()
    {
        Application.Quit();
    }
}
