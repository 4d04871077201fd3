/*
 * Deals the parent boar's damage to a Player touching this trigger. It then blocks further hits
 * until TimeAttack seconds later, when the boar's ResetCanAttack is called.
 */
using UnityEngine;


public class BoarAttackCollision : MonoBehaviour
{
    protected Boar boar;
    private void Awake()
    {
        // Searches this object and its parents, so the collider can sit on a child of the boar.
        boar = GetComponentInParent<Boar>();
    }
    protected virtual void OnTriggerStay2D(Collider2D collision)
    {
        // OnTriggerStay2D fires every physics step while overlapping; this gate limits hits to one
        // per cooldown.
        if (!boar.CanAttack) { return; }

        if (collision.CompareTag("Player"))
        {
            Damageable damageable = collision.GetComponent<Damageable>();
            if (damageable != null)
            {
                damageable.Hit(boar.Damage);
            }
            // The cooldown starts even when the player has no Damageable.
            boar.CanAttack = false;
            Invoke(nameof(ResetCanAttack), boar.TimeAttack);
        }
    }
    protected void ResetCanAttack()
    {
        boar.ResetCanAttack();
    }
}
