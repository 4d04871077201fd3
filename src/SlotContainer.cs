/*
 * A serializable inventory slot that holds at most one key. CollectKey takes a key only when the
 * slot is empty, parents it to the slot and tweens it to the slot's origin over half a second.
 * UseOfItem destroys the held key's object.
 */
using DG.Tweening;
using System;
using UnityEngine;

[Serializable]
public class SlotContainer
{
    [SerializeField] protected Transform slotPosition;
    [SerializeField, ReadOnly] protected Key key;

    public Transform SlotPosition { get { return slotPosition; } }
    public Key CurrentItem { get { return key; } }
    public bool IsEmpty { get {  return key == null; } }

    public void CollectKey(Key key)
    {
        if(IsEmpty)
        {
            this.key = key;
            key.transform.SetParent(slotPosition);
            key.transform.DOLocalMove(Vector2.zero, 0.5f).SetEase(Ease.InOutQuad);
        }
    }

    public void UseOfItem()
    {
        if (!IsEmpty)
        {
            key.DestroyGameObject();
        }
    }
}
