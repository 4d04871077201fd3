/*
 * Projectile that damages enemies. It flies straight for 0.3 seconds, then a gravity scale of 0.85
 * makes it arc, and any trigger contact deactivates it.
 */
using UnityEngine;

public class Rock : Bullet
{
    public override void Initialize(Vector2 direction)
    {
        base.Initialize(direction);
        // DisableObject cancels all pending invokes, so a rock that hits something within 0.3
        // seconds never gets gravity.
        Invoke(nameof(EnableGravity), 0.3f);
    }
    void EnableGravity()
    {
        rb.gravityScale = 0.85f;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Enemy"))
        {
            EnemyAI enemyAI = collision.GetComponent<EnemyAI>();
            if (enemyAI != null)
            {
                // The damage is negated because ChangeHealth adds its argument, e.g. a damage of 5
                // becomes -5.
                enemyAI.ChangeHealth(-damage);
            }
        }
        DisableObject();
    }

}
