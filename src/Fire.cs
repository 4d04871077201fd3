/*
 * A fire trap that toggles the animator's "FireOn" bool. If countDown is zero or less, the fire
 * stays on for good. Otherwise a coroutine starts at isOn, flips the bool after countDown seconds,
 * and starts itself again after another countDown.
 */
using System.Collections;
using UnityEngine;

public class Fire : MonoBehaviour
{
    [SerializeField] private float countDown;
    [SerializeField] private bool isOn;

    private Animator animator;
    private void Awake()
    {
        animator = GetComponent<Animator>();    
    }

    void Start()
    {
        if(countDown <= 0)
        {
            animator.SetBool("FireOn", true);
            return;
        }

        StartCoroutine(FireOn());
    }

    IEnumerator FireOn()
    {
        animator.SetBool("FireOn", isOn);
        yield return new WaitForSeconds(countDown);

        animator.SetBool("FireOn", !isOn);

        yield return new WaitForSeconds(countDown);
        StartCoroutine(FireOn());
    }
}
