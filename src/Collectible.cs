/*
 * Base class for pickups. On player contact the subclass's Handle applies the effect, the
 * Collected animation plays, and the object is destroyed.
 */
using UnityEngine;

public abstract class Collectible : MonoBehaviour
{
    protected Animator animator;

    protected abstract void Handle(Collider2D collider);

    protected virtual void Awake()
    {
        animator = GetComponent<Animator>();
    }

    protected virtual void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Player"))
        {
            Handle(col);
            animator.SetTrigger("Collected");
            gameObject.GetComponent<Collider2D>().enabled = false;
            // The 0.35 second delay lets the Collected animation play.
            Destroy(gameObject, 0.35f);
        }
    }
}
