/*
 * Persistent loader that tracks the current level index, saves it to PlayerData and switches
 * scenes behind the SceneTransition effect. Each public move subscribes a one-shot handler to
 * OnProgressHiddenDone, starts the end effect and begins loading the target scene with activation
 * held back. The handler unsubscribes itself and lets the scene activate once the transition
 * reports it is hidden. Level scenes are named "Level" plus the zero-based id plus one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameSceneLoader : Singleton<GameSceneLoader>
{
    public LevelsData levelsData;

    [SerializeField]
    [ReadOnly]
    private int currentLevelId;

    private PlayerData playerData;
    private SceneTransition sceneTransition;

    private AsyncOperation asyncLoad;

    protected override void Awake()
    {
        base.Awake();
        // Survives scene loads, so the pending load and its handler outlive the scene that started
        // them.
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        sceneTransition = SceneTransition.Instance;
        playerData = DataManager.Instance.playerData;     
        currentLevelId = playerData.LevelId;
    }

    public void SetCurrentLevelId(int levelId)
    {
        currentLevelId = levelId;
        playerData.LevelId = levelId;
    }

    public void GoToHomeScene()
    {
        sceneTransition.OnProgressHiddenDone += OnGoToHomeScene;
        sceneTransition.TriggerEffectEndGame();
        asyncLoad = SceneManager.LoadSceneAsync("Home");
        // Holding activation back keeps the old scene up until the transition finishes hiding it.
        asyncLoad.allowSceneActivation = false;
    }

    void OnGoToHomeScene()
    {
        // Removing the handler first keeps a later transition from activating this load again.
        sceneTransition.OnProgressHiddenDone -= OnGoToHomeScene;
        asyncLoad.allowSceneActivation = true;
    }

    public void NextLevel()
    {
        // With 5 levels and currentLevelId 4, the check fails and play wraps to id 0, loading
        // "Level1". Otherwise the next level is unlocked before becoming current.
        if (currentLevelId + 1 < levelsData.levelList.Count)
        {
            LevelUnlockManager.Instance.UnlockLevel(currentLevelId + 1);
            SetCurrentLevelId(currentLevelId + 1);
        }
        else
        {
            SetCurrentLevelId(0);
        }

        sceneTransition.OnProgressHiddenDone += OnNextLevel;
        sceneTransition.TriggerEffectEndGame();
        // Uses the id already advanced above, so moving from id 1 to id 2 loads "Level3".
        asyncLoad = SceneManager.LoadSceneAsync("Level" + (currentLevelId + 1));
        asyncLoad.allowSceneActivation = false;
    }

    void OnNextLevel()
    {
        sceneTransition.OnProgressHiddenDone -= OnNextLevel;
        asyncLoad.allowSceneActivation = true;
    }

    public void ReloadLevel()
    {
        sceneTransition.OnProgressHiddenDone += OnReloadLevel;
        sceneTransition.TriggerEffectEndGame();
        asyncLoad = SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().name);
        asyncLoad.allowSceneActivation = false;
    }

    void OnReloadLevel()
    {
        sceneTransition.OnProgressHiddenDone -= OnReloadLevel;
        asyncLoad.allowSceneActivation = true;
    }

    public void ChooseLevel(int levelId)
    {
        SetCurrentLevelId(levelId);
        sceneTransition.OnProgressHiddenDone += OnChooseLevel;
        sceneTransition.TriggerEffectEndGame();
        asyncLoad = SceneManager.LoadSceneAsync("Level" + (currentLevelId + 1));
        asyncLoad.allowSceneActivation = false;
    }

    void OnChooseLevel()
    {
        sceneTransition.OnProgressHiddenDone -= OnChooseLevel;
        asyncLoad.allowSceneActivation = true;
    }

    public GameObject GetCurrentLevel()
    {
        return levelsData.GetLevelById(currentLevelId).PrefabTemplate;
    }
}
