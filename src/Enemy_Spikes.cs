/*
 * Stationary spike enemy that switches between idle and attack triggers on a fixed timer. The
 * Attack clip's animation event calls EnableAttackCollider. That arms the hit collider, tweens a
 * jump to whichever end point lies farthest from the enemy and faces it that way. The Idle step of
 * the loop disarms the collider again. Die stops the loop and plays the death trigger.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy_Spikes : EnemyAI
{
    [SerializeField]
    private Transform parent;
    [SerializeField]
    protected Collider2D colliderAttack;
    [SerializeField]
    private List<Transform> endPoints;
    [SerializeField]
    protected float jumpForce = 3;
    [SerializeField]
    protected int numJumps = 2;
    [SerializeField]
    protected float duration = 2f;
    [SerializeField]
    [ReadOnly]
    private State enemySpikesState;

    /// <summary>
    /// Replaces the base Awake without calling it and only fetches the Animator.
    /// </summary>
    protected override void Awake()
    {
        animator = GetComponent<Animator>();
    }

    protected override void Start()
    {
        health = maxHealth;
        StartCoroutine(Active());
    }

    public override void Attack()
    {
    }

    public override void Patrol()
    {
    }

    public override void UpdateAnimation()
    {
    }

    IEnumerator Active()
    {
        // One cycle lasts timeAttack plus timeAttack + 1 seconds. With timeAttack 2, that is 2 s
        // idle, then 3 s in attack.
        while (true)
        {
            animator.SetTrigger(State.Idle.ToString());
            colliderAttack.enabled = false;
            yield return new WaitForSeconds(timeAttack);

            animator.SetTrigger(State.Attack.ToString());
            yield return new WaitForSeconds(timeAttack + 1);
        }
    }

    /// <summary>
    /// Called by an animation event of the Attack clip, not from the loop above; it is the only
    /// place that switches the attack collider on.
    /// </summary>
    protected void EnableAttackCollider()
    {
        colliderAttack.enabled = true;

        if (endPoints == null || endPoints.Count == 0)
        {
            return;
        }

        Vector3 farthestPoint = endPoints[0].position;
        // Starting at float.MinValue means the first point always wins. Because the comparison is
        // strict, ties keep the earlier point in the list.
        float farthestDistance = float.MinValue;

        foreach (Transform point in endPoints)
        {
            float distance = Vector2.Distance(transform.position, point.position);
            if (distance > farthestDistance)
            {
                farthestDistance = distance;
                farthestPoint = point.position;
            }
        }
        transform.DOJump(farthestPoint, jumpForce, numJumps, duration).SetEase(Ease.OutQuad);

        // Mirrors the sprite when the jump target lies to the right, the same scale convention
        // WalkerEnemy.Flip uses.
        if (farthestPoint.x > transform.position.x)
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }
        else
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
    }
    protected override void Die()
    {
        animator.SetTrigger(State.Death.ToString());
        colliderAttack.enabled = false;
        // Stopping all coroutines ends the Active loop, so it cannot trigger Idle or Attack again
        // after death.
        StopAllCoroutines();
    }

    protected void DestroyGameObject()
    {
        Destroy(parent.gameObject);
    }
}
