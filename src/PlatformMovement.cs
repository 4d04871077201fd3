/*
 * Moving platform that parents the player to itself while they are touching, so the player rides
 * along. The player is unparented when contact ends.
 */
using UnityEngine;

public class PlatformMovement : GameObjectMovement
{
    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            col.gameObject.transform.parent= gameObject.transform;
        }
    }
    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            col.gameObject.transform.parent = null;
        }
    }
}
