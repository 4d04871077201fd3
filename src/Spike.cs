/*
 * A spike trap driven by the animator's "Up" bool. With a positive countDown, a coroutine flips
 * the bool every countDown seconds, starting up unless isDown is set. Otherwise the spike stays
 * up.
 */
using System.Collections;
using UnityEngine;

public class Spike : MonoBehaviour
{
    [SerializeField] private float countDown;
    [SerializeField] private bool isDown;

    private Animator animator;
    private void Awake()
    {
        animator = GetComponent<Animator>();
    }

    private void Start()
    {
        if(countDown > 0.0f)
        {
            StartCoroutine(Up());
            return;
        }

        animator.SetBool("Up", true);
    }

    IEnumerator Up()
    {
        while (true)
        {
            animator.SetBool("Up", !isDown);

            yield return new WaitForSeconds(countDown);

            animator.SetBool("Up", isDown);

            yield return new WaitForSeconds(countDown);
        }
    }
}
