/*
 * Abstract base for enemies holding their stats, health and current target. From Start, a
 * coroutine runs every detectionCheckDelay seconds: it either searches for the player through the
 * overridable CheckIfPlayerInRange, or drops a target that is inactive or out of range. Subclasses
 * supply attack, patrol and animation. ChangeHealth clamps health to 0..maxHealth and schedules
 * destruction once it reaches zero.
 */
using System.Collections;
using UnityEngine;

public abstract class EnemyAI : MonoBehaviour
{
    [SerializeField] protected int maxHealth;
    [SerializeField][ReadOnly] protected int health;

    [SerializeField] protected int damage;
    [SerializeField] protected float speed;
    /// <summary>
    /// Defaults to false.
    /// </summary>
    protected bool canAttack;
    [SerializeField] protected float timeAttack;

    /// <summary>
    /// Set by detection; null means the enemy has no target.
    /// </summary>
    [SerializeField][ReadOnly] protected Transform target;

    [SerializeField] protected float patrolRange;
    [SerializeField] protected float targetDetectionRange;
    [SerializeField] protected LayerMask targetLayer;

    /// <summary>
    /// The default of 0.1 gives ten detection checks per second.
    /// </summary>
    [SerializeField] protected float detectionCheckDelay = 0.1f;
    protected Coroutine detectionCoroutine;

    protected Rigidbody2D rb;
    protected Animator animator;

    protected RaycastHit2D playerHit;

    public abstract void Attack();
    public abstract void Patrol();
    public abstract void UpdateAnimation();

    protected virtual void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
    }

    protected virtual void Start()
    {
        health = maxHealth;
        // The handle is stored so StopDetection can end the loop.
        detectionCoroutine = StartCoroutine(DetectionCoroutine());
    }

    protected virtual void DetectTarget()
    {
        // Searches only while no target is held; once a target is set, it is only checked for
        // loss.
        if (target == null)
        {
            CheckIfPlayerInRange();
            return;
        }

        // This check is always true here, since the null case returned above.
        if (target != null)
        {
            DetectIfOutOfRange();
        }
    }


    protected virtual void DetectIfOutOfRange()
    {
        // The extra unit of slack means a detection range of 4 drops the target only beyond 5. An
        // inactive target is dropped at any distance.
        if (target == null || !target.gameObject.activeSelf || Vector2.Distance(transform.position, target.position) > targetDetectionRange + 1)
        {
            target = null;
        }
    }

    /// <summary>
    /// Empty by default, so an enemy that does not override it never acquires a target through
    /// detection.
    /// </summary>
    protected virtual void CheckIfPlayerInRange()
    {
    }

    protected virtual IEnumerator DetectionCoroutine()
    {
        // Loops until StopDetection stops it or the object is destroyed.
        while (true)
        {
            DetectTarget();
            yield return new WaitForSeconds(detectionCheckDelay);
        }
    }

    public void StartDetection()
    {
        // The null check prevents a second parallel loop; StopDetection nulls the handle so
        // detection can be restarted.
        if (detectionCoroutine == null)
        {
            detectionCoroutine = StartCoroutine(DetectionCoroutine());
        }
    }

    public void StopDetection()
    {
        if (detectionCoroutine != null)
        {
            StopCoroutine(detectionCoroutine);
            detectionCoroutine = null;
        }
    }

    public void ChangeHealth(int value)
    {
        // Positive values heal and negative values damage; e.g. health 10 with -15 clamps to 0 and
        // calls Die.
        health += value;
        health = Mathf.Clamp(health, 0, maxHealth);

        if (health <= 0)
        {
            Die();
        }
    }

    protected virtual void ResetToIdle()
    {
        if (rb.velocity != Vector2.zero)
        {
            rb.velocity = Vector2.zero;
        }
    }

    protected virtual void Die()
    {
        // The object stays in the scene for 0.8 seconds before it is destroyed.
        Destroy(gameObject, 0.8f);
    }
}
