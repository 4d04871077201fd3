/*
 * Coordinates one play session. In Awake it spawns the player with the current skin at startPoint
 * and points the Cinemachine camera at it. A small state machine then runs through SetState. A win
 * hands off to GameSceneLoader for the next level. A loss waits for the player object to be
 * destroyed before showing the game-over panel. Coin pickups go through SetCoin, which updates
 * both the session count and the saved total.
 */
using Cinemachine;
using System.Collections;
using UnityEngine;

public class GameManager : Singleton<GameManager>
{
    public enum StateGame
    {
        Start,
        Playing,
        Win,
        Lose,
    }

    [SerializeField]
    private CinemachineVirtualCamera vcam;
    [SerializeField]
    protected Transform startPoint;
    [SerializeField]
    [ReadOnly]
    private int currentCoin;

    private PlayerManager player;
    private StateGame stateGame;

    public int CurrentCoin => currentCoin;

    protected override void Awake()
    {
        base.Awake();
        // Spawning in Awake makes the player exist before other objects' Start methods run.
        SpawnPlayer();
    }

    private void Start()
    {
        SetState(StateGame.Start);
    }

    public void SetCoin(int coin)
    {
        currentCoin += coin;
        // The session count never drops below zero: 3 coins plus -5 shows 0, while the saved total
        // still receives the full -5.
        currentCoin = Mathf.Max(currentCoin, 0);
        DataManager.Instance.playerData.CoinAmount += coin;
        UIManager.Instance.SetCoinText(currentCoin);
    }

    public StateGame GetState()
    {
        return stateGame;
    }

    /// <summary>
    /// Each state has its own entry method; a value outside the four enum members does nothing.
    /// </summary>
    public void SetState(StateGame state)
    {
        switch(state)
        {
            case StateGame.Start:
                StartGame();
                break;
            case StateGame.Playing:
                PlayGame();
                break;
            case StateGame.Win:
                WinGame();
                break;
            case StateGame.Lose:
                LoseGame();
                break;
        }
    }

    private void StartGame()
    {
        stateGame = StateGame.Start;
        SceneTransition.Instance.TriggerEffectStartGame();
    }

    private void PlayGame()
    {
        stateGame = StateGame.Playing;
    }

    public void WinGame()
    {
        stateGame = StateGame.Win;
        NextLevel();
    }

    public void LoseGame()
    {
        stateGame = StateGame.Lose;
        StartCoroutine(LoseGameCoroutine());
    }

    IEnumerator LoseGameCoroutine()    {
        // Uses the Unity null comparison, which becomes true once the PlayerManager component has
        // been destroyed, so the panel waits until then.
        yield return new WaitUntil(() => player == null);
        UIManager.Instance.ShowGameOverPanel(true);
    }

    private void NextLevel()
    {
        GameSceneLoader.Instance.NextLevel();
    }

    public void Restart()
    {
        GameSceneLoader.Instance.ReloadLevel();
    }

    public void GoToHomeScene()
    {
        GameSceneLoader.Instance.GoToHomeScene();
    }

    private void SpawnPlayer()
    {
        GameObject playerObject = Instantiate(SkinManager.Instance.GetCurrentSkinData().PrefabTemplate, startPoint.position, Quaternion.identity);

        if (player != null)
        {
            player = null;
        }
 
        player = playerObject.GetComponent<PlayerManager>();
        // The camera follows the newly spawned player's transform.
        vcam.Follow = player.transform;
    }
}
