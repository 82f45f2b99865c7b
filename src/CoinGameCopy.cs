/*
 * Runs the coin special stage. It keeps two free runs per day and a separate ticket count in
 * PlayerPrefs, builds a 30-wave stage, spawns one randomly chosen four-monster enemy group, and
 * adds up coin rewards. The constructor refills the daily free runs, GenerateStageInfo spends one
 * run or ticket and starts a new reward total, and GenerateReward adds to that total during play.
 * StageEnd or StageFail show the reward dialog, and the decision methods then return the player to
 * the Normal mode at their saved checkpoint. GenerateReward and GetTotalReward depend on
 * GenerateStageInfo having run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CoinGameCopy : IGameCopy
{
    /// <summary>
    /// Free runs granted at each daily refill; tickets are never refilled here.
    /// </summary>
    private const int COIN_GAME_COPY_PER_DAY = 2;
    /// <summary>
    /// Wave count built by GenerateStageInfo and shown as the total in the wave text.
    /// </summary>
    private const int COIN_GAME_MAX_WAVE = 30;
    /// <summary>
    /// PlayerPrefs key for the JSON-wrapped timestamp of the last daily refill.
    /// </summary>
    private const string COIN_GAME_COPY_KEY_DATE = "COIN_GAME_COPY_KEY_DATE";
    private const string COIN_GAME_COPY_KEY_REST_COUNT = "COIN_GAME_COPY_KEY_REST_COUNT";
    private const string COIN_GAME_COPY_TICKET = "COIN_GAME_COPY_TICKET";
    /// <summary>
    /// Reward total for the current run: null until GenerateStageInfo first succeeds, and replaced
    /// on every new run.
    /// </summary>
    private GameCopyTotalReward gameCopyTotalReward;

    public CoinGameCopy()
    {
        GameCopySaveDate copySaveDate;
        DateTime copyDate;
        // A missing key becomes JSON with saveDate 0, so FromJson always has a valid object to
        // parse.
        copySaveDate = JsonUtility.FromJson<GameCopySaveDate>(PlayerPrefs.GetString(COIN_GAME_COPY_KEY_DATE, string.Empty) == string.Empty ? JsonUtility.ToJson(new GameCopySaveDate { saveDate = 0 }) : PlayerPrefs.GetString(COIN_GAME_COPY_KEY_DATE, string.Empty));
        copyDate = TimeUtils.ConvertToDateTime(copySaveDate.saveDate);
        // Measures from midnight of the saved day, not from the saved moment. Example: saved at
        // 23:00 on day D and built at 00:30 on day D+1 gives 24.5 hours, so Days is 1 and the runs
        // refill; built at 22:00 on day D gives Days 0 and no refill.
        var time = DateTime.Now - new DateTime(copyDate.Year, copyDate.Month, copyDate.Day, 0, 0, 0);

        if (time.Days > 0)
        {
            PlayerPrefs.SetString(COIN_GAME_COPY_KEY_DATE, JsonUtility.ToJson(new GameCopySaveDate { saveDate = TimeUtils.ConvertToTimeStamp(DateTime.Now) }));
            // Overwrites rather than adds, so free runs left unused do not carry into the new day.
            PlayerPrefs.SetInt(COIN_GAME_COPY_KEY_REST_COUNT, COIN_GAME_COPY_PER_DAY);
        }
    }

    public string GetGameCopyWaveDescribe()
    {
        // The wave index is zero-based, so an index of 2 is shown as wave 3 of 30.
        return string.Format("{0}{1}{2}/{3}{4}{5}", "金币副本第", (SingletonMono<EnemySpawner>.Instance.currentWaveInfo.index + 1).ToString(), "波", "共", COIN_GAME_MAX_WAVE.ToString(), "波");
    }

    public void CreateStageEnemy()
    {
        var enemyInfo = CreateStrengthInfo();

        for (int i = 0; i < enemyInfo.Count; i++)
        {
            var strengthInfo = enemyInfo[i];
            // First throws when no model has this id, so every id in a group must also appear in
            // enemyModelList.
            var config = SingletonMono<GameCopyManager>.Instance.coinGameCopyConfig.enemyModelList.Where(item => item.enemyId == strengthInfo.enemyId).First();
            var component = SingletonMono<UnitManager>.Instance.GetEnemyUnit(config.enemyPrefab);
            // Enemy i uses spawn position i, so the spawner needs at least as many positions as
            // the chosen group has enemies.
            component.Create(SingletonMono<EnemySpawner>.Instance.enemySpawnPosition[i], PlacementControlType.RandomEnemy, strengthInfo);
        }
    }

    public void GenerateReward(int stage, int wave, bool autoSave = true)
    {
        // Each call makes five separate coin rolls and adds each one to this run's total.
        for (int i = 0; i < 5; i++)
        {
            var coin = SingletonMono<RewardManager>.Instance.GenerateCoinReward(stage, wave, true);
            gameCopyTotalReward.AddCoin(coin);
        }
    }


    public StageInfo GenerateStageInfo(int level)
    {
        int currentCount = PlayerPrefs.GetInt(COIN_GAME_COPY_KEY_REST_COUNT, 0);
        int ticketCount = PlayerPrefs.GetInt(COIN_GAME_COPY_TICKET, 0);
        // With no free runs and no tickets, nothing is spent and null is returned, so callers must
        // check the result.
        if (currentCount + ticketCount <= 0)
        {
            Debug.LogError("GenerateStageInfo error CoinGameCopy");
            return null;
        }

        gameCopyTotalReward = new GameCopyTotalReward();

        // Free runs are spent before tickets. With 1 free run and 3 tickets, this run leaves 0 and
        // 3, and the next run leaves 0 and 2.
        if (currentCount > 0)
        {
            PlayerPrefs.SetInt(COIN_GAME_COPY_KEY_REST_COUNT, --currentCount);
        }
        else
        {
            // SetTicketCount also calls PlayerPrefs.Save; the free-run branch only sets the value.
            SetTicketCount(--ticketCount);
        }

        StageInfo stageInfo = new StageInfo();
        MapType mapType = MapType.Field_Special;
        var waveInfoList = new List<WaveInfo>();

        // Builds 30 waves with indices 0 to 29, each holding one MonsterInfo with placement type
        // 4.
        for (int i = 0; i < COIN_GAME_MAX_WAVE; i++)
        {
            var placeType = 4;

            WaveInfo waveInfo = new WaveInfo();
            waveInfo.index = i;
            waveInfo.Monsters = new List<MonsterInfo>();
            waveInfo.Monsters.Add(new MonsterInfo(1, 1, 2f, 0f, placeType));
            waveInfoList.Add(waveInfo);
        }

        stageInfo.index = level;
        stageInfo.Map = mapType;
        stageInfo.Waves = waveInfoList;
        return stageInfo;
    }

    public string GetGameCopyTexture()
    {
        return "GameCopy/BG/CoinGameCopyBG";
    }

    /// <summary>
    /// Free runs left today only; tickets come from GetTicketCount.
    /// </summary>
    public int GetRestCount()
    {
        return PlayerPrefs.GetInt(COIN_GAME_COPY_KEY_REST_COUNT, 0);
    }

    public void MakeStageEndDecision()
    {
        // Switched here, after StageOver asks for the decision, so Normal's NextStage does not run.
        SingletonMono<GameCopyManager>.Instance.ChangeGameCopy(GameCopyEnum.Normal);
        SingletonMono<GameCopyManager>.Instance.OnSpecialGameCopyEndOrFail?.Invoke();
        var levelCheckPoint = Singleton<UserManager>.Instance.GetUserLevelCheckPoint();
        var waveCheckPoint = Singleton<UserManager>.Instance.GetUserWaveCheckPoint();
        SingletonMono<GameControl>.Instance.ChangeStage(levelCheckPoint, waveCheckPoint);
    }

    /// <summary>
    /// A failed run leaves the same way as a finished one: it switches back to Normal, raises the
    /// end-or-fail event and reloads the user's level and wave checkpoint.
    /// </summary>
    public void MakeStageFailDecision()
    {
        SingletonMono<GameCopyManager>.Instance.ChangeGameCopy(GameCopyEnum.Normal);
        SingletonMono<GameCopyManager>.Instance.OnSpecialGameCopyEndOrFail?.Invoke();
        var levelCheckPoint = Singleton<UserManager>.Instance.GetUserLevelCheckPoint();
        var waveCheckPoint = Singleton<UserManager>.Instance.GetUserWaveCheckPoint();
        SingletonMono<GameControl>.Instance.ChangeStage(levelCheckPoint, waveCheckPoint);
    }

    public bool OnUserChangeGameCopy()
    {
        return true;
    }

    public void StageEnd()
    {
        SingletonMono<DialogManager>.Instance.ShowDialog(DialogType.ShowGameCopyRewardDialog, SingletonMono<GameCopyManager>.Instance.GetTotalGameCopyReward());
    }

    public void StageFail()
    {
        // Uses the same dialog and the same manager total as StageEnd.
        SingletonMono<DialogManager>.Instance.ShowDialog(DialogType.ShowGameCopyRewardDialog, SingletonMono<GameCopyManager>.Instance.GetTotalGameCopyReward());
    }

    public void WaveClear()
    {

    }

    public GameCopyTotalReward GetTotalReward()
    {
        return gameCopyTotalReward;
    }

    private List<StrengthInfo> CreateStrengthInfo()
    {
        // Every enemy in the group gets the same strength: the level of the first placement
        // control entry, cast to int.
        var strength = (int)Singleton<UserManager>.Instance.GetPlacementPlayerControlInfo()[0].level;
        var info = new List<StrengthInfo>();
        var fourMonsterConfig = SingletonMono<GameCopyManager>.Instance.coinGameCopyConfig.fourMonsterConfig;
        // Integer Random.Range excludes its upper bound, so with 3 groups this gives 0, 1 or 2.
        var level = UnityEngine.Random.Range(0, fourMonsterConfig.Count);
        EnemyListConfig enemyListConfig = fourMonsterConfig[level];

        for (int i = 0; i < enemyListConfig.enemyList.Count; i++)
        {
            var enemy = new StrengthInfo();
            enemy.strength = strength;
            enemy.enemyId = enemyListConfig.enemyList[i];
            info.Add(enemy);
        }

        return info;
    }

    /// <summary>
    /// Uses the same lookup as CreateStageEnemy and throws when the id is not listed.
    /// </summary>
    public EnemyModelConfig GetEnemyModelConfig(int enemyId)
    {
        var config = SingletonMono<GameCopyManager>.Instance.coinGameCopyConfig.enemyModelList.Where(item => item.enemyId == enemyId).First();
        return config;
    }

    public int GetTicketCount()
    {
        return PlayerPrefs.GetInt(COIN_GAME_COPY_TICKET, 0);
    }

    /// <summary>
    /// Overwrites the stored count and writes PlayerPrefs to disk at once.
    /// </summary>
    public void SetTicketCount(int count)
    {
        PlayerPrefs.SetInt(COIN_GAME_COPY_TICKET, count);
        PlayerPrefs.Save();
    }
}
