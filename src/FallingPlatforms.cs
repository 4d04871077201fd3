/*
 * A platform that falls after the player lands on it. The first collision with an object tagged
 * "Player" sets isFalling and starts a coroutine. The coroutine waits 0.6 seconds, triggers the
 * "Falling" animation, disables the box collider and sets a downward velocity of 3 units per
 * second. It destroys the platform one second later.
 */
using System.Collections;
using UnityEngine;

public class FallingPlatforms : MonoBehaviour
{
    private Animator animator;
    private BoxCollider2D boxCollider;
    private Rigidbody2D rb;

    private bool isFalling = false;


    private void Awake()
    {
        animator = GetComponent<Animator>();
        boxCollider = GetComponent<BoxCollider2D>();
        rb = GetComponent<Rigidbody2D>();  
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if(isFalling)
        {
            return;
        }

        if(col.gameObject.CompareTag("Player"))
        {
            isFalling = true;

            StartCoroutine(FallingCoroutine());
        }
    }

    private void Falling()
    {
        rb.velocity = Vector2.down * 3f; 
    }

    IEnumerator FallingCoroutine()
    {
        yield return new WaitForSeconds(0.6f);

        animator.SetTrigger("Falling");
        boxCollider.enabled = false;
        Falling();

        yield return new WaitForSeconds(1f);
        Destroy(gameObject);
    }
}
