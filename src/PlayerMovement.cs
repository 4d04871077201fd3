/*
 * Drives the player's Rigidbody2D from input. Update reads the horizontal axis and Space, sets
 * velocity on a slope or flat ground, flips facing, sets the shared player state from velocity and
 * contacts, and picks a gravity scale. FixedUpdate refreshes the ground, pushable and slope probes
 * that Update relies on. Update does nothing once the state is death. Speed and jump force can
 * each be buffed once and reset.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    [SerializeField] private LayerMask groundLayer;
    [SerializeField] private LayerMask pushableLayer;
    [SerializeField] private float moveSpeed = 4f;
    [SerializeField] private float jumpForce = 5.5f;
    [SerializeField] private float fallingGravityScale = 2f;
    [SerializeField] private float jumpingGravityScale = 1f;
    [SerializeField] private float slopeGravityScale = 8f;  
    [SerializeField] private float normalGravityScale = 1f;
    [SerializeField] private float maxSlopeAngle = 45f;
    [SerializeField] private PhysicsMaterial2D noFriction;
    [SerializeField] private PhysicsMaterial2D fullFriction;

    private Rigidbody2D rb;
    private Animator animator;
    private BoxCollider2D boxCollider;
    private float originalJumpForce;
    private bool isJumping;
    private float originalSpeed;    
    private float horizontalInput;
    private bool isGrounded;
    private bool isPushing;
    private bool isPushable;
    private bool canWalkOnSlope;
    private float slopeDownAngle;
    private float slopeSideAngle;
    private bool isOnSlope;
    /// <summary>
    /// Unit vector along the ground under the player, taken from the last downward slope probe.
    /// </summary>
    private Vector2 slopeNormalPerp;

    private PlayerManager playerManager;
    public float MoveSpeed
    {
        get => moveSpeed;
    }
    public Rigidbody2D Rb
    {
        get => rb;
    }

    private void Awake()
    {
        rb= GetComponent<Rigidbody2D>();
        boxCollider = GetComponent<BoxCollider2D>();
        animator = GetComponent<Animator>();
        playerManager = GetComponent<PlayerManager>();
    }
    private void Start()
    {
        originalSpeed = moveSpeed;
        originalJumpForce = jumpForce;
    }
    private void Update()
    {
        if (playerManager.GetState() == PlayerManager.State.death)
        {
            return;
        }
        HandleInput();
        UpdateState();
        HandleGravity();
    }

    private void FixedUpdate()
    {        
        CheckGround();
        CheckPushable();
        SlopeCheck();
        // Any downward motion ends the jump phase. That allows jumping again and moves
        // HandleGravity off the jump scale.
        if (rb.velocity.y < 0)
        {
            isJumping = false;
        }
    }

    private void HandleInput()
    {
        horizontalInput = Input.GetAxis("Horizontal");
        if(isOnSlope && isGrounded && canWalkOnSlope && !isJumping)
        {
            // Velocity follows the slope surface. Perpendicular rotates the normal
            // counterclockwise, so the vector points left and the input is negated. Example:
            // normal (0,1) gives (-1,0), and input 1 at speed 4 gives velocity (4,0).
            rb.velocity = new Vector2(-horizontalInput * moveSpeed * slopeNormalPerp.x, -horizontalInput * moveSpeed * slopeNormalPerp.y);
        }
        else if(isOnSlope && isGrounded && !canWalkOnSlope)
        {
            // A slope steeper than maxSlopeAngle blocks horizontal movement, while gravity still
            // acts.
            rb.velocity = new Vector2(0f, rb.velocity.y);
        }
        else
        {
            rb.velocity = new Vector2(horizontalInput * moveSpeed, rb.velocity.y);
        }

        // The player pushes only when input points the way they face and a pushable is in reach.
        // Pushing halves the speed.
        if ((transform.localScale.x > 0 && horizontalInput > 0) || (transform.localScale.x < 0 && horizontalInput < 0))
        {
            if (isPushable)
            {
                isPushing = true;
                rb.velocity = new Vector2(horizontalInput * moveSpeed * 0.5f, rb.velocity.y);
            }
            else
            {
                isPushing = false;
            }
        }
        else
        {
            isPushing = false;
        }


        // A jump needs ground contact, a fresh press, no jump already under way, and no pushing.
        if (isGrounded && Input.GetKeyDown(KeyCode.Space) && !isJumping && !isPushing)
        {
            Jump();
        }
    }

    private void Jump()
    {
        isJumping= true;
        rb.velocity = new Vector2(rb.velocity.x, jumpForce);
    }

    private void UpdateState()
    {
        PlayerManager.State state = Singleton<PlayerManager>.Instance.GetState();
        // VelocityX
        if (state == PlayerManager.State.throwing || state == PlayerManager.State.attack)
        {
            // While attacking or throwing, the player stops horizontally and facing and state stay
            // as they are.
            rb.velocity = new Vector2(0, rb.velocity.y);
            return;
        }
        // The 0.01 dead zone keeps facing from flickering near zero speed. At zero velocity the
        // last facing is kept.
        if (rb.velocity.x > 0.01f)
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
        else if (rb.velocity.x < -0.01f)
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }
        // VelocityY
        if (state == PlayerManager.State.attackWalk || state == PlayerManager.State.hurt)
        {
            // In attackWalk and hurt, only facing is updated and the state stays.
            return;
        }
        if (rb.velocity.y > 0.1f)
        {
            Singleton<PlayerManager>.Instance.SetState(PlayerManager.State.jumping);
        }
        else if (rb.velocity.y < -0.1f)
        {
            Singleton<PlayerManager>.Instance.SetState(PlayerManager.State.falling);
        }
        

        // Later checks override earlier ones. Example: grounded with velocity y 0.2 ends as
        // walking or idle, not jumping. Pushing overrides everything.
        if (isGrounded)
        {
            if (horizontalInput != 0)
            {
                Singleton<PlayerManager>.Instance.SetState(PlayerManager.State.walking);
            }
            else
            {
                Singleton<PlayerManager>.Instance.SetState(PlayerManager.State.idle);
            }
        }
        if (isPushing)
        {
            Singleton<PlayerManager>.Instance.SetState(PlayerManager.State.pushing);
        }
    }

    private void CheckGround()
    {
        // Casts the whole collider box 0.1 units down against both the ground and pushable layers,
        // so standing on a pushable counts as grounded.
        RaycastHit2D raycastHit2D = Physics2D.BoxCast(boxCollider.bounds.center, boxCollider.bounds.size, 0.0f, Vector2.down, 0.1f, groundLayer|pushableLayer);
        
        if (raycastHit2D.collider!=null)
        {            
            isGrounded = true;
        }        
        else
        {
            isGrounded = false;
        }
    }

    private void CheckPushable()
    {
        // Casts a 0.5 unit ray from the pivot toward the side the player faces, given by the sign
        // of X scale.
        RaycastHit2D raycastHit2D = Physics2D.Raycast(transform.position, new Vector2(Mathf.Sign(transform.localScale.x), 0), 0.5f, pushableLayer);
        if(raycastHit2D.collider != null)
        {
            isPushable= true;
        }
        else
        {
            isPushable = false;
        }
    }
    private void SlopeCheck()
    {
        SlopeCheckHorizontal();
        SlopeCheckVertical();
    }

    private void SlopeCheckHorizontal()
    {
        RaycastHit2D slopeHitFront = Physics2D.Raycast(transform.position, transform.right, 1, groundLayer);
        // transform.right ignores a negative scale, so rays of length 1 check both sides.
        RaycastHit2D slopeHitBack = Physics2D.Raycast(transform.position, -transform.right, 1, groundLayer);              
        if (slopeHitFront)
        {
            // This reads slopeDownAngle from the previous physics step. SlopeCheckVertical runs
            // next and sets isOnSlope again.
            if(slopeDownAngle < 0.1f)
            {
                isOnSlope = false;
            }
            else
            {
                isOnSlope = true;
            }            
            slopeSideAngle = Vector2.Angle(slopeHitFront.normal, Vector2.up);            
        }
        else if (slopeHitBack)
        {
            if (slopeDownAngle < 0.1f)
            {
                isOnSlope = false;
            }
            else
            {
                isOnSlope = true;
            }
            slopeSideAngle = Vector2.Angle(slopeHitBack.normal, Vector2.up);            
        }
        else
        {
            isOnSlope = false;
            slopeSideAngle = 0.0f;
        }
    }

    private void SlopeCheckVertical()
    {
        // A 1 unit ray straight down. Its hit normal gives the tilt, so a 30 degree incline gives
        // slopeDownAngle 30.
        RaycastHit2D raycastHit2D = Physics2D.Raycast(transform.position, Vector2.down, 1, groundLayer);
        if (raycastHit2D.collider != null)
        {
            slopeNormalPerp = Vector2.Perpendicular(raycastHit2D.normal);
            slopeDownAngle = Vector2.Angle(raycastHit2D.normal, Vector2.up);
            if (slopeDownAngle < 0.1f)
            {
                isOnSlope = false;
            }
            else
            {
                isOnSlope = true;
            }            
        }
        else
        {
            isOnSlope = false;
        }
        // If either angle is over the limit (45 degrees by default), the slope can't be walked.
        if (slopeDownAngle > maxSlopeAngle || slopeSideAngle > maxSlopeAngle)
        {
            canWalkOnSlope = false;
        }
        else
        {
            canWalkOnSlope = true;
        }
        // Full friction while standing still on a walkable slope keeps the player from sliding.
        // Otherwise there is no friction, so the velocity set in HandleInput isn't slowed by
        // contact.
        if(isOnSlope && canWalkOnSlope && horizontalInput == 0.0f && !isJumping)
        {
            rb.sharedMaterial = fullFriction;
        }
        else
        {
            rb.sharedMaterial = noFriction;
        }
    }

    private void HandleGravity()
    {
        // Order of priority: jumping, then falling in the air, then a walkable slope with the
        // heavier slope scale, then normal.
        if (isJumping)
        {
            rb.gravityScale = jumpingGravityScale;
        }
        else if(rb.velocity.y < 0 && !isGrounded)
        {            
            rb.gravityScale = fallingGravityScale;
        }       
        else if(isOnSlope && isGrounded && canWalkOnSlope && !isJumping)
        {
            rb.gravityScale = slopeGravityScale;
        }else
        {
            rb.gravityScale = normalGravityScale;
        }
    }
    public void BuffSpeed(float speedBoost)
    {
        // Applies only at the base value, so 4 plus 2 twice stays at 6.
        if(moveSpeed == originalSpeed)
        {
            moveSpeed += speedBoost;
        }
        
    }
    public void BuffJumpForce(float jumpForceBoost)
    {
        if (jumpForce == originalJumpForce)
        {
            jumpForce += jumpForceBoost;
        }
    }
    public void ResetSpeed()
    {
        moveSpeed= originalSpeed;
    }
    public void ResetJumpForce()
    {
        jumpForce = originalJumpForce;
    }
}
