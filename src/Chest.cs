/*
 * Opens a chest once, when the player collides with it while holding a usable key, by setting the
 * animator's IsOpened flag. Subclasses can extend Awake and the collision handling.
 */
using DG.Tweening;
using UnityEngine;

public class Chest : MonoBehaviour
{
    [SerializeField] private SpriteRenderer chest;
    protected Animator animator;
    protected KeyType keyType= KeyType.Chest;
    protected bool isOpenChest;
    protected virtual void Awake()
    {
        animator = GetComponent<Animator>();
    }
    protected virtual void OnCollisionEnter2D(Collision2D collision)
    {
        // Once the chest is open, later collisions are ignored, so no further key is spent.
        if (isOpenChest)
        {
            return;
        }
        if (collision.gameObject.CompareTag("Player"))
        {
            Debug.Log("Open Chest");
            KeyDoorController keyDoorController = collision.gameObject.GetComponentInChildren<KeyDoorController>();
            if (keyDoorController != null)
            {
                if (keyDoorController.UseOfKey(keyType))
                {
                    animator.SetBool("IsOpened", true);
                    isOpenChest = true;
                }
            }
        }


    }
    protected virtual void HiddenChest()
    {
        // Fades the sprite's alpha to zero over one second and then destroys the whole chest
        // object.
        chest.DOFade(0, 1f).SetEase(Ease.Linear).OnComplete(() =>
        {
            Destroy(gameObject);
        });
    }
    
}
