/*
 * Golden chest that shows a coin reward after it opens. A panel pops up, the coins are added to
 * the game total, and the icon and text then fade out. Init hides the panel at startup, so the
 * panel appears only when ShowCoinCollected runs.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ChestGolden : Chest
{
    [SerializeField] private int coin;
    [SerializeField] private TextMeshProUGUI coinText;
    [SerializeField] protected Image coinIcon;
    [SerializeField] protected Transform endPoint;
    [SerializeField] protected RectTransform itemPanel;
    private void Start()
    {
        Init();
    }
    private void Init()
    {
        // The panel starts at 1% scale, so the later OutBack tween to scale 1 grows it from almost
        // nothing.
        itemPanel.localScale = Vector3.one * 0.01f;
        itemPanel.gameObject.SetActive(false);
        coinText.text = "+" + coin.ToString();
    }
    /// <summary>
    /// Called by an animation event of the opening clip.
    /// </summary>
    protected void ShowCoinCollected()
    {
        itemPanel.gameObject.SetActive(true);
        Sequence sequence = DOTween.Sequence();
        sequence.Join(itemPanel.DOScale(1f, 0.5f).SetEase(Ease.OutBack));
        Singleton<GameManager>.Instance.SetCoin(coin);
        // After the one second interval, the two fades run together.
        sequence.AppendInterval(1f);
        sequence.Append(coinIcon.DOFade(0f, 0.5f).SetEase(Ease.Linear));
        sequence.Join(coinText.DOFade(0f, 0.5f).SetEase(Ease.Linear));

    }
}
