/*
 * A skin carousel that shows one skin button at a time. Init sets each button's unlock state and
 * activates only the button whose skin Id matches SkinManager's current skin. The left and right
 * buttons step index with wrap-around. ChooseSkin shows the button whose Id equals index and makes
 * it the current skin only if it is unlocked. On later enables, the carousel re-syncs the shown
 * button with SkinManager's skin.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkinSelectionManager : MonoBehaviour
{
    [SerializeField] private List<SkinSelectionButton> skinSelectionButtons;

    private SkinUnlockManager skinUnlockManager;
    private SkinManager skinManager;

    /// <summary>
    /// Holds a skin Id, not a list position. ChooseSkin looks up the button by Id and does nothing
    /// when no button matches.
    /// </summary>
    private int index;
    private SkinSelectionButton currentSkinPreview;
    private bool isInitialized;

    void Start()
    {
        Init();
    }

    private void Init()
    {
        skinUnlockManager = SkinUnlockManager.Instance;
        skinManager = Singleton<SkinManager>.Instance;

        foreach (var skinButton in skinSelectionButtons)
        {
            skinButton.Unlock = skinUnlockManager.GetUnlockState(skinButton.skinData.Id);

            bool isCurrentSkin = (skinButton.skinData.Id == skinManager.GetSkinId());

            if (isCurrentSkin)
            {
                index = skinManager.GetSkinId();
                skinButton.gameObject.SetActive(true);
                currentSkinPreview = skinButton;
            }
            else
            {
                skinButton.gameObject.SetActive(false);
            }
        }
        isInitialized = true;
    }

    public void OnClickLeftButton()
    {
        // Stepping wraps around. With 4 buttons, left from 0 goes to 3, and right from 3 goes to
        // 0.
        if(index == 0)
        {
            index = skinSelectionButtons.Count - 1;
        }
        else
        {
            index--;
        }

        ChooseSkin();
    }

    public void OnClickRightButton()
    {
        if (index == skinSelectionButtons.Count - 1)
        {
            index = 0;
        }
        else
        {
            index++;
        }

        ChooseSkin();
    }

    public void ChooseSkin()
    {
        var skin = skinSelectionButtons.Find(x => x.skinData.Id == index);
        if (skin != null)
        {
            skin.gameObject.SetActive(true);

            if(currentSkinPreview != null)
                currentSkinPreview.gameObject.SetActive(false);
                           
            // A locked skin is still previewed, but the selected skin stays as it was.
            if (skin.Unlock)
            {
                skinManager.SetSkinId(index);
            }
            currentSkinPreview = skin;
        }
    }

    private void OnEnable()
    {
        // Skipped until Init has run. The first OnEnable comes before Start, so Init handles the
        // first sync.
        if (isInitialized) 
        {
            var skin = skinSelectionButtons.Find(x => x.skinData.Id == skinManager.GetSkinId());

            if (skin != null) 
            {
                if(currentSkinPreview != null && skin.skinData.Id == currentSkinPreview.skinData.Id)
                {
                    return;
                }
                
                skin.gameObject.SetActive(true);

                if (currentSkinPreview != null)
                    currentSkinPreview.gameObject.SetActive(false);

                currentSkinPreview = skin;
                index = skin.skinData.Id;
            }
        }
    }
}
