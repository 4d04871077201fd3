/*
 * Mirrors the player's shared state into the Animator. When the state differs from the last one
 * handled, it sets the integer state parameter, and for one-shot states it also fires a trigger
 * named after the state. Hurt schedules a return to walking or idle once the invincibility time
 * has passed. Death destroys the player object after one second.
 */
using UnityEngine;

public class PlayerAnimatorHandler : MonoBehaviour
{
    private Animator animator;
    private Damageable damageable;
    private PlayerManager.State previousState;
    private PlayerManager playerManager;
    private const string State = "state";
    protected virtual void Awake()
    {
        playerManager = Singleton<PlayerManager>.Instance;
        animator = GetComponent<Animator>();
        damageable = playerManager.PlayerDamageable;
    }
    private void Update()
    {
        UpdateAnimation();
    }
    private void UpdateAnimation()
    {
        PlayerManager.State state = playerManager.GetState();
        // Enum names are used as trigger names, for example attackWalk fires the trigger
        // "attackWalk".
        string stateName = state.ToString();

        // Acting only on a change keeps triggers from firing again every frame while a state
        // lasts.
        if (state == previousState)
        {
            return;
        }
        // Each case writes the state's position in the enum as the integer, from idle 0 to death
        // 9.
        switch (state)
        {
            case PlayerManager.State.throwing:
                PlayThrowAnimation(stateName);
                break;
            case PlayerManager.State.walking:
                PlayWalkAnimation();
                break;
            case PlayerManager.State.attack:
                PlayAttackAnimation(stateName);
                break;
            case PlayerManager.State.pushing:
                PlayPushAnimation();
                break;
            case PlayerManager.State.jumping:
                PlayJumpAnimation();
                break;
            case PlayerManager.State.falling:
                PlayFallAnimation();
                break;
            case PlayerManager.State.attackWalk:
                PlayAttackWalkAnimation(stateName);
                break;
            case PlayerManager.State.hurt:
                PlayHurtAnimation(stateName);
                break;
            case PlayerManager.State.death:
                PlayDeathAnimation(stateName);
                break;
            default:
                PlayIdleAnimation();
                break;
        }
        previousState = state;
    }

    private void PlayHurtAnimation(string stateName)
    {
        animator.SetInteger(State, 5);
        animator.SetTrigger(stateName);
        // The hurt pose lasts as long as the invincibility window. ResetStateToIdle also sets the
        // shared state, and the next Update sees that as a change.
        Invoke("ResetStateToIdle", damageable.InvincibilityDuration);
    }
    private void PlayIdleAnimation()
    {
        animator.SetInteger(State, 0);
    }

    private void PlayWalkAnimation()
    {
        animator.SetInteger(State, 1);
    }
    private void PlayPushAnimation()
    {
        animator.SetInteger(State, 4);
    }
    private void PlayJumpAnimation()
    {
        animator.SetInteger(State, 2);
    }

    private void PlayFallAnimation()
    {
        animator.SetInteger(State, 3);
    }
 
    private void PlayThrowAnimation(string stateName)
    {
        animator.SetInteger(State, 7);
        animator.SetTrigger(stateName);
    }

    private void PlayAttackAnimation(string stateName)
    {
        animator.SetInteger(State, 6);
        animator.SetTrigger(stateName);
    }
    private void PlayAttackWalkAnimation(string stateName)
    {
        animator.SetInteger(State, 8);
        animator.SetTrigger(stateName);
    }
    private void PlayDeathAnimation(string stateName)
    {
        animator.SetInteger(State, 9);
        animator.SetTrigger(stateName);
        Destroy(playerManager.gameObject, 1f);
    }

    private void ResetStateToIdle()
    {
        // Picks walking while the body still moves faster than 0.01, otherwise idle, so the
        // manager state and the Animator stay in step.
        if (playerManager.PlayerMovement.Rb.velocity.magnitude > 0.01f)
        {
            playerManager.SetState(PlayerManager.State.walking);
            animator.SetInteger(State, 1);
        }
        else
        {
            playerManager.SetState(PlayerManager.State.idle);
            animator.SetInteger(State, 0);
        }
        
    }
}
