/*
 * Tracks the player's health and reports every change to the UI health bar. A hit that empties
 * health sets the player to death and the game to Lose; any other hit sets the player to hurt.
 * Invincibility blocks all hits. Touching a Trap deals 10 damage and grants 0.4 seconds of
 * invincibility, while BuffInvincible grants it with no timer.
 */
using UnityEngine;

public class Damageable : MonoBehaviour
{
    [SerializeField] int MaxHealth = 100;
    [SerializeField][ReadOnly] private int health;
    [SerializeField] private float invincibilityDuration = 0.8f;

    private bool isInvincible;


    public int Health { get => health;
        // Clamped to 0..MaxHealth, so 95 + 20 gives 100 and negatives become 0; the bar receives a
        // 0-1 fraction, e.g. 40 / 100 = 0.4.
        set { health = Mathf.Clamp(value, 0, MaxHealth); Singleton<UIManager>.Instance.ChangeHealthBar((float)Health / MaxHealth); }
    }
    public bool IsInvincible { get => isInvincible; set => isInvincible = value; }
    public float InvincibilityDuration => invincibilityDuration;

    private void Awake()
    {
        // Writes the field directly, bypassing the setter, so no health bar update happens here.
        health = MaxHealth;
    }

    public void Hit(int damagePoints)
    {
        if (isInvincible) { return; }

        // Goes through the property, so the value is clamped and the UI updated.
        Health -= damagePoints;
        if (Health <= 0)
        {
            Singleton<PlayerManager>.Instance.SetState(PlayerManager.State.death);
            Singleton<GameManager>.Instance.SetState(GameManager.StateGame.Lose);
            // Returns so that a killing blow does not also set the hurt state.
            return;
        }
        Singleton<PlayerManager>.Instance.SetState(PlayerManager.State.hurt);

    }

    public void Heal(int healthBoost)
    {
        Health += healthBoost;
    }

    public void Dead()
    {
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (isInvincible) { return; }

        if (collision.CompareTag("Trap"))
        {
            Hit(10);
            // Without this window, OnTriggerStay2D would deal 10 damage every physics step while
            // the player stands on the trap.
            isInvincible = true;
            Invoke("ResetInvincible", 0.4f);
        }
    }

    public void BuffInvincible()
    {
        // Cancels a pending trap reset so it cannot end the buff early; the buff lasts until
        // ResetInvincible is called.
        CancelInvoke("ResetInvincible");
        isInvincible = true;
    }

    public void ResetInvincible()
    {
        isInvincible = false;
    }


}
