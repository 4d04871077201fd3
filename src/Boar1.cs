/*
 * Boar1 flees instead of charging. Its run direction is the opposite sign of the offset to the
 * target. It gives up and returns to idle once the target is more than twice fleeDistance away.
 */
using UnityEngine;


public class Boar1 : Boar
{
    [SerializeField] float fleeDistance = 5;
    protected override void Update()
    {
        base.Update();
        if (state == State.Death)
        {
            return;
        }
        // With the default fleeDistance of 5, the flight ends when the target is over 10 units
        // away.
        if (target != null && Vector2.Distance(transform.position, target.position) > fleeDistance * 2)
        {
            target = null;
            animator.SetBool(state.ToString(), false);
            ResetToIdle();
        }
    }

    protected override void PlayRunAnimation()
    {
        animator.SetBool(state.ToString(), state == State.Run);
        speed = originalSpeed + speedBoost;

        Vector3 direction = target.position - transform.position;
        // The negated sign points the run away from the target.
        this.direction = new Vector2(-Mathf.Sign(direction.x), 0);

        // Stopping the earlier run coroutine makes a new run restart the runTime countdown,
        // instead of letting an older timer end it early.
        if (currentCoroutine != null)
        {
            StopCoroutine(currentCoroutine);
        }
        currentCoroutine = StartCoroutine(RunCoroutine());
    }
}
