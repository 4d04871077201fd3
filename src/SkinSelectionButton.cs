/*
 * A shop button for one skin. It shows the price, and while the skin is locked it greys the
 * preview with the locked material and shows the buy button. Buying deducts the price if the
 * player has enough coins; otherwise it blinks the price texts red.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SkinSelectionButton : SelectionButton
{
    public SkinData skinData;

    [SerializeField] private TextMeshProUGUI priceText;
    [SerializeField] private SpriteRenderer skinPreview;
    [SerializeField] private Material skinLockedMaterial;
    [SerializeField] private Material defaultSpriteMaterial;
    [SerializeField] private Button buyButton;

    private PlayerData playerData;
    private Tween blinkTextTween;


    void Start()
    {
        playerData = Singleton<DataManager>.Instance.playerData;
        priceText.text = skinData.Price.ToString();
    }

    public override void ShowIcon(bool value)
    {
        skinPreview.material = value ? defaultSpriteMaterial : skinLockedMaterial;
        buyButton.gameObject.SetActive(!value);
    }

    public void OnClickBuySkin()
    {
        // A successful buy unlocks the skin, records the unlock, pays, selects the skin and
        // refreshes the coin total. With 10 coins and a price of 10, the buy succeeds and leaves
        // 0.
        if (playerData.CoinAmount >= skinData.Price)
        {
            Unlock = true;
            SkinUnlockManager.Instance.UnlockSkin(skinData.Id);
            playerData.CoinAmount -= skinData.Price;
            Singleton<SkinManager>.Instance.SetSkinId(skinData.Id);
            Singleton<OptionsPanel>.Instance.SetTotalCoinText(playerData.CoinAmount);
        }
        else
        {
            Singleton<OptionsPanel>.Instance.TriggerBlinkText();
            TriggerBlinkText();
        }
    }

    private void TriggerBlinkText()
    {
        // Any earlier blink is killed first. The new tween fades the price to red three times,
        // half a second each, then forces it back to white.
        if(blinkTextTween != null && blinkTextTween.IsActive())
        {
            blinkTextTween.Kill();
        }

        blinkTextTween = priceText.DOColor(Color.red, 0.5f).SetEase(Ease.Linear).SetLoops(3, LoopType.Restart).OnComplete(()=> {
            priceText.color = Color.white;
        });
    }
}
