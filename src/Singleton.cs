using UnityEngine;

/// <summary>
/// The first instance stays in charge and a later duplicate destroys its object; once the instance is destroyed
/// (its scene unloaded), the next one to wake takes over.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    public static T Instance { get; private set; }

    protected virtual void Awake()
    {
        if (Instance == null)
        {
            Instance = (T)this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }
}
