/*
 * Holds the player's collected keys in an ordered list of slots. AddKey fills the first empty
 * slot. UseOfKey spends the first key of the requested type, or else a master key, and reports
 * whether a key was spent.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class KeyDoorController : MonoBehaviour
{
    [SerializeField] private List<SlotContainer> slotContainers;
    public bool AddKey(Key key)
    {
        var slotAvailable = slotContainers.FirstOrDefault(x => x.IsEmpty);

        if (slotAvailable != null)
        {
            slotAvailable.CollectKey(key);
            return true;
        }

        return false;

    }

    public bool UseOfKey(KeyType type)
    {
        // Example: with slots [Master, Chest] and a request for Chest, the Chest slot is used and
        // the master key stays.
        var keySlot = slotContainers.FirstOrDefault(x => !x.IsEmpty && x.CurrentItem.Type == type);
        if (keySlot != null)
        {
            var key = keySlot.CurrentItem;
            keySlot.UseOfItem();
            Destroy(key);
            return true;
        }
        else
        {
            keySlot = slotContainers.FirstOrDefault(x => !x.IsEmpty && x.CurrentItem.Type == KeyType.Master);
            if(keySlot != null)
            {
                keySlot.UseOfItem();
                return true;
            }
        }


        return false;
    }
}
