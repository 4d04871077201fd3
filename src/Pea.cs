/*
 * Projectile that damages a Player on contact and deactivates itself after any trigger contact,
 * whether or not the player was hit.
 */
using UnityEngine;

public class Pea : Bullet
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            Damageable damageable = collision.GetComponent<Damageable>();
            if (damageable != null)
            {
                damageable.Hit(damage);
            }
        }

        DisableObject();
    }
}
