using UnityEngine;

public class BuffItem : MonoBehaviour
{
    [SerializeField] private BuffType type;
    private Animator animator;
    private void Awake()
    {
        animator = GetComponent<Animator>();
    }
    /// <summary>
    /// The trigger is disabled, so leaving and re-entering before removal does not apply the buff again.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            Singleton<PlayerManager>.Instance.PowerUp.Buff(type);
            animator.SetTrigger("Effect");
            GetComponent<Collider2D>().enabled = false;
        }
    }
    /// <summary>
    /// Called by an animation event at the end of the Effect clip.
    /// </summary>
    private void DestroyGameObject()
    {
        Destroy(gameObject);
    }
}
