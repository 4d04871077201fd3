/*
 * Shows a sound and music settings popup that grows from 1% to full size over 0.3 seconds each
 * time it is enabled. When the menu's continue event fires, it shrinks back and then asks
 * UIManager to hide it. Start copies the player data's SoundOff and MusicOff flags into the two
 * toggle panels. Each button click flips one toggle, passes the new state to AudioController and
 * plays a UI click.
 */
using DG.Tweening;
using UnityEngine;

public class MusicUI : MonoBehaviour
{
    [SerializeField]
    private TogglePanel musicPanel;
    [SerializeField]
    private TogglePanel soundPanel;
    [SerializeField]
    private MenuUI menuUI;

    private RectTransform rectTransform;

    private Vector3 startValue;
    private Vector3 endValue;

    private void Awake()
    {
        rectTransform = this.GetComponent<RectTransform>();
        startValue = Vector3.one * .01f;
        endValue = Vector3.one;
        // Subscribed once in Awake rather than in OnEnable, so the handler stays attached through
        // later disable and enable cycles.
        menuUI.OnClickContinue += EffectEnd;
    }

    private void OnEnable()
    {
        EffectStart();
    }

    void Start()
    {
        Init();
    }

    private void Init()
    {
        PlayerData data = Singleton<DataManager>.Instance.playerData;
        if (data.SoundOff)
            soundPanel.IsMute = true;
        else
            soundPanel.IsMute = false;
            
        if (data.MusicOff)
            musicPanel.IsMute = true;
        else
            musicPanel.IsMute = false;
    }

    private void EffectStart()
    {
        // Reset before tweening so every opening, including the first, grows from 0.01 scale and
        // not from whatever scale the object had.
        rectTransform.localScale = startValue;
        rectTransform.DOScale(endValue, 0.3f).SetEase(Ease.Linear);
    }

    private void EffectEnd()
    {
        // Hiding waits for the shrink; ShowMusicPanel(false) turns off UIManager's music panel
        // object and shows its menu button again.
        rectTransform.DOScale(startValue, 0.3f).SetEase(Ease.Linear)
        .OnComplete(delegate
        {
            Singleton<UIManager>.Instance.ShowMusicPanel(false);
        });
    }

    public void OnClickSoundButton()
    {
        // The panel's IsMute flag holds the current state, and each branch sends the same new
        // value to AudioController so the icon and audio stay in step.
        if (soundPanel.IsMute)
        {
            soundPanel.IsMute = false;
            Singleton<AudioController>.Instance.SetSfxOff(false);
        }
        else
        {
            soundPanel.IsMute = true;
            Singleton<AudioController>.Instance.SetSfxOff(true);
        }

        PlaySFX();
    }

    public void OnClickMusicButton()
    {
        if (musicPanel.IsMute)
        {
            musicPanel.IsMute = false;
            Singleton<AudioController>.Instance.SetMusicOff(false);
        }
        else
        {
            musicPanel.IsMute = true;
            Singleton<AudioController>.Instance.SetMusicOff(true);
        }

        PlaySFX();
    }

    private void PlaySFX()
    {
        Singleton<AudioController>.Instance.PlaySFX(Singleton<AudioController>.Instance.uiClick, 1);
    }
}
