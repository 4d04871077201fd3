/*
 * Animates the start marker when the Player enters it. It sets the Moving parameter true, ignores
 * further entries for 2 seconds, then sets the parameter back to false.
 */
using UnityEngine;

public class StartPoint : MonoBehaviour
{
    private Animator animator;
    private bool isMoving;

    private void Awake()
    {
        animator = GetComponent<Animator>();
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (isMoving)
        {
            return;
        }
        if (col.CompareTag("Player"))
        {
            isMoving = true;
            animator.SetBool("Moving", isMoving);
            Invoke("ResetIsMoving", 2f);
        }
    }

    private void ResetIsMoving()
    {
        isMoving = false;
        animator.SetBool("Moving", isMoving);
    }
}
