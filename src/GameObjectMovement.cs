/*
 * Moves the object in a repeating loop through its waypoint list. It advances to the next waypoint
 * once within 0.1 units and wraps from the last back to the first.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameObjectMovement : MonoBehaviour
{
    [SerializeField]
    protected float moveSpeed = 2f;
    [SerializeField]
    protected List<Transform> wayPoints;

    protected int waypointIndex;

    protected virtual void Update()
    {
        Move();
    }

    protected virtual void Move()
    {
        if (wayPoints != null && wayPoints.Count > 0)
        {
            if (Vector2.Distance(transform.position, wayPoints[waypointIndex].position) < 0.1f)
            {
                waypointIndex++;
                if (waypointIndex >= wayPoints.Count)
                {
                    waypointIndex = 0;
                }
            }

            // Movement does not depend on frame rate: moveSpeed 2 covers 2 units per second.
            transform.position = Vector2.MoveTowards(transform.position, wayPoints[waypointIndex].position, moveSpeed * Time.deltaTime);
        }
    }
}
