/*
 * Pickup that adds one coin to the game total.
 */
using UnityEngine;

public class Coin : Collectible
{
    protected override void Handle(Collider2D collider)
    {
        Singleton<GameManager>.Instance.SetCoin(1);
    }
}
