/*
 * Declares the level won when the Player enters this trigger, unless the game is already won or
 * lost. Entering after a loss, or entering twice, changes nothing.
 */
using UnityEngine;

public class EndPoint : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D col)
    {
        GameManager.StateGame stateGame = Singleton<GameManager>.Instance.GetState();
        if (stateGame != GameManager.StateGame.Lose && stateGame != GameManager.StateGame.Win)
        {
            if (col.CompareTag("Player"))
            {
                Singleton<GameManager>.Instance.SetState(GameManager.StateGame.Win);
            }
        }
    }

}
