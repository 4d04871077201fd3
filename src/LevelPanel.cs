/*
 * The back button returns the home screen to the main panel.
 */
using UnityEngine;

public class LevelPanel : MonoBehaviour
{
    public void OnClickBackButton()
    {
        Singleton<HomeUI>.Instance.ShowMainPanel();
    }
}
