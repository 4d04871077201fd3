/*
 * A breakable rock that copies its hardness into the animator's "Hardness" float at Start and on
 * each hit.
 */
using UnityEngine;

public class Rock_Breakable : Breakable
{
    protected void Start()
    {
        _animator.SetFloat("Hardness", this.hardness);
    }

    public override void Hit(int damage)
    {
        _animator.SetFloat("Hardness", this.hardness - damage);
        base.Hit(damage);
    }
}
