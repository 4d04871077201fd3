/*
 * The base for lockable selection buttons. Setting Unlock stores the state and calls ShowIcon, so
 * subclasses keep their visuals in step. Writing the protected field directly skips that update.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class SelectionButton : MonoBehaviour
{
    protected bool unlock;
    protected Button button;

    public abstract void ShowIcon(bool value);

    public virtual bool Unlock 
    {
        get
        {
            return unlock;
        }
        set
        {
            unlock = value;
            ShowIcon(value);
        }
    }
}
