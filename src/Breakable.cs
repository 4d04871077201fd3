/*
 * Breakable objects: Hit lowers hardness by the damage and calls Break once it falls below zero.
 * Break fires the "Break" trigger and disables the collider, and isBreak makes it run only once.
 */
using UnityEngine;

public class Breakable : MonoBehaviour
{
    [SerializeField] protected int hardness;

    protected Collider2D _collider;
    protected Animator _animator;
    protected bool isBreak;

    protected void Awake()
    {
        _collider = GetComponent<Collider2D>();
        _animator = GetComponent<Animator>();
    }

    protected virtual void Break()
    {
        if(!isBreak)
        {
            _animator.SetTrigger("Break");
            _collider.enabled = false;
            isBreak = true;
        }
    }

    public virtual void Hit(int damage)
    {
        hardness -= damage;
        // The check is strictly below zero, so a hardness of 2 hit for 2 leaves 0 and the object
        // stays intact.
        if(hardness < 0)
        {
            Break();
        }
    }

    protected void DestroyGameObject()
    {
        Destroy(gameObject);
    }
}
