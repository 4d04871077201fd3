/*
 * Gives a full-screen image the SceneTransition material. The image is shown when a transition
 * starts and hidden once the progress display is done.
 */
using UnityEngine;
using UnityEngine.UI;

public class TransitionUI : MonoBehaviour
{
    [SerializeField]
    protected Image transitionBG;

    private void Awake()
    {
        transitionBG.material = Singleton<SceneTransition>.Instance.ScreenTransitionMaterial;
    }

    private void Start()
    {
        Singleton<SceneTransition>.Instance.OnStartTransition += ShowTransitionBG;
        Singleton<SceneTransition>.Instance.OnProgressShownDone += HiddenTransitionBG;
    }

    private void ShowTransitionBG()
    {
        transitionBG.gameObject.SetActive(true);
    }

    private void HiddenTransitionBG()
    {
        transitionBG.gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        // Leaves early when the SceneTransition instance is null during teardown. Otherwise both
        // handlers are removed, so its events no longer call into this destroyed object.
        if (Singleton<SceneTransition>.Instance == null)
            return;
        Singleton<SceneTransition>.Instance.OnStartTransition -= ShowTransitionBG;
        Singleton<SceneTransition>.Instance.OnProgressShownDone -= HiddenTransitionBG;
    }
}
