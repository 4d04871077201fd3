/*
 * Keeps a toggle's image in step with a mute flag. Setting IsMute stores the value and shows the
 * off sprite when it is true and the on sprite when it is false.
 */
using UnityEngine;
using UnityEngine.UI;

public class TogglePanel : MonoBehaviour
{
    [SerializeField]
    protected Sprite toggle_off;
    [SerializeField]
    protected Sprite toggle_on;
    [SerializeField]
    protected Image toggleImage;

    private bool isMute;
    public bool IsMute
    {
        get => isMute; set
        {
            isMute = value;
            if (value)
                SoundOff();
            else
                SoundOn();
        }
    }

    public void SoundOn()
    {
        // The sprite is assigned only when it differs from the current one.
        if (toggleImage.sprite != toggle_on)
        {
            toggleImage.sprite = toggle_on;
        }
    }

    public void SoundOff()
    {
        if (toggleImage.sprite != toggle_off)
        {
            toggleImage.sprite = toggle_off;
        }
    }
}
