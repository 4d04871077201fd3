/*
 * Stationary shooter that raycasts along one fixed side for targets and fires pooled bullets. A
 * cooldown coroutine sets canAttack. Update starts the periodic check while canAttack is set and
 * stops it when it is not. A hit starts the Attack animation, clears canAttack and schedules the
 * cooldown again. The Attack clip's animation event calls Shooting, which places a pooled bullet
 * at pointShooting and sends it along the current direction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Plant : MonoBehaviour
{
    [SerializeField]
    protected float range;
    [SerializeField]
    protected LayerMask targetLayer;
    [SerializeField]
    private GameObject bullet;
    [SerializeField]
    private Transform pointShooting;
    [SerializeField]
    private float waitingTime;
    [SerializeField]
    protected float detectionCheckDelay = 0.1f;
    [SerializeField]
    private bool isLeft;
    protected Animator animator;
    private bool canAttack;
    protected Vector2 direction;

    private Coroutine targetCheckCoroutine;
    protected ObjectPool objectPool;

    private void Awake()
    {
        animator = GetComponent<Animator>();
        objectPool = GetComponent<ObjectPool>();
    }

    private void Start()
    {
        // Prepares the pool from the bullet prefab with a size of 10.
        objectPool.Initialize(bullet, 10);
        direction = isLeft ? Vector2.left : Vector2.right;
        StartCoroutine(ResetCanAttack());
    }

    private void Update()
    {
        // Brings the check coroutine in line with canAttack each frame, so it starts and stops
        // only when canAttack changes.
        if (!canAttack && targetCheckCoroutine != null)
        {
            StopCoroutine(targetCheckCoroutine);
            targetCheckCoroutine = null;
        }
        else if (canAttack && targetCheckCoroutine == null)
        {
            targetCheckCoroutine = StartCoroutine(CheckTargetPeriodically());
        }
    }

    IEnumerator CheckTargetPeriodically()
    {
        // The loop ends once canAttack goes false; ResetAnimationAttack also stops it directly.
        while (canAttack)
        {
            if (CheckTarget(isLeft ? Vector2.left : Vector2.right))
            {
                StartCoroutine(ResetAnimationAttack());
            }
            else if (animator.GetBool("Attack"))
            {
                animator.SetBool("Attack", false);
            }
            yield return new WaitForSeconds(detectionCheckDelay);
        }
    }

    protected virtual bool CheckTarget(Vector2 direction)
    {
        RaycastHit2D hit2D = Physics2D.Raycast(transform.position, direction, range, targetLayer);

        if (hit2D.collider != null)
        {
            this.direction = direction;
        }

        return hit2D.collider != null;
    }

    /// <summary>
    /// No bullet is fired if either reference is missing. Called by an animation event of the
    /// Attack clip.
    /// </summary>
    private void Shooting()
    {
        if (bullet == null || pointShooting == null) return;

        var bulletObject = objectPool.CreateObject();
        bulletObject.transform.position = pointShooting.position;
        bulletObject.transform.rotation = Quaternion.identity;

        var bulletScript = bulletObject.GetComponent<Bullet>();
        if (bulletScript != null)
        {
            bulletScript.Initialize(direction);
        }
    }

    IEnumerator ResetAnimationAttack()
    {
        animator.SetBool("Attack", true);
        // Clearing canAttack and stopping the checker keeps one sighting from starting more
        // ResetAnimationAttack runs.
        canAttack = false;
        if (targetCheckCoroutine != null)
        {
            StopCoroutine(targetCheckCoroutine);
            targetCheckCoroutine = null;
        }
        yield return new WaitForSeconds(0.4f);
        animator.SetBool("Attack", false);
        // After a hit there are 0.4 s of Attack animation, then waitingTime before the checker can
        // restart. With waitingTime 1, shots are at least 1.4 s apart.
        StartCoroutine(ResetCanAttack());
    }

    IEnumerator ResetCanAttack()
    {
        yield return new WaitForSeconds(waitingTime);
        canAttack = true;
    }
}
