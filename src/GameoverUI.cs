/*
 * The game-over panel. Each time it is enabled, it snaps the panel to endValue on y and slides it
 * back to its starting y over 0.3 seconds, then counts the collected coins up on screen. The home
 * and restart buttons set the time scale back to 1 before calling the game manager.
 */
using DG.Tweening;
using System.Collections;
using TMPro;
using UnityEngine;

public class GameoverUI : MonoBehaviour
{
    [SerializeField] private RectTransform mainPanel;
    [SerializeField] private float endValue = 868f;

    [SerializeField] private TextMeshProUGUI coinCollectedText;

    private float startValue;

    private void Awake()
    {
        // The scene position is captured once in Awake, which runs before OnEnable, so every
        // slide-in returns to it.
        startValue = mainPanel.localPosition.y;
    }

    public void OnClickHomeButton()
    {
        Time.timeScale = 1;
        Singleton<GameManager>.Instance.GoToHomeScene();
    }

    public void OnClickRestartButton()
    {
        Time.timeScale = 1;
        Singleton<GameManager>.Instance.Restart();
    }
    private void OnEnable()
    {
        EffectStart();
    }

    private void SetCoinText(int coin)
    {
        coinCollectedText.text = 'x' + coin.ToString();
    }

    IEnumerator CoinCollectedCoroutine()
    {
        int currentTotalCoin = Singleton<GameManager>.Instance.CurrentCoin;
        int coin = 0;
        // The count runs from 0 through CurrentCoin inclusive, one step every 0.1 seconds. With 3
        // coins it shows x0, x1, x2 and x3.
        while(coin <= currentTotalCoin)
        {
            SetCoinText(coin++);
            yield return new WaitForSeconds(0.1f);
        }
    }

    protected void EffectStart()
    {
        mainPanel.localPosition = new Vector3(0f, endValue, 0f);
        mainPanel.DOAnchorPosY(startValue, 0.3f).SetEase(Ease.Linear).OnComplete(()=>
        {
            StartCoroutine(CoinCollectedCoroutine());
        });
    }

    
}
