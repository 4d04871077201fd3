/*
 * Door that opens once when the player enters its trigger with a matching key or a master key. It
 * slides vertically to the end point's height over the set duration and then deactivates itself.
 * Subclasses can set the key type and override how the door opens.
 */
using DG.Tweening;
using UnityEngine;

public class Door : MonoBehaviour
{
    [SerializeField] protected Transform endPoint;
    [SerializeField] protected float duration = 2f;
    [SerializeField] protected bool isUp;
    protected KeyType keyType;
    protected bool isOpenDoor;
    
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (isOpenDoor)
        {
            return;
        }
        if (collision.CompareTag("Player"))
        {
            KeyDoorController keyDoorController = collision.GetComponentInChildren<KeyDoorController>();
            if (keyDoorController != null)
            {
                if (keyDoorController.UseOfKey(keyType))
                {                    
                    OpenDoor();
                    isOpenDoor = true;
                }
            }
        }
    }
    protected virtual void OpenDoor()
    {
        Vector2 direction;
        if (!isUp)
        {
            direction = Vector2.down;
        }
        else
        {
            direction = Vector2.up;
        }        
        // Only Y is tweened, so the end point's X position has no effect on where the door goes.
        transform.DOMoveY(endPoint.position.y, duration).SetEase(Ease.Linear).OnComplete(() =>
        {           
            gameObject.SetActive(false);
        });        
    }
}
