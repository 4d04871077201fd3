/*
 * A rock head that blinks. A coroutine keeps "Blink" off for 5 seconds, turns it on for 0.3
 * seconds, then starts itself again for as long as the object stays active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RockHead : MonoBehaviour
{
    private Animator animator;
    private void Awake()
    {
        animator = GetComponent<Animator>();
    }

    private void Start()
    {
        StartCoroutine(Blink());
    }

    IEnumerator Blink()
    {
        animator.SetBool("Blink", false);

        yield return new WaitForSeconds(5f);

        animator.SetBool("Blink", true);

        yield return new WaitForSeconds(0.3f);
        StartCoroutine(Blink());
    }
}
