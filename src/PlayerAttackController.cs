/*
 * Turns mouse input into attack states: left click sets attack and right click sets throwing.
 * Punch, run from the attack clip, turns on the melee hitbox for a moment. SpawnRock launches a
 * pooled rock toward the side the player faces. Damage can be buffed once and then reset.
 */
using UnityEngine;

public class PlayerAttackController : MonoBehaviour
{
    [SerializeField] private int damage;
    [SerializeField] private Transform rockSpawnPoint;
    [SerializeField] private GameObject rockPrefab;
    [SerializeField] private Collider2D _collider2D;
    [SerializeField] private int rockPoolCount=10;
    private ObjectPool rockPool;

    private PlayerManager.State currentState;
    /// <summary>
    /// The Inspector damage value, saved in Awake so that ResetDamage can undo a buff.
    /// </summary>
    private int originalDamage;

    private PlayerManager playerManager;

    public int CurrentDamage
    {
        get => damage;
    }
    private void Awake()
    {
        playerManager = Singleton<PlayerManager>.Instance;
        rockPool = GetComponent<ObjectPool>();
        originalDamage = damage;
    }
    private void Start()
    {
        rockPool.Initialize(rockPrefab, rockPoolCount);
        // The hitbox starts off, so the melee collider deals damage only during the Punch window.
        _collider2D.enabled = false;
    }
    private void Update()
    {
        currentState = playerManager.GetState();

        if(currentState == PlayerManager.State.death)
        {
            return;
        }
        //Đang Attack + ấn chạy
        if (currentState == PlayerManager.State.attack && (Mathf.Abs(Input.GetAxis("Horizontal")) >= 0.1f))
        {
            // Bật cờ Running
            playerManager.SetState(PlayerManager.State.attackWalk);
        }
        // Clicks are ignored while the player is attacking, throwing, attack-walking or pushing.
        if (currentState != PlayerManager.State.attack && currentState != PlayerManager.State.throwing && currentState != PlayerManager.State.attackWalk && currentState != PlayerManager.State.pushing)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // Đánh quả đấm
                Attack();
            }
            else if (Input.GetMouseButtonDown(1))
            {
                // Quăng viên đá
                ThrowRock();
            }
        }
        
    }
    private void Attack()
    {        
        Singleton<PlayerManager>.Instance.SetState(PlayerManager.State.attack);
    }
    private void ThrowRock()
    {
        Singleton<PlayerManager>.Instance.SetState(PlayerManager.State.throwing);
    }
    /// <summary>
    /// Called by an animation event of the attack clip; keeps the hitbox active 0.1 seconds.
    /// </summary>
    private void Punch()
    {        
        _collider2D.enabled = true;
        Invoke("DisableAttackCollider", 0.1f);
    }
    private void SpawnRock()
    {        
        GameObject rock = rockPool.CreateObject();
        rock.transform.position = rockSpawnPoint.position;
        rock.transform.rotation = Quaternion.identity;
        // The direction comes from the sign of the root's X scale, so a flipped player (scale -1)
        // throws along (-1, 0).
        rock.GetComponent<Rock>().Initialize(new Vector2(Mathf.Sign(transform.root.localScale.x), 0));
        // Ignoring collisions with the player's collider keeps the rock from hitting the thrower
        // when it spawns.
        Physics2D.IgnoreCollision(GetComponentInParent<Collider2D>(), rock.GetComponent<Collider2D>(), true);
    }
    private void DisableAttackCollider()
    {       
        _collider2D.enabled = false;
    }
    public void BuffDamage(int damageBoost)
    {
        // A buff applies only at the base value, so buffs don't stack: base 10 boosted by 5 twice
        // stays at 15.
        if(damage == originalDamage)
        {
            damage += damageBoost;
        }
    }
    public void ResetDamage()
    {
        damage = originalDamage;
    }
}
