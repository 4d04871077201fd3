/*
 * Component with no behaviour: its Start and Update are empty.
 */
using UnityEngine;

public class FlyingEnemy : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
