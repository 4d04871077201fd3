/*
 * The pause menu. When enabled, it drops the panel from endValue to its scene position over 0.3
 * seconds and then sets the time scale to 0. Continue restores time, raises OnClickContinue and
 * slides the panel back up before asking the UI manager to hide it.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class MenuUI : MonoBehaviour
{
    [SerializeField] private RectTransform mainPanel;
    [SerializeField] private float endValue = 915f;
    private float startValue;

    public event Action OnClickContinue;

    private void Awake()
    {
        startValue = mainPanel.localPosition.y;
    }

    private void OnEnable()
    {
        EffectStart();
    }

    public void OnClickHomeButton()
    {
        Time.timeScale = 1;
        Singleton<GameManager>.Instance.GoToHomeScene();
    }


    public void OnClickContinueButton()
    {
        // Time is restored first, so the closing tween below plays with time moving.
        Time.timeScale = 1;

        OnClickContinue?.Invoke();

        mainPanel.DOAnchorPos3DY(endValue, 0.3f).SetEase(Ease.Linear).OnComplete(() =>
        {
            Singleton<UIManager>.Instance.ShowMenuPanel(false);
        });
    }

    public void OnClickRestartButton()
    {
        Time.timeScale = 1;
        Singleton<GameManager>.Instance.Restart();
    }

    protected virtual void PauseGame()
    {
        Time.timeScale = 0;
    }


    protected void EffectStart()
    {
        mainPanel.localPosition = new Vector3(0f, endValue, 0f);
        // The pause waits for the tween to finish, so the slide-in plays at normal time.
        mainPanel.DOAnchorPosY(startValue, 0.3f).SetEase(Ease.Linear).OnComplete(() => 
        {
            Time.timeScale = 0; 
        });

    }
}
