/*
 * Base projectile: Initialize launches it along the given direction at speed with gravity off.
 * After maxTime seconds it stops and deactivates itself rather than being destroyed.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class Bullet : MonoBehaviour
{
    public float speed = 6f;
    public int damage = 5;
    public float maxTime = 1.5f;

    protected Rigidbody2D rb;

    protected virtual void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    public virtual void Initialize(Vector2 direction)
    {
        // The direction is not normalized, so its length scales the speed; a unit vector gives 6
        // units per second by default.
        rb.velocity = direction * speed;
        rb.gravityScale = 0;
        Invoke(nameof(DisableObject), maxTime);
    }

    protected virtual void DisableObject()
    {
        // CancelInvoke with no arguments cancels every pending Invoke on this component, including
        // the maxTime timer when the bullet is disabled early by a hit.
        if (IsInvoking())
        {
            CancelInvoke();
        }
        rb.velocity = Vector2.zero;
        gameObject.SetActive(false);
    }
}
