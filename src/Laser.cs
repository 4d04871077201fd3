/*
 * Projectile that damages a Player it touches. Unlike Pea and Rock, it is not deactivated on
 * contact, so it disappears only after maxTime.
 */
using UnityEngine;

public class Laser : Bullet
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
    }
}
