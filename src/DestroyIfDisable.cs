/*
 * Destroys its GameObject whenever it is disabled, but only after SelfDestructionEnabled has been
 * set true; it starts false.
 */
using UnityEngine;

public class DestroyIfDisable : MonoBehaviour
{
    public bool SelfDestructionEnabled { get; set; }
    void OnDisable()
    {
        if (SelfDestructionEnabled)
        {
            Destroy(gameObject);
        }
    }
}
