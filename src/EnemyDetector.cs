/*
 * Trigger sensor that reports whether the player is inside it and which transform that is. The
 * state holds while the player stays and clears when the player exits.
 */
using UnityEngine;

public class EnemyDetector : MonoBehaviour
{
    public bool IsAttack { get; private set; }
    public Transform Target { get; private set; }
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            // Refreshed every physics step while the player overlaps the trigger.
            IsAttack = true;
            Target = collision.transform;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            IsAttack = false;
            Target = null;
        }
    }
}
