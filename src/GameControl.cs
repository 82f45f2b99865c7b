/// <summary>
/// Drives the game's run state. On Start it loads resources, plays the loop music, reads the saved
/// level and wave checkpoints from UserManager and starts the game there. StartGame initialises the
/// managers, including the daily missions, before starting the player and enemy spawners.
/// NextStage, ChangeStage, RestartGame and RestartWave instead clear used skills and controls,
/// restart the players and move the enemy spawner. Each start path clears isStageOver and raises
/// onRestart last, while StageOver and GameOver set it and raise their own events.
/// </summary>
public class GameControl : SingletonMono<GameControl>
{
    /// <summary>
    /// Static, so it is shared by all instances and scenes, and it starts true until a start path
    /// runs.
    /// </summary>
    public static bool isStageOver = true;

    public System.Action onRestart;
    public System.Action onGameOver;
    public System.Action onStageOver;

    public void Start()
    {
        ResourceManager.Instance.Init();
        // The null-conditional skips the music when no AudioController instance exists.
        AudioController.Instance?.BGMPlay("game_loop", 1f);

        int levelCheckPoint = UserManager.Instance.GetUserLevelCheckPoint();
        int waveCheckPoint = UserManager.Instance.GetUserWaveCheckPoint();
        UnityEngine.Debug.Log("level check point:" + levelCheckPoint + " wave check point:" + waveCheckPoint);
        StartGame(levelCheckPoint, waveCheckPoint);
    }

    public void StartGame(int level = 0, int wave = 0)
    {
        isStageOver = false;

        // The managers are all initialised before either spawner starts.
        Singleton<DecompositionSetting>.Instance.Init();
        SingletonMono<UnitManager>.Instance.Init();
        SingletonMono<SkillManager>.Instance.Init();
        Singleton<PlacementBuffManager>.Instance.Init();
        SingletonMono<GameCopyManager>.Instance.Init();
        Singleton<DailyMissionManager>.Instance.Init();
        SingletonMono<PlayerSpawner>.Instance.StartGame();
        SingletonMono<EnemySpawner>.Instance.StartGame(level, wave, false);

        onRestart?.Invoke();
    }

    public void StageOver()
    {
        isStageOver = true;
        onStageOver?.Invoke();
    }

    public void GameOver()
    {
        isStageOver = true;

        // The game copy manager is told of the failure before onGameOver listeners run.
        SingletonMono<GameCopyManager>.Instance.StageFail();
        onGameOver?.Invoke();
    }

    public void NextStage()
    {
        isStageOver = false;

        SingletonMono<SkillManager>.Instance.RemoveAllUsedSkill();
        SingletonMono<UnitManager>.Instance.RemoveAllUsedControl();
        SingletonMono<PlayerSpawner>.Instance.StartGame();
        SingletonMono<EnemySpawner>.Instance.NextStage();

        onRestart?.Invoke();
    }

    public void ChangeStage(int level, int wave)
    {
        isStageOver = false;

        SingletonMono<SkillManager>.Instance.RemoveAllUsedSkill();
        SingletonMono<UnitManager>.Instance.RemoveAllUsedControl();
        SingletonMono<PlayerSpawner>.Instance.StartGame();
        SingletonMono<EnemySpawner>.Instance.ChangeStageGame(level, wave);

        onRestart?.Invoke();
    }

    public void RestartGame()
    {
        isStageOver = false;

        SingletonMono<SkillManager>.Instance.RemoveAllUsedSkill();
        SingletonMono<UnitManager>.Instance.RemoveAllUsedControl();
        SingletonMono<PlayerSpawner>.Instance.StartGame();
        SingletonMono<EnemySpawner>.Instance.RestartGame(-1);

        onRestart?.Invoke();
    }

    public void RestartWave()
    {
        isStageOver = false;

        SingletonMono<SkillManager>.Instance.RemoveAllUsedSkill();
        SingletonMono<UnitManager>.Instance.RemoveAllUsedControl();
        SingletonMono<PlayerSpawner>.Instance.StartGame();
        SingletonMono<EnemySpawner>.Instance.RestartWave();

        onRestart?.Invoke();
    }
}
