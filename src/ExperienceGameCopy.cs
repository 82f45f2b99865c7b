/*
 * Runs the experience dungeon mode. It keeps a daily allowance of two runs and a separate ticket
 * balance in PlayerPrefs, and builds its stage as thirty fixed waves. GameCopyManager holds one
 * instance and forwards calls to it while this mode is current. GenerateStageInfo must run first
 * for each run: it spends one entry and creates the reward total that GenerateReward adds into and
 * that StageEnd or StageFail shows. Both decision methods hand control back to the normal mode at
 * the player's saved checkpoint.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class ExperienceGameCopy : IGameCopy
{
    /// <summary>
    /// Runs granted per day. The constructor writes this into the rest-count key whenever it sees a
    /// new calendar day.
    /// </summary>
    private const int EXP_GAME_COPY_PER_DAY = 2;
    private const int EXP_GAME_MAX_WAVE = 30;
    private const string EXP_GAME_COPY_KEY_DATE = "EXP_GAME_COPY_KEY_DATE";
    private const string EXP_GAME_COPY_KEY_REST_COUNT = "EXP_GAME_COPY_KEY_REST_COUNT";
    private const string EXP_GAME_COPY_TICKET = "EXP_GAME_COPY_TICKET";
    
    /// <summary>
    /// Loot for the current run. It is null until the first successful GenerateStageInfo, and each
    /// later successful call replaces it with a new empty total.
    /// </summary>
    private GameCopyTotalReward gameCopyTotalReward;

    public ExperienceGameCopy()
    {
        // When the date key has never been written, a record with saveDate 0 is parsed instead, so
        // FromJson always receives valid JSON.
        var saveDate = JsonUtility.FromJson<GameCopySaveDate>(
            PlayerPrefs.GetString(EXP_GAME_COPY_KEY_DATE, string.Empty) == string.Empty
                ? JsonUtility.ToJson(new GameCopySaveDate() { saveDate = 0 })
                : PlayerPrefs.GetString(EXP_GAME_COPY_KEY_DATE, string.Empty));
        var date = TimeUtils.ConvertToDateTime(saveDate.saveDate);
        // Compares now with midnight of the stored day, so any later calendar day refills the
        // allowance. Example: stored at 15:00, checked at 00:30 the next day gives 24.5 hours,
        // Days is 1, and the count resets to 2; checked at 23:00 the same day gives 23 hours, Days
        // is 0, and nothing changes. The check runs only here, when the object is built.
        if ((DateTime.Now - new DateTime(date.Year, date.Month, date.Day, 0, 0, 0)).Days > 0)
        {
            PlayerPrefs.SetString(EXP_GAME_COPY_KEY_DATE,
                JsonUtility.ToJson(new GameCopySaveDate() { saveDate = TimeUtils.ConvertToTimeStamp(DateTime.Now) }));
            PlayerPrefs.SetInt(EXP_GAME_COPY_KEY_REST_COUNT, EXP_GAME_COPY_PER_DAY);
        }
    }

    public string GetGameCopyWaveDescribe()
    {
        return String.Format("经验副本第{0}波/共{1}波",
            (SingletonMono<EnemySpawner>.Instance.currentWaveInfo.index + 1).ToString(), EXP_GAME_MAX_WAVE.ToString());
    }

    public void CreateStageEnemy()
    {
        // Spawns one random enemy group per call. Member i goes to spawn slot i, so a group must
        // not have more members than enemySpawnPosition has slots.
        var strengthInfoList = CreateStrengthInfo();
        for (int i = 0; i < strengthInfoList.Count; i++)
        {
            var strengthInfo = strengthInfoList[i];
            // First throws if the enemy id has no entry in enemyModelList, so every id in
            // fourMonsterConfig needs a model.
            var enemyModelResConfig = SingletonMono<GameCopyManager>.Instance.experienceGameCopyConfig
                .enemyModelList
                .Where(item => item.enemyId == strengthInfo.enemyId).First();
            SingletonMono<UnitManager>.Instance
                .GetEnemyUnit(enemyModelResConfig.enemyPrefab)
                .Create(SingletonMono<EnemySpawner>.Instance.enemySpawnPosition[i],
                    PlacementControlType.RandomEnemy, strengthInfo);
        }
    }

    public void GenerateReward(int stage, int wave, bool autoSave = true)
    {
        // Rolls the experience reward five times for the given stage and wave and adds each roll
        // to the run total, which must already exist.
        for (int i = 0; i < 5; i++)
        {
            var experienceReward =
                SingletonMono<RewardManager>.Instance.GenerateExperienceReward(stage, wave);
            gameCopyTotalReward.AddExperience(experienceReward);
        }
    }

    public StageInfo GenerateStageInfo(int level)
    {
        var restCount = PlayerPrefs.GetInt(EXP_GAME_COPY_KEY_REST_COUNT, 0);
        var ticketCount = PlayerPrefs.GetInt(EXP_GAME_COPY_TICKET, 0);

        // With no runs and no tickets left, nothing is spent, the previous reward total is kept,
        // and the caller gets null.
        if (restCount + ticketCount <= 0)
        {
            Debug.LogError("GenerateStageInfo error CoinGameCopy");
            return null;
        }

        gameCopyTotalReward = new GameCopyTotalReward();


        // The daily allowance is spent before tickets. Example: rest 1 with tickets 3 becomes rest
        // 0, tickets 3; rest 0 with tickets 3 becomes tickets 2.
        if (restCount > 0)
        {
            PlayerPrefs.SetInt(EXP_GAME_COPY_KEY_REST_COUNT, restCount - 1);
        }
        else
        {
            SetTicketCount(ticketCount - 1);
        }

        var stageInfo = new StageInfo();
        MapType mapType = MapType.Desert_Special;
        List<WaveInfo> waveInfoList = new List<WaveInfo>();
        // Waves get indices 0 to 29, and each holds the same single MonsterInfo at level 4.
        for (int i = 0; i < EXP_GAME_MAX_WAVE; i++)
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
        return "GameCopy/BG/ExperienceGameCopyBG";
    }

    public int GetRestCount()
    {
        return PlayerPrefs.GetInt(EXP_GAME_COPY_KEY_REST_COUNT, 0);
    }

    public void MakeStageEndDecision()
    {
        // Switched here, after StageOver asks for the decision, so Normal's NextStage does not run.
        SingletonMono<GameCopyManager>.Instance.ChangeGameCopy(GameCopyEnum.Normal);
        // The manager is already back on Normal when listeners run and when ChangeStage starts the
        // checkpoint stage.
        SingletonMono<GameCopyManager>.Instance.OnSpecialGameCopyEndOrFail?.Invoke();
        var level = Singleton<UserManager>.Instance.GetUserLevelCheckPoint();
        var wave = Singleton<UserManager>.Instance.GetUserWaveCheckPoint();
        SingletonMono<GameControl>.Instance.ChangeStage(level, wave);
    }

    /// <summary>
    /// A failed run ends the same way as a finished one.
    /// </summary>
    public void MakeStageFailDecision()
    {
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
        // The manager returns this instance's gameCopyTotalReward while the experience mode is
        // current.
        SingletonMono<DialogManager>.Instance.ShowDialog(DialogType.ShowGameCopyRewardDialog,
            SingletonMono<GameCopyManager>.Instance.GetTotalGameCopyReward());
    }

    public void StageFail()
    {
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
        // All enemies share one strength, taken from the level of the first placement control
        // entry.
        var monsterLevel = (int)Singleton<UserManager>.Instance
            .GetPlacementPlayerControlInfo()[0].level;
        List<StrengthInfo> strengthInfoList = new List<StrengthInfo>();
        var enemyListConfig = SingletonMono<GameCopyManager>.Instance.experienceGameCopyConfig.fourMonsterConfig;
        // Unity's integer Random.Range excludes the upper bound, so index falls in 0 to Count - 1,
        // and at least one group must be configured.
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
        return SingletonMono<GameCopyManager>.Instance.experienceGameCopyConfig.enemyModelList
            .Where(item => item.enemyId == enemyId).First();
    }

    public int GetTicketCount()
    {
        return PlayerPrefs.GetInt(EXP_GAME_COPY_TICKET, 0);
    }

    /// <summary>
    /// Flushes PlayerPrefs at once, so a spent or granted ticket is written out immediately.
    /// </summary>
    public void SetTicketCount(int count)
    {
        PlayerPrefs.SetInt(EXP_GAME_COPY_TICKET, count);
        PlayerPrefs.Save();
    }
}
