/*
 * Runs the gemstone dungeon mode with the same structure as the experience mode: two free runs a
 * day plus tickets in PlayerPrefs, a thirty-wave stage on a fixed map, one random enemy group per
 * spawn, and a return to the normal mode's checkpoint at the end. GenerateStageInfo spends an
 * entry and creates the reward total; GenerateReward then adds to it, and StageEnd or StageFail
 * shows it. The loot differs: each reward roll yields gemstone pieces and, on a separate check,
 * may add a whole gemstone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class GemstoneGameCopy : IGameCopy
{
    /// <summary>
    /// The daily allowance, written by the constructor when it is built on a new calendar day.
    /// </summary>
    private const int GEMSTONE_GAME_COPY_PER_DAY = 2;
    private const int GEMSTONE_GAME_MAX_WAVE = 30;
    private const string GEMSTONE_GAME_COPY_KEY_DATE = "GEMSTONE_GAME_COPY_KEY_DATE";
    private const string GEMSTONE_GAME_COPY_KEY_REST_COUNT = "GEMSTONE_GAME_COPY_KEY_REST_COUNT";
    private const string GEMSTONE_GAME_COPY_TICKET = "GEMSTONE_GAME_COPY_TICKET";
    /// <summary>
    /// Null until a successful GenerateStageInfo. GenerateReward, StageEnd and StageFail all rely
    /// on it being set.
    /// </summary>
    private GameCopyTotalReward gameCopyTotalReward;

    public GemstoneGameCopy()
    {
        // A missing key is replaced by a record with saveDate 0, so FromJson always parses valid
        // JSON.
        var saveDate = JsonUtility.FromJson<GameCopySaveDate>(
            PlayerPrefs.GetString(GEMSTONE_GAME_COPY_KEY_DATE, string.Empty) == string.Empty
                ? JsonUtility.ToJson(new GameCopySaveDate() { saveDate = 0 })
                : PlayerPrefs.GetString(GEMSTONE_GAME_COPY_KEY_DATE, string.Empty));
        var date = TimeUtils.ConvertToDateTime(saveDate.saveDate);
        // Measuring from midnight of the stored day refills the count on any later calendar day,
        // not 24 hours after the last refill. Example: stored at 23:50 and checked at 00:10 the
        // next day is 24 hours 10 minutes past that midnight, so Days is 1 and the count refills
        // to 2.
        if ((DateTime.Now - new DateTime(date.Year, date.Month, date.Day, 0, 0, 0)).Days > 0)
        {
            PlayerPrefs.SetString(GEMSTONE_GAME_COPY_KEY_DATE,
                JsonUtility.ToJson(new GameCopySaveDate() { saveDate = TimeUtils.ConvertToTimeStamp(DateTime.Now) }));
            PlayerPrefs.SetInt(GEMSTONE_GAME_COPY_KEY_REST_COUNT, GEMSTONE_GAME_COPY_PER_DAY);
        }
    }

    public string GetGameCopyWaveDescribe()
    {
        // The wave index is zero-based, so the label adds 1.
        return String.Format("宝石副本第{0}波/共{1}波",
            (SingletonMono<EnemySpawner>.Instance.currentWaveInfo.index + 1).ToString(), GEMSTONE_GAME_MAX_WAVE.ToString());
    }

    public void CreateStageEnemy()
    {
        var strengthInfoList = CreateStrengthInfo();
        // Member i of the chosen group spawns at slot i, so the group size must not exceed the
        // length of enemySpawnPosition.
        for (int i = 0; i < strengthInfoList.Count; i++)
        {
            var strengthInfo = strengthInfoList[i];
            // First throws InvalidOperationException when an id in the chosen group has no model
            // in gemstoneGameCopyConfig.
            var enemyModelResConfig =
                SingletonMono<GameCopyManager>.Instance.gemstoneGameCopyConfig.enemyModelList.Where(item =>
                    item.enemyId == strengthInfo.enemyId).First();
            SingletonMono<UnitManager>.Instance
                .GetEnemyUnit(enemyModelResConfig.enemyPrefab)
                .Create(SingletonMono<EnemySpawner>.Instance.enemySpawnPosition[i],
                    PlacementControlType.RandomEnemy, strengthInfo);
        }
    }

    public void GenerateReward(int stage, int wave, bool autoSave = true)
    {
        // Makes five rolls per call. Example: if two of the five GenerateGemstoneReward checks
        // pass, the total gains two gemstones and five piece rewards.
        for (int i = 0; i < 5; i++)
        {
            var gemstonePieceReward =
                SingletonMono<RewardManager>.Instance.GenerateGemstonePieceReward(stage, wave);
            if (SingletonMono<RewardManager>.Instance.GenerateGemstoneReward(stage, wave))
            {
                gameCopyTotalReward.AddGemstone();
            }

            gameCopyTotalReward.AddGemstonePiece(gemstonePieceReward);
        }
    }

    public StageInfo GenerateStageInfo(int level)
    {
        var restCount = PlayerPrefs.GetInt(GEMSTONE_GAME_COPY_KEY_REST_COUNT, 0);
        var ticketCount = PlayerPrefs.GetInt(GEMSTONE_GAME_COPY_TICKET, 0);

        // When both counts are zero, nothing is spent and the reward total stays untouched.
        if (restCount + ticketCount <= 0)
        {
            Debug.LogError("GenerateStageInfo error CoinGameCopy");
            return null;
        }

        gameCopyTotalReward = new GameCopyTotalReward();

        // Free runs are spent first; a ticket is used only at rest 0. Example: rest 0 with tickets
        // 1 becomes tickets 0, saved through SetTicketCount.
        if (restCount > 0)
        {
            PlayerPrefs.SetInt(GEMSTONE_GAME_COPY_KEY_REST_COUNT,restCount -1);
        }
        else
        {
            SetTicketCount(ticketCount - 1);
        }

        var stageInfo = new StageInfo();
        // The stage is always played on this map, whatever the level argument.
        MapType mapType = MapType.LavaCave_Special;
        List<WaveInfo> waveInfoList = new List<WaveInfo>();
        // Builds waves indexed 0 to 29, each holding one identical MonsterInfo at level 4.
        for (int i = 0; i < GEMSTONE_GAME_MAX_WAVE; i++)
        {
            var monsterLevel = 4;

            WaveInfo waveInfo = new WaveInfo();
            waveInfo.index = i;
            waveInfo.Monsters = new List<MonsterInfo>();
            waveInfo.Monsters.Add(new MonsterInfo(1, 1, 2, 0, monsterLevel));
            waveInfoList.Add(waveInfo);
        }

        stageInfo.index = level;
        stageInfo.Map = mapType;
        stageInfo.Waves = waveInfoList;
        return stageInfo;
    }

    public string GetGameCopyTexture()
    {
        return "GameCopy/BG/GemstoneGameCopyBG";
    }

    public int GetRestCount()
    {
        return PlayerPrefs.GetInt(GEMSTONE_GAME_COPY_KEY_REST_COUNT, 0);
    }

    public void MakeStageEndDecision()
    {
        // Switched here, after StageOver asks for the decision, so Normal's NextStage does not run.
        SingletonMono<GameCopyManager>.Instance.ChangeGameCopy(GameCopyEnum.Normal);
        SingletonMono<GameCopyManager>.Instance.OnSpecialGameCopyEndOrFail?.Invoke();
        // The run returns to the saved level and wave checkpoint only after the switch and the
        // event.
        var level = Singleton<UserManager>.Instance.GetUserLevelCheckPoint();
        var wave = Singleton<UserManager>.Instance.GetUserWaveCheckPoint();
        SingletonMono<GameControl>.Instance.ChangeStage(level, wave);
    }

    public void MakeStageFailDecision()
    {
        // The failure path repeats MakeStageEndDecision step for step.
        SingletonMono<GameCopyManager>.Instance.ChangeGameCopy(GameCopyEnum.Normal);
        SingletonMono<GameCopyManager>.Instance.OnSpecialGameCopyEndOrFail?.Invoke();
        var level = Singleton<UserManager>.Instance.GetUserLevelCheckPoint();
        var wave = Singleton<UserManager>.Instance.GetUserWaveCheckPoint();
        SingletonMono<GameControl>.Instance.ChangeStage(level, wave);
    }

    public bool OnUserChangeGameCopy()
    {
        return true;
    }

    public void StageEnd()
    {
        // Shows this run's total, fetched back through the manager while this copy is current.
        SingletonMono<DialogManager>.Instance.ShowDialog(DialogType.ShowGameCopyRewardDialog,
            SingletonMono<GameCopyManager>.Instance.GetTotalGameCopyReward());
    }

    public void StageFail()
    {
        // A failed run shows the same dialog with whatever loot was gathered before the failure.
        SingletonMono<DialogManager>.Instance.ShowDialog(DialogType.ShowGameCopyRewardDialog,
            SingletonMono<GameCopyManager>.Instance.GetTotalGameCopyReward());
    }

    public void WaveClear()
    {
        //do nothing
    }

    public GameCopyTotalReward GetTotalReward()
    {
        return gameCopyTotalReward;
    }

    private List<StrengthInfo> CreateStrengthInfo()
    {
        // Enemy strength follows the level of the player's first placement entry, and every
        // spawned enemy shares it.
        var monsterLevel = (int)Singleton<UserManager>.Instance
            .GetPlacementPlayerControlInfo()[0].level;

        List<StrengthInfo> strengthInfoList = new List<StrengthInfo>();

        var enemyListConfig = SingletonMono<GameCopyManager>.Instance.gemstoneGameCopyConfig.fourMonsterConfig;
        // Unity's integer Random.Range excludes the upper bound, so any group can be picked, and
        // at least one group must exist.
        int index = Random.Range(0, enemyListConfig.Count);
        var enemyList = enemyListConfig[index];
        for (int i = 0; i < enemyList.enemyList.Count; i++)
        {
            StrengthInfo strengthInfo = new StrengthInfo();
            strengthInfo.strength = monsterLevel;
            strengthInfo.enemyId = enemyList.enemyList[i];
            strengthInfoList.Add(strengthInfo);
        }


        return strengthInfoList;
    }

    public EnemyModelConfig GetEnemyModelConfig(int enemyId)
    {
        // Uses the same lookup as CreateStageEnemy, and it throws for an enemyId that is not
        // configured.
        return SingletonMono<GameCopyManager>.Instance.gemstoneGameCopyConfig.enemyModelList
            .Where(item => item.enemyId == enemyId).First();
    }

    public int GetTicketCount()
    {
       // Reads with a default of 0 and logs the value at error level on every call.
       var  ticket = PlayerPrefs.GetInt(GEMSTONE_GAME_COPY_TICKET, 0);
       Debug.LogError("Gemstone ticketcount:"+ticket);
       return ticket;
    }

    public void SetTicketCount(int count)
    {
        // Saved at once; GenerateStageInfo calls this to spend a ticket when the daily count is
        // zero.
        PlayerPrefs.SetInt(GEMSTONE_GAME_COPY_TICKET, count);
        PlayerPrefs.Save();
    }
}
