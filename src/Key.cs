/*
 * Key pickup that places itself in the player's key slots on contact. If a slot was free, it turns
 * off its collider and plays a grow-and-shrink pulse.
 */
using DG.Tweening;
using UnityEngine;

public class Key : MonoBehaviour
{
    [SerializeField] private KeyType type;

    public KeyType Type
    {
        get => type;
    }

    private Collider2D _collider;

    private void Awake()
    {
        _collider = GetComponent<Collider2D>();    
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            // When every slot is full, AddKey returns false and the key can still be collected
            // later.
            if (Singleton<PlayerManager>.Instance.KeyDoorController.AddKey(this))
            {
                _collider.enabled = false;
                transform.DOScale(new Vector2(1.3f, 1.3f), 0.3f).SetEase(Ease.OutBack).OnComplete(() =>
                {
                    transform.DOScale(Vector2.one, 0.3f).SetEase(Ease.InBack);
                });
            }
        }
    }
    public void DestroyGameObject()
    {
        Destroy(gameObject);
    }
}
