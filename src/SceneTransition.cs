/*
 * A screen-transition singleton that survives scene loads and animates a float property on a
 * shared material. ShowProgress tweens the property from -1 to 1, and HideProgress tweens it from
 * 1 to -1, linearly over transitionTime. Each call raises OnStartTransition and kills any tween
 * still running, so two tweens never fight over the property. When its tween completes, each call
 * raises the matching done event.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class SceneTransition : Singleton<SceneTransition>
{
    [SerializeField] private Material screenTransitionMaterial;
    [SerializeField] private float transitionTime = 1f;
    [SerializeField] private string propertyName = "_Progress";
    private Tween progressTween;

    public event Action OnStartTransition;
    public event Action OnProgressShownDone;
    public event Action OnProgressHiddenDone;

    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);
    }

    public Material ScreenTransitionMaterial { get { return screenTransitionMaterial; } }

    public void TriggerEffectStartGame()
    {
        ShowProgress();
    }

    public void TriggerEffectEndGame()
    {
        HideProgress();
    }

    public void ShowProgress() 
    {
        OnStartTransition?.Invoke();
        // Killing the previous tween also drops its OnComplete, so an interrupted transition never
        // raises its done event.
        progressTween?.Kill();
        screenTransitionMaterial.SetFloat(propertyName, -1);
        progressTween = screenTransitionMaterial.DOFloat(1, propertyName, transitionTime).SetEase(Ease.Linear).OnComplete(() => {
            OnProgressShownDone?.Invoke();
        });
    }

    public void HideProgress()
    {
        OnStartTransition?.Invoke();
        progressTween?.Kill();
        screenTransitionMaterial.SetFloat(propertyName, 1);
        progressTween = screenTransitionMaterial.DOFloat(-1, propertyName, transitionTime).SetEase(Ease.Linear).OnComplete(() =>
        {
            OnProgressHiddenDone?.Invoke();
        });
    }
}
