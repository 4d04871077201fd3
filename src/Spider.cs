/*
 * Walker variant that stops to shoot lasers at a player seen ahead. While a target is set it is
 * held in place and switched to Attack, facing the target. PlayAttackAnimation schedules FireLaser
 * after 0.2 s and ResetToIdle after 1 s. FireLaser starts a cooldown of timeAttack before
 * canAttack returns. Lasers come from a pool of poolSize and are fired horizontally toward the
 * target's side.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Spider : WalkerEnemy
{
    [SerializeField]
    protected int poolSize = 5;
    [Header("Spider Settings")]
    [SerializeField]
    private GameObject laserPrefab;
    [SerializeField]
    private Transform firePoint;

    private ObjectPool objectPool;
    protected override void Awake()
    {
        base.Awake();
        objectPool = GetComponent<ObjectPool>();
    }

    protected override void Start()
    {
        base.Start();
        objectPool.Initialize(laserPrefab, poolSize);
    }

    protected override void Update()
    {
        // previousState, as in WalkerEnemy.Update, so the switch still runs once to play the death animation.
        if (previousState == State.Death)
        {
            return;
        }

        if (target != null && canAttack && state != State.Death)
        {
            state = State.Attack;

            Vector3 dir = target.position - transform.position;
            direction = dir.x > 0 ? Vector2.right : Vector2.left;
        }

        UpdateAnimation();
    }

    protected override void FixedUpdate()
    {
        // With a target set, the patrol movement in the base FixedUpdate is skipped entirely.
        if (target!=null)
        {
            if (rb.velocity!=Vector2.zero)
            {
                rb.velocity = Vector2.zero;
            }
            return;
        }
        base.FixedUpdate();
    }

    protected override void PlayAttackAnimation()
    {
        rb.velocity = Vector2.zero;
        animator.SetTrigger(state.ToString());
        // Both calls are invoked by method name, so renaming FireLaser or ResetToIdle silently
        // stops them.
        Invoke("FireLaser", 0.2f);
        Invoke("ResetToIdle", 1f);
    }

    protected virtual void FireLaser()
    {
        if (target == null) return;

        Vector3 dir = target.position - transform.position;
        dir.Normalize();

        var bullet = objectPool.CreateObject();
        bullet.transform.position = firePoint.position;
        bullet.transform.rotation = Quaternion.identity;

        var bulletScript = bullet.GetComponent<Laser>();
        if (bulletScript != null)
        {
            // Only the sign of the x offset is used, so the laser travels straight left or right:
            // a target at dx = -3 gives (-1, 0).
            bulletScript.Initialize(new Vector2(Mathf.Sign(dir.x), 0));
        }
        // The cooldown starts when the laser fires, not when the attack is triggered.
        canAttack = false;
        StartCoroutine(ResetAttackCooldown());
    }

    protected virtual IEnumerator ResetAttackCooldown()
    {
        yield return new WaitForSeconds(timeAttack);
        canAttack = true;
    }

    protected override void PlayHurtAnimation()
    {
        animator.SetTrigger(state.ToString());
        rb.velocity = Vector2.zero;
        StartCoroutine(RecoverFromHurt());
    }

    IEnumerator RecoverFromHurt()
    {
        yield return new WaitForSeconds(1f);
        // Resets the trigger named after the current state, then sets Idle directly so
        // UpdateAnimation runs the idle entry next.
        animator.ResetTrigger(state.ToString());
        state = State.Idle;
    }

    protected override void PlayDeathAnimation()
    {
        base.PlayDeathAnimation();
    }
}
