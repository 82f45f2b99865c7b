/*
 * Runs the skeleton king challenge: a single wave drawn from one enemy list. Entry costs a run
 * from a daily allowance of two, kept in PlayerPrefs, or else a ticket. The constructor refills
 * the allowance once a new day has begun. GenerateStageInfo spends a run and starts a fresh reward
 * tally, and GenerateReward adds to it. StageEnd or StageFail shows the rewards, and the decision
 * methods then return play to the normal copy at the saved checkpoint.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SkeletonKingGameCopy : IGameCopy
{
    private const int SKELETON_KING_GAME_COPY_PER_DAY = 2;

    private const int SKELETON_KING_GAME_COPY_MAX_WAVE = 1;

    private const string SKELETON_KING_GAME_COPY_KEY_DATE = "SKELETON_KING_GAME_COPY_KEY_DATE";

    private const string SKELETON_KING_GAME_COPY_KEY_REST_COUNT = "SKELETON_KING_GAME_COPY_KEY_REST_COUNT";

    private const string SKELETON_KING_GAME_COPY_TICKET = "SKELETON_KING_GAME_COPY_TICKET";

    private GameCopyTotalReward gameCopyTotalReward;
    public SkeletonKingGameCopy()
    {
        // An empty PlayerPrefs entry is replaced by a serialized date of 0, so FromJson always
        // receives JSON.
        GameCopySaveDate gameCopySaveDate = JsonUtility.FromJson<GameCopySaveDate>(PlayerPrefs.GetString(SKELETON_KING_GAME_COPY_KEY_DATE, string.Empty) == string.Empty ? JsonUtility.ToJson(new GameCopySaveDate() { saveDate = 0 }) : PlayerPrefs.GetString(SKELETON_KING_GAME_COPY_KEY_DATE, string.Empty));
        DateTime saveDate = TimeUtils.ConvertToDateTime(gameCopySaveDate.saveDate);

        // Elapsed time is measured from midnight of the saved day. Saved at 23:00 yesterday with
        // now at 10:00 gives 34 hours, Days 1, so the allowance refills. Saved at 08:00 today with
        // now at 22:00 gives 22 hours, Days 0, so it does not.
        if ((DateTime.Now - new DateTime(saveDate.Year, saveDate.Month, saveDate.Day, 0, 0, 0)).Days > 0)
        {
            PlayerPrefs.SetString(SKELETON_KING_GAME_COPY_KEY_DATE, JsonUtility.ToJson(new GameCopySaveDate()
            {
                saveDate = TimeUtils.ConvertToTimeStamp(DateTime.Now)
            }));
            // The refill overwrites the count instead of adding to it, so unused runs do not carry
            // over. Tickets are untouched.
            PlayerPrefs.SetInt(SKELETON_KING_GAME_COPY_KEY_REST_COUNT, SKELETON_KING_GAME_COPY_PER_DAY);
        }
    }

    public string GetGameCopyWaveDescribe()
    {
        return $"骷髅王第{SingletonMono<EnemySpawner>.Instance.currentWaveInfo.index + 1}波/共{SKELETON_KING_GAME_COPY_MAX_WAVE}波";
    }

    public void CreateStageEnemy()
    {
        List<StrengthInfo> strengthInfoList = CreateStrengthInfo();
        for (int i = 0; i < strengthInfoList.Count; i++)
        {
            StrengthInfo strengthInfo = strengthInfoList[i];
            // Models come from the skeleton king config, not the normal one, and enemy i uses
            // spawn position i.
            EnemyModelConfig enemyModelConfig = SingletonMono<GameCopyManager>.Instance.skeletonKingGameCopyConfig.enemyModelList.Where(item => item.enemyId == strengthInfo.enemyId).First();
            SingletonMono<UnitManager>.Instance.GetEnemyUnit(enemyModelConfig.enemyPrefab).Create(SingletonMono<EnemySpawner>.Instance.enemySpawnPosition[i], PlacementControlType.RandomEnemy, strengthInfo);
        }
    }

    public void GenerateReward(int stage, int wave, bool autoSave = true)
    {

        // Makes 100 gemstone reward attempts and counts each one that returns true.
        // gameCopyTotalReward must already exist, which GenerateStageInfo ensures.
        for (int i = 0; i < 100; i++)
        {
            bool lastRewaed = SingletonMono<RewardManager>.Instance.GenerateGemstoneReward(stage, wave, true);
            if (lastRewaed)
            {
                gameCopyTotalReward.AddGemstone();
            }
        }
    }

    public StageInfo GenerateStageInfo(int level)
    {
        int restCount = PlayerPrefs.GetInt(SKELETON_KING_GAME_COPY_KEY_REST_COUNT, 0);
        int ticket = PlayerPrefs.GetInt(SKELETON_KING_GAME_COPY_TICKET, 0);

        // Returns null when neither daily runs nor tickets remain, so callers must check the
        // result.
        if (restCount + ticket <= 0)
        {
            Debug.LogError("GenerateStageInfo error CoinGameCopy");
            return null;
        }

        // Each entry starts a new tally, discarding the previous run's totals.
        gameCopyTotalReward = new GameCopyTotalReward();

        // Daily runs are spent before tickets: with 0 runs left and 3 tickets, 2 tickets remain.
        if (restCount > 0)
        {
            PlayerPrefs.SetInt(SKELETON_KING_GAME_COPY_KEY_REST_COUNT, restCount - 1);
        }
        else
        {
            SetTicketCount(ticket - 1);
        }

        StageInfo stageInfo = new StageInfo();

        MapType mapType = MapType.SkeletonKing;

        List<WaveInfo> waves = new List<WaveInfo>();
        // One wave with a monster count of 1.
        for (int i = 0; i < SKELETON_KING_GAME_COPY_MAX_WAVE; i++)
        {
            int monsterCount = 1;
            WaveInfo waveInfo = new WaveInfo();
            waveInfo.index = i;
            waveInfo.Monsters = new List<MonsterInfo>();
            waveInfo.Monsters.Add(new MonsterInfo(1, 1, 2, 0, monsterCount));
            waves.Add(waveInfo);
        }
        stageInfo.index = level;
        stageInfo.Map = mapType;
        stageInfo.Waves = waves;
        return stageInfo;
    }

    public string GetGameCopyTexture()
    {
        return "GameCopy/BG/SkeletonKingGameCopyBG";
    }

    public int GetRestCount()
    {
        // Counts daily runs only; tickets are read through GetTicketCount.
        return PlayerPrefs.GetInt(SKELETON_KING_GAME_COPY_KEY_REST_COUNT, 0);
    }

    public void MakeStageEndDecision()
    {
        // Switched here, after StageOver asks for the decision, so Normal's NextStage does not run.
        SingletonMono<GameCopyManager>.Instance.ChangeGameCopy(GameCopyEnum.Normal);//切换关卡
        SingletonMono<GameCopyManager>.Instance.OnSpecialGameCopyEndOrFail?.Invoke();//事件回调
        // The checkpoints are read after the switch and passed to ChangeStage, so the normal copy
        // resumes at the saved stage and wave.
        int currentStage = Singleton<UserManager>.Instance.GetUserLevelCheckPoint();
        int currentWave = Singleton<UserManager>.Instance.GetUserWaveCheckPoint();
        SingletonMono<GameControl>.Instance.ChangeStage(currentStage, currentWave);//切换地图
    }

    public void MakeStageFailDecision()
    {
        // Follows the same sequence as the stage-end decision.
        SingletonMono<GameCopyManager>.Instance.ChangeGameCopy(GameCopyEnum.Normal);//切换关卡
        SingletonMono<GameCopyManager>.Instance.OnSpecialGameCopyEndOrFail?.Invoke();//事件回调
        int currentStage = Singleton<UserManager>.Instance.GetUserLevelCheckPoint();
        int currentWave = Singleton<UserManager>.Instance.GetUserWaveCheckPoint();
        SingletonMono<GameControl>.Instance.ChangeStage(currentStage, currentWave);//切换地图
    }

    public bool OnUserChangeGameCopy()
    {
        return true;
    }

    /// <summary>
    /// StageEnd and StageFail do the same thing: show the run's rewards; the decisions then switch
    /// back to the normal copy, notify listeners and reload the saved checkpoint.
    /// </summary>
    public void StageEnd()
    {
        SingletonMono<DialogManager>.Instance.ShowDialog(DialogType.ShowGameCopyRewardDialog, SingletonMono<GameCopyManager>.Instance.GetTotalGameCopyReward());
    }

    public void StageFail()
    {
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
        // Enemy strength follows the level of the first placed player, not the stage index.
        int strength = (int)Singleton<UserManager>.Instance.GetPlacementPlayerControlInfo()[0].level;
        List<StrengthInfo> strengthInfoList = new List<StrengthInfo>();
        List<EnemyListConfig> enemyListConfigs = SingletonMono<GameCopyManager>.Instance.skeletonKingGameCopyConfig.oneMonsterConfig;
        // This draw is unseeded, unlike the normal copy's, so each run may pick a different list.
        int randomIndex = UnityEngine.Random.Range(0, enemyListConfigs.Count);
        EnemyListConfig enemyListConfig = enemyListConfigs[randomIndex];

        for (int i = 0; i < enemyListConfig.enemyList.Count; i++)
        {
            StrengthInfo strengthInfo = new StrengthInfo();
            strengthInfo.strength = strength;
            strengthInfo.enemyId = enemyListConfig.enemyList[i];
            strengthInfoList.Add(strengthInfo);
        }
        return strengthInfoList;
    }

    public EnemyModelConfig GetEnemyModelConfig(int enemyId)
    {
        return SingletonMono<GameCopyManager>.Instance.skeletonKingGameCopyConfig.enemyModelList.Where(item => item.enemyId == enemyId).First();
    }

    public int GetTicketCount()
    {
        // A missing key reads as 0.
        return PlayerPrefs.GetInt(SKELETON_KING_GAME_COPY_TICKET);
    }

    public void SetTicketCount(int count)
    {
        PlayerPrefs.SetInt(SKELETON_KING_GAME_COPY_TICKET, count);
        // Written to disk immediately, so a ticket change survives a crash.
        PlayerPrefs.Save();
    }

}
