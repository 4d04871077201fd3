/*
 * Timed player buffs. Buff starts a coroutine for the given BuffType that applies a speed, jump,
 * invincibility or damage boost through the PlayerManager singleton. The coroutine waits that
 * buff's duration and then resets the boost. Each buff type keeps its own coroutine handle. Taking
 * the same buff again stops its running timer and starts a fresh one, while different buffs run
 * side by side.
 */
using System.Collections;
using UnityEngine;

public class PowerUp : MonoBehaviour
{
    [SerializeField] private float speedBoost;
    [SerializeField] private float jumpBoost;
    [SerializeField] private int damageBoost;

    [SerializeField] private float speedBoostDuration = 5f;
    [SerializeField] private float jumpBoostDuration = 7f;
    [SerializeField] private float invincibilityDuration = 3f;
    [SerializeField] private float damageBoostDuration = 10f;

    /// <summary>
    /// Looked up once in Awake and used by every buff coroutine.
    /// </summary>
    private PlayerManager playerManager;

    private Coroutine currentBuffSpeedCoroutine;
    private Coroutine currentBuffJumpForceCoroutine;
    private Coroutine currentBuffInvincibilityCoroutine;
    private Coroutine currentBuffDamageCoroutine;

    void Awake()
    {
        playerManager = Singleton<PlayerManager>.Instance;
    }

    /// <summary>
    /// Maps each buff type to its duration field, with 5 seconds for any unlisted value.
    /// </summary>
    float GetBuffDuration(BuffType buffType) {
        switch (buffType) {
            case BuffType.SpeedBoost:
                return speedBoostDuration;
            case BuffType.JumpBoost:
                return jumpBoostDuration;
            case BuffType.Invincibility:
                return invincibilityDuration;
            case BuffType.DamageBoost:
                return damageBoostDuration;
            default:
                return 5f;
        }
    }

    public void Buff(BuffType buffType) {
        switch(buffType) {
            case BuffType.SpeedBoost:
                // Stopping the old coroutine also skips its reset call. The new coroutine applies
                // the boost again, and its timer alone decides when the reset happens. For
                // example, speed pickups at 0 s and at 3 s keep the boost until 8 s, not 5 s.
                if (currentBuffSpeedCoroutine != null) {
                    StopCoroutine(currentBuffSpeedCoroutine);
                }
                currentBuffSpeedCoroutine = StartCoroutine(ActivateSpeedBuff());
                break;
            case BuffType.JumpBoost:
                if (currentBuffJumpForceCoroutine != null) {
                    StopCoroutine(currentBuffJumpForceCoroutine);
                }
                currentBuffJumpForceCoroutine = StartCoroutine(ActivateJumpForceBuff());
                break;
            case BuffType.Invincibility:
                if (currentBuffInvincibilityCoroutine != null) {
                    StopCoroutine(currentBuffInvincibilityCoroutine);
                }
                currentBuffInvincibilityCoroutine = StartCoroutine(ActivateInvincibilityBuff());
                break;
            case BuffType.DamageBoost:
                if (currentBuffDamageCoroutine != null) {
                    StopCoroutine(currentBuffDamageCoroutine);
                }
                currentBuffDamageCoroutine = StartCoroutine(ActivateDamageBuff());
                break;
        }
    }

    /// <summary>
    /// Apply the boost, wait the duration in scaled game time, then undo it. All four buff
    /// coroutines follow this pattern.
    /// </summary>
    IEnumerator ActivateSpeedBuff() {
        playerManager.PlayerMovement.BuffSpeed(speedBoost);
        yield return new WaitForSeconds(speedBoostDuration);
        playerManager.PlayerMovement.ResetSpeed();
    }

    IEnumerator ActivateJumpForceBuff() {
        playerManager.PlayerMovement.BuffJumpForce(jumpBoost);
        yield return new WaitForSeconds(jumpBoostDuration);
        playerManager.PlayerMovement.ResetJumpForce();
    }

    IEnumerator ActivateInvincibilityBuff() {
        playerManager.PlayerDamageable.BuffInvincible();
        yield return new WaitForSeconds(invincibilityDuration);
        playerManager.PlayerDamageable.ResetInvincible();
    }

    IEnumerator ActivateDamageBuff() {
        playerManager.PlayerAttackController.BuffDamage(damageBoost);
        yield return new WaitForSeconds(damageBoostDuration);
        playerManager.PlayerAttackController.ResetDamage();
    }
}
