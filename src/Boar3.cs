/*
 * Boar3 looks for the player both ahead and behind by casting a ray along its facing direction and
 * the opposite one.
 */
using UnityEngine;

public class Boar3 : Boar
{
    protected override void CheckIfPlayerInRange()
    {
        // The facing direction is checked first, so a player ahead wins over one behind.
        Vector2[] directions = { direction, -direction };

        foreach (var dir in directions)
        {
            playerHit = Physics2D.Raycast(transform.position, dir, targetDetectionRange, targetLayer);

            if (playerHit.collider != null && playerHit.collider.CompareTag("Player"))
            {
                target = playerHit.collider.transform;
                return;
            }
        }
        // Reached only when neither ray hits a collider tagged Player; any previous target is
        // cleared.
        target = null;
    }
}
