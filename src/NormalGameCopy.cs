/*
 * Runs the endless main campaign. GenerateStageInfo builds a stage and stores it as
 * currentStageInfo, which CreateStageEnemy, WaveClear and StageEnd then read, so it must run
 * first. Enemy strength grows by one per wave across stages. Boss waves after stage 5 get more
 * enemies as strength passes thresholds from the player config. Enemy lists are drawn with a
 * seeded random, so a given stage and wave pick the same list for the same config. UserManager
 * checkpoints record the furthest stage and wave reached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class NormalGameCopy : IGameCopy
{
    private StageInfo currentStageInfo;
    public string GetGameCopyWaveDescribe()
    {
        if (currentStageInfo == null)
        {
            // Shown before any stage is generated; afterwards the label gives the world and the
            // 1-based wave.
            return "英雄大冒险";
        }
        return $"第{currentStageInfo.index}世界/第{SingletonMono<EnemySpawner>.Instance.currentWaveInfo.index + 1}波";
    }

    public void CreateStageEnemy()
    {
        List<StrengthInfo> strengthInfoList = CreateStrengthInfo();
        for (int i = 0; i < strengthInfoList.Count; i++)
        {
            StrengthInfo strengthInfo = strengthInfoList[i];
            EnemyModelConfig enemyModelConfig = SingletonMono<GameCopyManager>.Instance.normalGameCopyConfig.enemyModelList.Where(item => item.enemyId == strengthInfo.enemyId).First();
            // Enemy i spawns at spawn position i, so there must be at least as many positions as
            // enemies in the chosen list.
            SingletonMono<UnitManager>.Instance.GetEnemyUnit(enemyModelConfig.enemyPrefab).Create(SingletonMono<EnemySpawner>.Instance.enemySpawnPosition[i], PlacementControlType.RandomEnemy, strengthInfo);
        }
    }
    /// <summary>
    /// Rolls coin, experience, equipment and gemstone rewards, in that order, for the given stage
    /// and wave.
    /// </summary>
    public void GenerateReward(int stage, int wave, bool AutoSave = true)
    {
        SingletonMono<RewardManager>.Instance.GenerateCoinReward(stage, wave, AutoSave);
        SingletonMono<RewardManager>.Instance.GenerateExperienceReward(stage, wave, AutoSave);
        SingletonMono<RewardManager>.Instance.GenerateEquipReward(stage, wave, AutoSave);
        SingletonMono<RewardManager>.Instance.GenerateGemstoneReward(stage, wave, AutoSave);
    }

    public StageInfo GenerateStageInfo(int level)
    {
        StageInfo stageInfo = new StageInfo();
        // Map type cycles from 1 to 5: level 1 gives 1, level 5 gives 5, and level 6 gives 1
        // again.
        MapType mapType = (MapType)((level - 1) % 5 + 1);

        List<WaveInfo> waves = new List<WaveInfo>();
        for (int i = 0; i < SingletonMono<EnemySpawner>.Instance.stageConfig.wavePerStage; i++)
        {
            // With 10 waves per stage, level 3 wave 4 gives strength 24.
            int strength = CaculateStrength(level, i);
            int monsterCount = CaculateMonsterCount(strength, level, i);
            WaveInfo waveInfo = new WaveInfo();
            waveInfo.index = i;
            waveInfo.Monsters = new List<MonsterInfo>();
            waveInfo.Monsters.Add(new MonsterInfo(1, 1, 2, 0, monsterCount));
            waves.Add(waveInfo);
        }
        stageInfo.index = level;
        stageInfo.Map = mapType;
        stageInfo.Waves = waves;
        // Kept for the later calls that read the current stage index.
        currentStageInfo = stageInfo;
        return stageInfo;
    }

    public int GetRestCount()
    {
        // The normal copy has no run limit.
        return int.MaxValue;
    }

    public void MakeStageEndDecision()
    {
        // With auto-pass off, the cleared stage is replayed; otherwise play moves to the next
        // stage.
        if (!SingletonMono<EnemySpawner>.Instance.GetAutoPassConfig())
        {
            //停在当前关卡，开始重新打
            SingletonMono<GameControl>.Instance.RestartGame();
            return;
        }
        SingletonMono<GameControl>.Instance.NextStage();
    }

    public void MakeStageFailDecision()
    {
        // Without auto-restart, the game-over panel is shown instead of restarting.
        if (!SingletonMono<EnemySpawner>.Instance.GetAutoRestartConfig())
        {
            SingletonMono<BattleUI>.Instance.gameOverUI.gameObject.SetActive(true);
        }
        else
        {
            SingletonMono<GameControl>.Instance.RestartGame();
        }
    }

    public bool OnUserChangeGameCopy()
    {
        return false;
    }

    public void StageEnd()
    {
        // Clearing a stage moves the checkpoint to the next stage and resets its wave to 0.
        Singleton<UserManager>.Instance.SetUserLevelCheckPoint(currentStageInfo.index + 1);
        Singleton<UserManager>.Instance.SetUserWaveCheckPoint(0);
    }

    public void StageFail()
    {
    }

    private List<StrengthInfo> CreateStrengthInfo()
    {
        int currentStage = currentStageInfo.index;
        int currentWave = SingletonMono<EnemySpawner>.Instance.currentWaveInfo.index;

        int strength = CaculateStrength(currentStage, currentWave);
        // The global Random state is saved here and restored before returning, so the fixed seed
        // below does not affect other random draws.
        int preSeed = UnityEngine.Random.seed;
        // The seed is stage × wavePerStage + wave, so each stage and wave pick the same enemy list
        // every time.
        UnityEngine.Random.seed = currentStageInfo.index * SingletonMono<EnemySpawner>.Instance.stageConfig.wavePerStage + SingletonMono<EnemySpawner>.Instance.currentWaveInfo.index;
        // A boss wave (stage above 5, and a wave number that is a multiple of bossWave) gets 1
        // plus one for each threshold wavePerStage × playerCountByStage[k] that strength exceeds.
        // With 10 waves and counts 1, 2, 3, the thresholds are 10, 20, 30, and strength 25 gives
        // 3. Other waves get 1.
        int bossCount = ((currentStageInfo.index > 5) && (SingletonMono<EnemySpawner>.Instance.currentWaveInfo.index + 1) % SingletonMono<EnemySpawner>.Instance.stageConfig.bossWave == 0) ? (1 +
            (strength > SingletonMono<EnemySpawner>.Instance.stageConfig.wavePerStage * SingletonMono<PlayerSpawner>.Instance.playerConfig.playerCountByStage[0] ? 1 : 0) +
            (strength > SingletonMono<EnemySpawner>.Instance.stageConfig.wavePerStage * SingletonMono<PlayerSpawner>.Instance.playerConfig.playerCountByStage[1] ? 1 : 0) +
            (strength > SingletonMono<EnemySpawner>.Instance.stageConfig.wavePerStage * SingletonMono<PlayerSpawner>.Instance.playerConfig.playerCountByStage[2] ? 1 : 0)) : 1;
        List<StrengthInfo> strengthInfoList = new List<StrengthInfo>();
        EnemyListConfig enemyListConfig = null;
        List<EnemyListConfig> enemyListConfigs = null;
        int randomIndex = -1;
        // The formula above keeps bossCount between 1 and 4, so one of the four lists is always
        // used.
        switch (bossCount)
        {
            case 1:
                enemyListConfigs = SingletonMono<GameCopyManager>.Instance.normalGameCopyConfig.oneMonsterConfig;
                randomIndex = UnityEngine.Random.Range(0, enemyListConfigs.Count);
                enemyListConfig = enemyListConfigs[randomIndex];
                break;

            case 2:
                enemyListConfigs = SingletonMono<GameCopyManager>.Instance.normalGameCopyConfig.twoMonsterConfig;
                randomIndex = UnityEngine.Random.Range(0, enemyListConfigs.Count);
                enemyListConfig = enemyListConfigs[randomIndex];
                break;

            case 3:
                enemyListConfigs = SingletonMono<GameCopyManager>.Instance.normalGameCopyConfig.threeMonsterConfig;
                randomIndex = UnityEngine.Random.Range(0, enemyListConfigs.Count);
                enemyListConfig = enemyListConfigs[randomIndex];
                break;

            case 4:
                enemyListConfigs = SingletonMono<GameCopyManager>.Instance.normalGameCopyConfig.fourMonsterConfig;
                randomIndex = UnityEngine.Random.Range(0, enemyListConfigs.Count);
                enemyListConfig = enemyListConfigs[randomIndex];
                break;
            default:
                break;
        }

        for (int i = 0; i < enemyListConfig.enemyList.Count; i++)
        {
            StrengthInfo strengthInfo = new StrengthInfo();
            strengthInfo.strength = strength;
            strengthInfo.enemyId = enemyListConfig.enemyList[i];
            strengthInfoList.Add(strengthInfo);
        }
        UnityEngine.Random.seed = preSeed;
        return strengthInfoList;
    }

    private int CaculateMonsterCount(int strength, int stage, int wave)
    {
        // Uses the same rule as the boss count in CreateStrengthInfo, and the result becomes the
        // wave's monster count.
        bool spawnBoss = stage > 5 && (wave + 1) % SingletonMono<EnemySpawner>.Instance.stageConfig.bossWave == 0;
        int bossCount = 1;
        if (spawnBoss)
        {
            //传入1到四
            bossCount = 1 +
                (strength > SingletonMono<EnemySpawner>.Instance.stageConfig.wavePerStage * SingletonMono<PlayerSpawner>.Instance.playerConfig.playerCountByStage[0] ? 1 : 0) +
                (strength > SingletonMono<EnemySpawner>.Instance.stageConfig.wavePerStage * SingletonMono<PlayerSpawner>.Instance.playerConfig.playerCountByStage[1] ? 1 : 0) +
                (strength > SingletonMono<EnemySpawner>.Instance.stageConfig.wavePerStage * SingletonMono<PlayerSpawner>.Instance.playerConfig.playerCountByStage[2] ? 1 : 0);
        }
        return bossCount;
    }

    public void WaveClear()
    {
        // The wave checkpoint advances only while this stage is still uncleared and the wave is
        // beyond the saved one, so replaying a cleared stage leaves it unchanged.
        if ((Singleton<UserManager>.Instance.GetUserLevelCheckPoint() < currentStageInfo.index + 1)
            && (Singleton<UserManager>.Instance.GetUserWaveCheckPoint() < SingletonMono<EnemySpawner>.Instance.currentWaveInfo.index))
        {
            Singleton<UserManager>.Instance.SetUserWaveCheckPoint(SingletonMono<EnemySpawner>.Instance.currentWaveInfo.index);
        }
    }

    public EnemyModelConfig GetEnemyModelConfig(int enemyId)
    {
        return SingletonMono<GameCopyManager>.Instance.normalGameCopyConfig.enemyModelList.Where(item => item.enemyId == enemyId).First();
    }

    private int CaculateStrength(int level, int wave)
    {
        // Waves are 0-based and levels 1-based, so level 1 wave 0 has strength 0.
        return (level - 1) * SingletonMono<EnemySpawner>.Instance.stageConfig.wavePerStage + wave;
    }

}
