using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reusable copies of one prefab. A copy goes back by deactivating itself; copies are not children of the owner.
/// </summary>
public class ObjectPool : MonoBehaviour
{
    private GameObject prefab;
    private readonly List<GameObject> pool = new List<GameObject>();

    public void Initialize(GameObject prefab, int count)
    {
        this.prefab = prefab;
        for (int i = 0; i < count; i++)
        {
            pool.Add(CreateCopy());
        }
    }

    /// <summary>
    /// Activates and returns a free copy, or a new one when all are out.
    /// </summary>
    public GameObject CreateObject()
    {
        GameObject copy = pool.Find(x => x != null && !x.activeSelf);
        if (copy == null)
        {
            copy = CreateCopy();
            pool.Add(copy);
        }
        copy.SetActive(true);
        return copy;
    }

    private GameObject CreateCopy()
    {
        GameObject copy = Instantiate(prefab);
        copy.SetActive(false);
        copy.AddComponent<DestroyIfDisable>();
        return copy;
    }

    /// <summary>
    /// Inactive copies go with the pool; active ones go once they deactivate.
    /// </summary>
    private void OnDestroy()
    {
        foreach (GameObject copy in pool)
        {
            if (copy == null) continue;
            if (copy.activeSelf)
                copy.GetComponent<DestroyIfDisable>().SelfDestructionEnabled = true;
            else
                Destroy(copy);
        }
    }
}
