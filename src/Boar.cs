/*
 * Boar turns a walking enemy into a charger. Once a target is set, Update switches it to the Run
 * state, and the run animation hook raises its speed toward the target for runTime seconds. A
 * coroutine then returns it to idle and clears the target. Damage, CanAttack and TimeAttack expose
 * inherited fields so a separate trigger component can deal contact damage and pace its cooldown.
 */
using System.Collections;
using UnityEngine;

public class Boar : WalkerEnemy
{

    [SerializeField] protected float speedBoost;
    [SerializeField] protected float runTime;
    protected float originalSpeed;
    public int Damage => damage;
    public bool CanAttack { get => canAttack; set => canAttack = value; }
    public float TimeAttack => timeAttack;

    protected override void Start()
    {
        base.Start();
        originalSpeed = speed;
    }

    protected override void Update()
    {
        // Once previousState has become Death, all state changes and animation updates are
        // skipped.
        if (previousState == State.Death)
        {
            return;
        }
        // Run is forced only when the boar is not already running, so the switch happens once per
        // chase rather than every frame.
        if (target != null && state != State.Run && state != State.Death)
        {
            state = State.Run;
        }
        UpdateAnimation();
    }

    /// <summary>
    /// Left empty; contact damage is applied through the Damage and CanAttack members instead.
    /// </summary>
    public override void Attack()
    {

    }

    public override void Patrol()
    {
        state = State.Walk;
    }

    protected override void PlayRunAnimation()
    {
        base.PlayRunAnimation();
        animator.SetBool(state.ToString(), state == State.Run);
        // Charge speed is the base speed plus speedBoost, e.g. 2 + 3 = 5; ResetToIdle restores
        // originalSpeed.
        speed = originalSpeed + speedBoost;

        // Requires a non-null target at this point.
        Vector3 direction = target.position - transform.position;
        // Only the sign of the x offset is kept, so the charge runs horizontally at unit length
        // whatever the distance.
        this.direction = new Vector2(Mathf.Sign(direction.x), 0);
        currentCoroutine = StartCoroutine(RunCoroutine());
    }


    protected IEnumerator RunCoroutine()
    {
        yield return new WaitForSeconds(runTime);
        {
            animator.SetBool(state.ToString(), false);
            ResetToIdle();
        }
    }

    protected override void ResetToIdle()
    {
        if (state != State.Idle)
        {
            state = State.Idle;
            previousState = State.None;
            speed = originalSpeed;
            rb.velocity = Vector2.zero;
        }

        // The target is cleared even when the boar is already idle, so detection must find the
        // player again before another charge.
        target = null;
    }
}
