/*
 * Flying enemy that moves along A* paths from Seeker, recomputed every 0.5 s. It heads for target
 * when one is set, and otherwise for a random point near its start position. A coroutine follows
 * each new path by setting rigidbody velocity while in Fly. Update switches to Attack when the
 * detector reports contact and attacking is allowed. UpdateAnimation then plays the trigger and
 * deals damage once, and ResetState returns to Fly. Die moves to Deadth and cancels the repeating
 * path requests and all coroutines.
 */
using Pathfinding;
using System.Collections;
using UnityEngine;

public class SmallBee : EnemyAI
{
    protected enum State
    {
        None,
        Fly,
        Attack,
        Deadth,
    }

    [SerializeField]
    protected CircleCollider2D attackCircleCollider;
    [SerializeField]
    protected float nextWPDistance;
    protected Vector2 startPos;
    protected bool reachDestination;

    protected Seeker seeker;
    protected Coroutine moveCoroutine;
    protected Path path;
    protected bool updateContinuesPath;
    protected State state, previousState;

    protected EnemyDetector detector;

    protected override void Awake()
    {
        base.Awake();
        seeker = GetComponent<Seeker>();
        detector = GetComponentInChildren<EnemyDetector>();
    }

    protected override void Start()
    {
        base.Start();
        startPos = transform.position;
        state = State.Fly;
        canAttack = true;
        reachDestination = true;
        // Path requests start at once and repeat every 0.5 s until CancelInvoke in Die.
        InvokeRepeating("CalculatePath", 0f, 0.5f);
    }

    private void Update()
    {
        if (state == State.Deadth)
        {
            return;
        }

        if (canAttack && detector.IsAttack)
        {
            state = State.Attack;
            // The move coroutine sets velocity only in Fly, so the bee is halted here and stays
            // put while attacking.
            if (rb.velocity != Vector2.zero)
            {
                rb.velocity = Vector2.zero;
            }
        }

        UpdateAnimation();
    }

    public override void Attack()
    {
        StartCoroutine(ResetState());

        if (detector.Target != null)
        {
            Damageable damageable = detector.Target.GetComponent<Damageable>();
            if (damageable != null)
            {
                damageable.Hit(damage);
            }
        }
    }

    public override void Patrol()
    {
    }

    protected override void CheckIfPlayerInRange()
    {
        Collider2D playerOverlap = Physics2D.OverlapCircle(transform.position, targetDetectionRange, targetLayer);
        // Only a collider on targetLayer that is also tagged Player becomes the target; anything
        // else clears it.
        if (playerOverlap != null && playerOverlap.CompareTag("Player"))
        {
            target = playerOverlap.transform;
        }
        else
        {
            target = null;
        }
    }

    public override void UpdateAnimation()
    {
        Flip();

        // Entry actions run once per change, because previousState records the last state handled.
        if (state == previousState)
        {
            return;
        }

        switch (state)
        {
            case State.Attack:
                canAttack = false;
                animator.SetTrigger(state.ToString());
                Attack();
                break;

            case State.Deadth:
                Die();
                break;

            case State.Fly:
                break;
        }

        previousState = state;
    }

    protected virtual void CalculatePath()
    {
        Vector2 targetPos = FindTarget();

        if (seeker.IsDone())
        {
            // While wandering, a new path is requested only after the previous one has been walked
            // to its end. While chasing, updateContinuesPath lets every tick replace the path once
            // the Seeker is idle.
            if (reachDestination || updateContinuesPath)
            {
                seeker.StartPath(transform.position, targetPos, OnPathComplete);
            }
        }
    }

    protected override void Die()
    {
        state = State.Deadth;
        animator.SetTrigger(state.ToString());
        canAttack = false;
        ResetToIdle();
        CancelInvoke();
        StopAllCoroutines();
    }

    private void OnPathComplete(Path p)
    {
        if (p.error)
        {
            return;
        }

        path = p;
        MoveToTarget();
    }

    protected virtual void MoveToTarget()
    {
        if (moveCoroutine != null)
        {
            StopCoroutine(moveCoroutine);
        }

        moveCoroutine = StartCoroutine(MoveToTargetCoroutine());
    }

    protected IEnumerator MoveToTargetCoroutine()
    {
        int currentWP = 0;
        // Clearing reachDestination holds back wandering requests until this path's last waypoint
        // is passed.
        reachDestination = false;

        while (currentWP < path.vectorPath.Count)
        {
            Vector2 directionToMove = (Vector2)path.vectorPath[currentWP] - (Vector2)transform.position;
            Vector2 curMove = directionToMove.normalized * speed;

            if (state == State.Fly)
            {
                rb.velocity = curMove;
            }
            Flip();

            if (Vector2.Distance(transform.position, path.vectorPath[currentWP]) < nextWPDistance)
            {
                currentWP++;
            }

            yield return null;
        }

        reachDestination = true;
        rb.velocity = Vector2.zero;
    }

    protected virtual Vector2 FindTarget()
    {
        if (target == null)
        {
            updateContinuesPath = false;
            // Picks a point within patrolRange of startPos. A unit-circle sample of (0.5, -0.2)
            // with range 3 gives startPos + (1.5, -0.6).
            Vector2 dirToMove = Random.insideUnitCircle * patrolRange;
            return dirToMove + startPos;
        }

        updateContinuesPath = true;
        return target.position;
    }
    protected virtual void Flip()
    {
        if (rb.velocity.x > 0)
        {
            transform.localScale = new Vector3(-1, 1, 0);
        }
        else if (rb.velocity.x < 0)
        {
            transform.localScale = new Vector3(1, 1, 0);
        }
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, patrolRange);
    }

    IEnumerator ResetState()
    {
        yield return new WaitForSeconds(0.3f);
        // Returns to Fly after 0.3 s so movement resumes, but attacks stay locked for timeAttack
        // longer. With timeAttack 1, the next attack can come 1.3 s after the last.
        state = State.Fly;
        yield return new WaitForSeconds(timeAttack);
        canAttack = true;
    }
}
