/*
 * Shows the player's coin total and goes back to the home screen's main panel. A blink tints the
 * total red three times.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

public class OptionsPanel : Singleton<OptionsPanel>
{
    [SerializeField]
    private TextMeshProUGUI totalCoinText;

    private PlayerData playerData;

    private Tween blinkTotalTextTween;

    private void Start()
    {
        playerData = Singleton<DataManager>.Instance.playerData;
        SetTotalCoinText(playerData.CoinAmount);
    }

    public void SetTotalCoinText(int coin)
    {
        totalCoinText.text = coin.ToString();
    }

    public void OnClickBackButton()
    {
        Singleton<HomeUI>.Instance.ShowMainPanel();
    }

    public void TriggerBlinkText()
    {
        // Any blink still running is killed first so two tweens never fight over the text colour.
        // The OnComplete callback then sets the colour back to white.
        if (blinkTotalTextTween != null && blinkTotalTextTween.IsActive())
            blinkTotalTextTween.Kill();

        blinkTotalTextTween = totalCoinText.DOColor(Color.red, .5f).SetEase(Ease.Linear).SetLoops(3, LoopType.Restart).OnComplete(delegate
        {
            totalCoinText.color = Color.white;
        });

    }
}
