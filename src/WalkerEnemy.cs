/*
 * Ground patrol enemy built as a state machine over idle, walk, run, hurt, attack and death. Each
 * frame, Update calls UpdateAnimation, which flips the sprite, feeds horizontal speed to the
 * animator and runs a state's entry method only when state differs from previousState. Idle waits
 * idleTime, then switches to Walk; Walk lasts walkTime, then ResetToIdle returns to Idle. With
 * default values, that is 1.5 s pauses and 3 s walks. FixedUpdate moves the walker only while
 * walking or running and turns it at walls or ledges.
 */
using System.Collections;
using UnityEngine;

public class WalkerEnemy : EnemyAI
{
    protected enum State
    {
        None,
        Idle,
        Walk,
        Run,
        Hurt,
        Attack,
        Death,
    }

    private const string SPEED = "Speed";

    [Header("Detection Settings")]
    [SerializeField]
    protected float obstacleDetectionRange = 0.2f;
    [SerializeField]
    protected float groundDetectionRange = 0.5f;
    [SerializeField]
    protected float idleTime = 1.5f;
    [SerializeField]
    protected float walkTime = 3f;

    [SerializeField]
    protected Transform groundCheck;
    [SerializeField]
    protected Transform obstacleCheck;
    [SerializeField]
    protected LayerMask groundLayer;
    [SerializeField]
    protected LayerMask obstacleLayer;

    protected Vector2 direction;
    protected bool isObstacle;
    protected bool isGround;
    protected Coroutine currentCoroutine;
    protected State previousState;

    [SerializeField]
    [ReadOnly]
    protected State state;

    protected override void Start()
    {
        base.Start();
        state = State.Idle;
        direction = Vector2.left;
        // Attacks unlock only after the first timeAttack seconds, through ResetCanAttack.
        Invoke("ResetCanAttack", timeAttack);
    }

    protected virtual void FixedUpdate()
    {
        if (state == State.Run || state==State.Walk)
        {
            isObstacle = CheckForObstacles();
            isGround = CheckForGround();

            Move();
            // The turn happens after Move, so this step's velocity still points the old way and
            // the new direction takes effect next physics step.
            if (isObstacle || !isGround)
            {
                direction = -direction;
                // Scale x is -direction.x, so heading right gives -1, matching Flip.
                transform.localScale = new Vector3(-direction.x, 1, 1);
            }
        }
    }

    protected virtual void Update()
    {
        // Checks previousState rather than state, so the Death entry in UpdateAnimation runs once
        // before updates stop.
        if (previousState == State.Death) return;

        UpdateAnimation();
    }

    protected virtual void Move()
    {
        rb.velocity = new Vector2(direction.x * speed, 0);
    }

    protected virtual bool CheckForObstacles()
    {
        RaycastHit2D hit2Ds=Physics2D.Raycast(obstacleCheck.position, direction, obstacleDetectionRange, obstacleLayer);
        Debug.DrawRay(obstacleCheck.position, (Vector3)direction * obstacleDetectionRange, Color.red);
        return hit2Ds.collider!=null;
    }

    protected virtual bool CheckForGround()
    {
        // Looks straight down from groundCheck; a miss means there is no ground ahead, which turns
        // the walker.
        RaycastHit2D hit2D = Physics2D.Raycast(groundCheck.position, Vector2.down, groundDetectionRange, groundLayer);
        Debug.DrawRay(groundCheck.position, Vector2.down * groundDetectionRange, Color.green);
        return hit2D.collider != null;
    }

    protected override void CheckIfPlayerInRange()
    {
        // Casts only along the current direction, so a player behind the walker is not detected.
        playerHit = Physics2D.Raycast(transform.position, direction, targetDetectionRange, targetLayer);
        if (playerHit.collider!=null && playerHit.collider.CompareTag("Player"))
        {
            target = playerHit.collider.transform;
            return;
        }

        target = null;
    }

    public override void Attack()
    { }

    public override void Patrol()
    { }

    public override void UpdateAnimation()
    {
        Flip();
        animator.SetFloat(SPEED, Mathf.Abs(rb.velocity.x));

        // Facing and animator speed still update every frame while the state is unchanged.
        if (state == previousState)
        {
            return;
        }

        switch (state)
        {
            case State.Idle:
                PlayIdleAnimation();
                break;

            case State.Run:
                PlayRunAnimation();
                break;

            case State.Walk:
                PlayWalkAnimation();
                break;

            case State.Hurt:
                PlayHurtAnimation();
                break;

            case State.Attack:
                PlayAttackAnimation();
                break;

            case State.Death:
                PlayDeathAnimation();
                break;
        }

        previousState = state;
    }

    protected virtual void PlayIdleAnimation()
    {
        if (currentCoroutine != null)
        {
            StopCoroutine(currentCoroutine);
        }

        currentCoroutine = StartCoroutine(IdleCoroutine());
    }

    protected virtual void PlayWalkAnimation()
    {
        // From UpdateAnimation, state is already Walk here, so this condition is false and any
        // earlier coroutine is not stopped.
        if (currentCoroutine != null && state!=State.Walk)
        {
            StopCoroutine(currentCoroutine);
        }

        currentCoroutine = StartCoroutine(WalkCoroutine());
    }

    /// <summary>
    /// Run only stops the current timer; movement in Run comes from FixedUpdate.
    /// </summary>
    protected virtual void PlayRunAnimation()
    {
        if (currentCoroutine!=null)
        {
            StopCoroutine(currentCoroutine);
        }
    }

    protected virtual void PlayHurtAnimation()
    {
        if (currentCoroutine!=null)
        {
            StopCoroutine(currentCoroutine);
        }
    }

    protected virtual void PlayAttackAnimation()
    {
        if (currentCoroutine!=null)
        {
            StopCoroutine(currentCoroutine);
        }
    }

    protected virtual void PlayDeathAnimation()
    {
        animator.SetTrigger(state.ToString());
    }

    protected virtual IEnumerator WalkCoroutine()
    {
        yield return new WaitForSeconds(walkTime);
        ResetToIdle();
    }

    protected virtual IEnumerator IdleCoroutine()
    {
        yield return new WaitForSeconds(idleTime);
        state = State.Walk;
    }

    protected override void Die()
    {
        StopDetection();

        if (currentCoroutine != null)
        {
            StopCoroutine(currentCoroutine);
        }

        rb.velocity = Vector2.zero;
        // Setting Death makes the next UpdateAnimation play the death trigger and record
        // previousState, which then halts Update.
        state = State.Death;
    }

    protected virtual void DestroyGameObject()
    {
        Destroy(gameObject);
    }

    protected virtual void Flip()
    {
        if (direction.x > 0)
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }
        else if (direction.x < 0)
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
    }

    protected override void ResetToIdle()
    {
        base.ResetToIdle();
        // A walker already in Death stays there; any other state returns to Idle.
        if (state != State.Death)
        {
            state = State.Idle;
        }
        // Resetting previousState to None forces the Idle entry to run again even if the state was
        // already Idle, which restarts the idle timer.
        previousState = State.None;
    }

    public virtual void ResetCanAttack()
    {
        // Invoked by name from Start after timeAttack seconds.
        canAttack = true;
    }
}
