/*
 * Drives the in-game HUD: the coin count, the health slider, the skin icon and the menu, music and
 * game-over panels. Opening the menu also opens the music panel, and the menu button stays hidden
 * until that panel closes.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : Singleton<UIManager>
{
    [SerializeField]
    private TextMeshProUGUI coinText;
    [SerializeField]
    private Button menuButton;
    [SerializeField]
    private GameObject menuPanel;
    [SerializeField]
    private GameObject musicPanel;
    [SerializeField]
    private GameObject gameoverPanel;
    [SerializeField]
    private Slider healthBar;
    [SerializeField]
    private Image icon;

    private void Start()
    {
        // Time.timeScale is global and stays set across scene loads, so a paused or slowed value
        // left by an earlier screen is cleared here.
        if (Time.timeScale != 1)
            Time.timeScale = 1;
        SetCoinText(0);
        ShowMenuPanel(false);
        healthBar.value = 1;
        SetIcon();
    }

    public void OnClickMenuButton()
    {
        ShowMenuPanel(true);
        ShowMusicPanel(true);
    }

    public void SetCoinText(int coin)
    {
        // Adds an x prefix, so 12 coins shows as x12.
        coinText.text = "x" + coin.ToString();
    }

    public void ShowMenuPanel(bool isShow)
    {
        menuPanel.SetActive(isShow);
    }

    public void ShowMusicPanel(bool isShow)
    {
        musicPanel.SetActive(isShow);
        // The menu button is the opposite of the music panel, so it is hidden while the panel is
        // open.
        menuButton.gameObject.SetActive(!isShow);
    }

    public void ShowGameOverPanel(bool isShow)
    {
        gameoverPanel.SetActive(isShow);
        // The game-over panel also closes the menu panel, but it leaves the music panel alone.
        ShowMenuPanel(false);
    }

    public void ChangeHealthBar(float value)
    {
        healthBar.value = value;
    }

    private void SetIcon()
    {
        SkinData currentSkin = Singleton<SkinManager>.Instance.GetCurrentSkinData();
        icon.sprite = currentSkin.Icon;
    }


}
