/*
 * A marker attribute with no data, applied as ReadOnly to serialized fields such as
 * SlotContainer's key.
 */
using UnityEngine;

public class ReadOnlyAttribute : PropertyAttribute
{
    public ReadOnlyAttribute()
    {

    }
}
