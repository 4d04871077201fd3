/*
 * Pickup that heals the touching object by healthBoost, five by default, if it has a Damageable.
 */
using UnityEngine;

public class Fruit : Collectible
{
    [SerializeField] private int healthBoost = 5;

    protected override void Handle(Collider2D collider)
    {
        Damageable damageable = collider.GetComponent<Damageable>();

        if (damageable != null)
        {
            damageable.Heal(healthBoost);
        }
    }
}
