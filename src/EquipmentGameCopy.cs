/*
 * Runs the equipment special stage on the SnowMountain_Special map. It follows the same
 * run-and-ticket scheme as the other special modes: two free runs refilled per day from a stored
 * timestamp, tickets used only when those run out, and all counts in PlayerPrefs.
 * GenerateStageInfo spends one entry, creates a new reward total and builds 30 waves.
 * CreateStageEnemy spawns one random four-monster group. GenerateReward rolls equipment pieces and
 * whole equipment into the total. Both end paths show the reward dialog and then return to Normal
 * at the user's checkpoint.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EquipmentGameCopy : IGameCopy
{
    /// <summary>
    /// Daily refill value for free runs.
    /// </summary>
    private const int EQUIP_GAME_COPY_PER_DAY = 2;
    private const int EQUIP_GAME_MAX_WAVE = 30;
    private const string EQUIP_GAME_COPY_KEY_DATE = "EQUIP_GAME_COPY_KEY_DATE";
    private const string EQUIP_GAME_COPY_KEY_REST_COUNT = "EQUIP_GAME_COPY_KEY_REST_COUNT";
    private const string EQUIP_GAME_COPY_TICKET = "EQUIP_GAME_COPY_TICKET";
    /// <summary>
    /// Reward total for the current run; created by GenerateStageInfo, so it is null before the
    /// first successful start.
    /// </summary>
    private GameCopyTotalReward gameCopyTotalReward;
    public EquipmentGameCopy()
    {
        GameCopySaveDate copySaveDate;
        DateTime copyDate;
        // An absent date key falls back to a saveDate of 0 before parsing.
        copySaveDate = JsonUtility.FromJson<GameCopySaveDate>(PlayerPrefs.GetString(EQUIP_GAME_COPY_KEY_DATE, string.Empty) == string.Empty ? JsonUtility.ToJson(new GameCopySaveDate { saveDate = 0 }) : PlayerPrefs.GetString(EQUIP_GAME_COPY_KEY_DATE, string.Empty));
        copyDate = TimeUtils.ConvertToDateTime(copySaveDate.saveDate);
        // Whole days since midnight of the saved day. A save at 23:00 on day D and a check at
        // 01:00 on day D+1 gives 26 hours, so Days is 1 and the runs refill.
        var time = DateTime.Now - new DateTime(copyDate.Year, copyDate.Month, copyDate.Day, 0, 0, 0);

        if (time.Days > 0)
        {
            PlayerPrefs.SetString(EQUIP_GAME_COPY_KEY_DATE, JsonUtility.ToJson(new GameCopySaveDate { saveDate = TimeUtils.ConvertToTimeStamp(DateTime.Now) }));
            // Sets the count to 2 outright, so leftover runs are not kept.
            PlayerPrefs.SetInt(EQUIP_GAME_COPY_KEY_REST_COUNT, EQUIP_GAME_COPY_PER_DAY);
        }
    }

    public string GetGameCopyWaveDescribe()
    {
        // Adds one to the zero-based wave index, so the last wave, index 29, reads 30 of 30.
        return string.Format("{0}{1}{2}/{3}{4}{5}", "装备副本第", (SingletonMono<EnemySpawner>.Instance.currentWaveInfo.index + 1).ToString(), "波", "共", EQUIP_GAME_MAX_WAVE.ToString(), "波");
    }

    public void CreateStageEnemy()
    {
        var enemyInfo = CreateStrengthInfo();

        for (int i = 0; i < enemyInfo.Count; i++)
        {
            var strengthInfo = enemyInfo[i];
            // First throws when the group's id has no model entry.
            var config = SingletonMono<GameCopyManager>.Instance.equipmentGameCopyConfig.enemyModelList.Where(item => item.enemyId == strengthInfo.enemyId).First();
            var component = SingletonMono<UnitManager>.Instance.GetEnemyUnit(config.enemyPrefab);
            // Each enemy i takes spawn position i, so there must be enough positions for the whole
            // group.
            component.Create(SingletonMono<EnemySpawner>.Instance.enemySpawnPosition[i], PlacementControlType.RandomEnemy, strengthInfo);
        }
    }

    public void GenerateReward(int stage, int wave, bool autoSave = true)
    {
        // Five rolls per call. Each roll always adds an equipment-piece amount and adds one
        // equipment only when GenerateEquipReward returns true, so one call adds 0 to 5 equipment.
        for (int i = 0; i < 5; i++)
        {
            var rand = SingletonMono<RewardManager>.Instance.GenerateEquipmentPieceReward(stage, wave);

            if (SingletonMono<RewardManager>.Instance.GenerateEquipReward(stage, wave, true))
            {
                gameCopyTotalReward.AddEquipment();
            }

            gameCopyTotalReward.AddEquipmentPiece(rand);
        }
    }

    public StageInfo GenerateStageInfo(int level)
    {
        int currentCount = PlayerPrefs.GetInt(EQUIP_GAME_COPY_KEY_REST_COUNT, 0);
        int ticketCount = PlayerPrefs.GetInt(EQUIP_GAME_COPY_TICKET, 0);
        // Zero free runs and zero tickets means no start: null is returned and no count changes.
        if (currentCount + ticketCount <= 0)
        {
            Debug.LogError("GenerateStageInfo error CoinGameCopy");
            return null;
        }

        gameCopyTotalReward = new GameCopyTotalReward();

        // Free runs go first; a ticket is spent only when the free count is already 0.
        if (currentCount > 0)
        {
            PlayerPrefs.SetInt(EQUIP_GAME_COPY_KEY_REST_COUNT, --currentCount);
        }
        else
        {
            SetTicketCount(--ticketCount);
        }

        StageInfo stageInfo = new StageInfo();
        MapType mapType = MapType.SnowMountain_Special;
        var waveInfoList = new List<WaveInfo>();

        // Builds 30 waves, indices 0 to 29, each with a single MonsterInfo of placement type 4.
        for (int i = 0; i < EQUIP_GAME_MAX_WAVE; i++)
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
        return "GameCopy/BG/EquipmentGameCopyBG";
    }

    public int GetRestCount()
    {
        // Free runs only; tickets are read separately.
        return PlayerPrefs.GetInt(EQUIP_GAME_COPY_KEY_REST_COUNT, 0);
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
    /// Same steps as the end decision, so a failed run also returns to Normal at the saved
    /// checkpoint.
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
        // StageFail shows the same reward dialog with the same manager total as StageEnd.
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
        // All enemies share one strength: the first placement control entry's level as an int.
        var strength = (int)Singleton<UserManager>.Instance.GetPlacementPlayerControlInfo()[0].level;
        var info = new List<StrengthInfo>();
        var fourMonsterConfig = SingletonMono<GameCopyManager>.Instance.equipmentGameCopyConfig.fourMonsterConfig;
        // Index from 0 up to Count - 1; the exclusive upper bound keeps it inside the list.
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
        // Throws if enemyId is absent from the equipment config.
        var config = SingletonMono<GameCopyManager>.Instance.equipmentGameCopyConfig.enemyModelList.Where(item => item.enemyId == enemyId).First();
        return config;
    }

    public int GetTicketCount()
    {
        // Defaults to 0 when no ticket has ever been stored.
        var chance = PlayerPrefs.GetInt(EQUIP_GAME_COPY_TICKET, 0);
        Debug.LogError("ticketCount:" + chance);
        return chance;
    }

    public void SetTicketCount(int count)
    {
        // Writes and flushes at once, so GenerateStageInfo's ticket spend persists right away.
        PlayerPrefs.SetInt(EQUIP_GAME_COPY_TICKET, count);
        PlayerPrefs.Save();
    }
}
