/*
 * Singleton hub for the player. It holds the shared state that the movement, attack and animator
 * scripts read and write. At Awake it caches the player's components, found on itself or its
 * children.
 */
using UnityEngine;

public class PlayerManager : Singleton<PlayerManager>
{

    public enum State
    {
        idle,
        walking,
        jumping,
        falling,
        pushing,
        hurt,
        attack,
        throwing,
        attackWalk,
        death,
    }
    /// <summary>
    /// Several scripts write this state every frame, and the last write in a frame is what the
    /// others read.
    /// </summary>
    [ReadOnly] public State state;
    public KeyDoorController KeyDoorController { get; private set; }
    public PlayerMovement PlayerMovement {  get; private set; }
    public Damageable PlayerDamageable { get; private set; }
    public PowerUp PowerUp { get; private set; } 
    public PlayerAttackController PlayerAttackController { get; private set; }
    protected override void Awake()
    {
        base.Awake();
        KeyDoorController = GetComponentInChildren<KeyDoorController>();
        PlayerMovement = GetComponent<PlayerMovement>();
        PlayerDamageable = GetComponent<Damageable>();
        PowerUp = GetComponentInChildren<PowerUp>();
        PlayerAttackController = GetComponentInChildren<PlayerAttackController>();
    }

    public void SetState(State state)
    {
        this.state = state;
    }
    public State GetState()
    {
        return state;
    }
}
