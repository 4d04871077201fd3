/*
 * Spins the object about its Z axis by speed degrees per second, stepped in FixedUpdate.
 */
using UnityEngine;

public class GameObjectRotation : MonoBehaviour
{

    [SerializeField] protected float speed;

    protected virtual void FixedUpdate()
    {
        Rotate();   
    }
    protected virtual void Rotate()
    {
        transform.Rotate(0f, 0f, Time.fixedDeltaTime * speed);
    }
}
