/*
 * Runs the diamond special stage, following the same pattern as the coin mode but with diamond
 * rewards on the Cave_Special map. Two free runs are refilled each day from a stored timestamp,
 * with tickets as a fallback, and both counts live in PlayerPrefs. GenerateStageInfo spends one
 * run or ticket, creates a new reward total and builds 30 waves. CreateStageEnemy spawns one
 * random four-monster group, and GenerateReward adds diamonds to the total. After the reward
 * dialog, both decision methods switch back to Normal and reload the user's checkpoint. The reward
 * total exists only after GenerateStageInfo has succeeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DiamondGameCopy : IGameCopy
{
    /// <summary>
    /// Daily free runs; refilling sets the count to this value and does not add to it.
    /// </summary>
    private const int DIAMOND_GAME_COPY_PER_DAY = 2;
    private const int DIAMOND_GAME_MAX_WAVE = 30;
    private const string DIAMOND_GAME_COPY_KEY_DATE = "DIAMOND_GAME_COPY_KEY_DATE";
    /// <summary>
    /// PlayerPrefs key for the free runs left today, kept separate from the ticket key below.
    /// </summary>
    private const string DIAMOND_GAME_COPY_REST_COUNT = "DIAMOND_GAME_COPY_REST_COUNT";
    private const string DIAMOND_GAME_COPY_TICKET = "DIAMOND_GAME_COPY_TICKET";
    /// <summary>
    /// Null until the first successful GenerateStageInfo; each new run gets a new total.
    /// </summary>
    private GameCopyTotalReward gameCopyTotalReward;

    public DiamondGameCopy()
    {
        GameCopySaveDate copySaveDate;
        DateTime copyDate;
        // A missing date key is read as a saveDate of 0, so parsing never sees an empty string.
        copySaveDate = JsonUtility.FromJson<GameCopySaveDate>(PlayerPrefs.GetString(DIAMOND_GAME_COPY_KEY_DATE, string.Empty) == string.Empty ? JsonUtility.ToJson(new GameCopySaveDate { saveDate = 0 }) : PlayerPrefs.GetString(DIAMOND_GAME_COPY_KEY_DATE, string.Empty));
        copyDate = TimeUtils.ConvertToDateTime(copySaveDate.saveDate);
        // Counts whole days from midnight of the saved day. A save late on day D refills on the
        // first construction on day D+1, even if fewer than 24 hours have passed since the save
        // itself.
        var time = DateTime.Now - new DateTime(copyDate.Year, copyDate.Month, copyDate.Day, 0, 0, 0);

        if (time.Days > 0)
        {
            // Records the refill time so that later constructions on the same day skip the refill.
            PlayerPrefs.SetString(DIAMOND_GAME_COPY_KEY_DATE, JsonUtility.ToJson(new GameCopySaveDate { saveDate = TimeUtils.ConvertToTimeStamp(DateTime.Now) }));
            PlayerPrefs.SetInt(DIAMOND_GAME_COPY_REST_COUNT, DIAMOND_GAME_COPY_PER_DAY);
        }
    }

    public string GetGameCopyWaveDescribe()
    {
        // Shows the zero-based wave index plus one, out of 30: index 0 reads as wave 1.
        return string.Format("{0}{1}{2}/{3}{4}{5}", "钻石副本第", (SingletonMono<EnemySpawner>.Instance.currentWaveInfo.index + 1).ToString(), "波", "共", DIAMOND_GAME_MAX_WAVE.ToString(), "波");
    }

    public void CreateStageEnemy()
    {
        var enemyInfo = CreateStrengthInfo();

        for (int i = 0; i < enemyInfo.Count; i++)
        {
            var strengthInfo = enemyInfo[i];
            // First throws if the id has no entry in enemyModelList.
            var config = SingletonMono<GameCopyManager>.Instance.diamondGameCopyConfig.enemyModelList.Where(item => item.enemyId == strengthInfo.enemyId).First();
            var component = SingletonMono<UnitManager>.Instance.GetEnemyUnit(config.enemyPrefab);
            // Spawn position i is indexed per enemy, so the spawner must have a position for each
            // enemy in the group.
            component.Create(SingletonMono<EnemySpawner>.Instance.enemySpawnPosition[i], PlacementControlType.RandomEnemy, strengthInfo);
        }
    }

    public void GenerateReward(int stage, int wave, bool autoSave = true)
    {
        // One diamond roll per call, added to the run's total.
        var amount = SingletonMono<RewardManager>.Instance.GenerateDiamondReward(stage, wave, true);
        gameCopyTotalReward.AddDiamond(amount);
    }

    public StageInfo GenerateStageInfo(int level)
    {
        int currentCount = PlayerPrefs.GetInt(DIAMOND_GAME_COPY_REST_COUNT, 0);
        int ticketCount = PlayerPrefs.GetInt(DIAMOND_GAME_COPY_TICKET, 0);
        // Refuses the start when free runs plus tickets are zero or less; nothing is changed and
        // null is returned.
        if (currentCount + ticketCount <= 0)
        {
            Debug.LogError("GenerateStageInfo error CoinGameCopy");
            return null;
        }

        gameCopyTotalReward = new GameCopyTotalReward();

        // Spends a free run when one is left; only at zero free runs is a ticket used, for example
        // 0 runs and 2 tickets becomes 0 and 1.
        if (currentCount > 0)
        {
            PlayerPrefs.SetInt(DIAMOND_GAME_COPY_REST_COUNT, --currentCount);
        }
        else
        {
            SetTicketCount(--ticketCount);
        }

        StageInfo stageInfo = new StageInfo();
        MapType mapType = MapType.Cave_Special;
        var waveInfoList = new List<WaveInfo>();

        // Creates 30 identical waves, indices 0 to 29, each with one MonsterInfo using placement
        // type 4.
        for (int i = 0; i < DIAMOND_GAME_MAX_WAVE; i++)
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
        return "GameCopy/BG/DiamondGameCopyBG";
    }

    public int GetRestCount()
    {
        // Counts only free runs; tickets are read by GetTicketCount.
        return PlayerPrefs.GetInt(DIAMOND_GAME_COPY_REST_COUNT, 0);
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
    /// Has the same body as MakeStageEndDecision, so failing and finishing both return to the
    /// user's checkpoint in Normal mode.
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
        // Same dialog and data as StageEnd.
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
        // The first placement control entry's level, cast to int, is the strength for every enemy
        // in the group.
        var strength = (int)Singleton<UserManager>.Instance.GetPlacementPlayerControlInfo()[0].level;
        var info = new List<StrengthInfo>();
        var fourMonsterConfig = SingletonMono<GameCopyManager>.Instance.diamondGameCopyConfig.fourMonsterConfig;
        // The upper bound is exclusive, so any index of fourMonsterConfig can be drawn and none
        // beyond it.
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

    public EnemyModelConfig GetEnemyModelConfig(int enemyId)
    {
        // Throws when the id is missing from the diamond config's enemyModelList.
        var config = SingletonMono<GameCopyManager>.Instance.diamondGameCopyConfig.enemyModelList.Where(item => item.enemyId == enemyId).First();
        return config;
    }

    public int GetTicketCount()
    {
        return PlayerPrefs.GetInt(DIAMOND_GAME_COPY_TICKET, 0);
    }

    public void SetTicketCount(int count)
    {
        // Saves PlayerPrefs right after writing, so the ticket change persists at once.
        PlayerPrefs.SetInt(DIAMOND_GAME_COPY_TICKET, count);
        PlayerPrefs.Save();
    }
}
