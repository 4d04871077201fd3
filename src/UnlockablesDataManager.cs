/*
 * Base for the unlock managers. In Start it takes a reference to DataManager's loaded unlockables
 * record, so its edits go straight into the saved data.
 */
using UnityEngine;

public class UnlockablesDataManager : MonoBehaviour
{
    protected UnlockablesData unlockablesData;

    protected virtual void Start()
    {
        Init();
    }
    protected virtual void Init()
    {
        // Relies on DataManager's Awake having already loaded the record.
        unlockablesData = Singleton<DataManager>.Instance.unlockablesData;

    }
}
