/*
 * Applies the player's current attack damage to whatever this attack trigger touches: enemies get
 * it as a negative health change, and breakables take a hit of that amount.
 */
using UnityEngine;

public class AttackCollisionDetector : MonoBehaviour
{
    private PlayerManager playerManager;

    private void Awake()
    {
        playerManager = Singleton<PlayerManager>.Instance;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Enemy"))
        {
            // The damage is negated so that ChangeHealth receives it as a loss of health.
            collision.GetComponent<EnemyAI>().ChangeHealth(-playerManager.PlayerAttackController.CurrentDamage);
        }
        else if (collision.CompareTag("Breakable"))
        {
            Breakable breakable = collision.GetComponent<Breakable>();
            if(breakable != null)
            {
                breakable.Hit(playerManager.PlayerAttackController.CurrentDamage);
            }
        }
    }
}
