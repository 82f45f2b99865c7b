/*
 * Runs a stage as a queue of waves and spawns each wave's enemies on timers. LoadStage picks the
 * stage, or reuses the current one on a restart, queues its waves from a starting index and loads
 * the first. LoadNextWave dequeues a wave and fills six dictionaries keyed by monster id: three
 * hold configured counts, start delays and intervals, and three hold live counters at matching
 * list positions. Update advances the counters and asks GameCopyManager to create enemies, while
 * CheckEnemyLeft, called per defeated enemy, counts the wave down and moves on or ends the stage.
 * Auto-restart and auto-pass flags are stored in PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EnemySpawner : SingletonMono<EnemySpawner>
{
    #region 游戏开始设置部分

    private const string AUTO_RESTART_KEY = "AUTO_RESTART_KEY";
    private const string AUTO_PASS_KEY = "AUTO_PASS_KEY";

    #endregion

    /// <summary>
    /// Starts at -1 so it is not 0 before a wave loads; CheckEnemyLeft decrements first and acts
    /// only when it reaches exactly 0.
    /// </summary>
    private int waveMonsterCount = -1; //当前波次的怪物数量

    private Queue<WaveInfo> waveQueue = new Queue<WaveInfo>();

    /// <summary>
    /// Invoked with the stage index and the cleared wave's index.
    /// </summary>
    public System.Action<int, int> onWaveClear;


    public StageConfig stageConfig;
    public Transform enemySpawnContainer;
    public Transform[] enemySpawnPosition;
    public RawImage backgroundMap;


    private StageInfo currentStageInfo;
    public WaveInfo currentWaveInfo;

    /// <summary>
    /// 获取是否自动重新开始
    /// </summary>
    public bool GetAutoRestartConfig()
    {
        // With no saved value the default 1 makes the setting on.
        var isOn = PlayerPrefs.GetInt(AUTO_RESTART_KEY, 1);
        return isOn == 1;
    }

    /// <summary>
    /// 设置是否自动重新开始
    /// </summary>
    /// <param name="isOn"></param>
    public void SetAutoRestartConfig(bool isOn)
    {
        PlayerPrefs.SetInt(AUTO_RESTART_KEY, isOn ? 1 : 0);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 获取是否自动闯关
    /// </summary>
    public bool GetAutoPassConfig()
    {
        var isOn = PlayerPrefs.GetInt(AUTO_PASS_KEY, 1);
        return isOn == 1;
    }

    /// <summary>
    /// 设置是否自动闯关
    /// </summary>
    /// <param name="isOn"></param>
    public void SetAutoPassConfig(bool isOn)
    {
        PlayerPrefs.SetInt(AUTO_PASS_KEY, isOn ? 1 : 0);
        PlayerPrefs.Save();
    }

    #region 关卡加载

    /// <summary>
    /// Emptying the six dictionaries stops Update from spawning until LoadNextWave fills them
    /// again.
    /// </summary>
    private void ClearBattleGround()
    {
        enemyCountDicModel.Clear();
        enemyCountDic.Clear();
        startSpawnDicModel.Clear();
        startSpawnDic.Clear();
        spawnSpanDicModel.Clear();
        spawnSpanDic.Clear();
        waveQueue.Clear();
    }

    public void StartGame(int level = 1, int beginWaveInfo = 0, bool isRestart = false)
    {
        LoadStage(level, beginWaveInfo, isRestart);
    }

    /// <summary>
    /// 重新开始本次关卡
    /// </summary>
    public void RestartGame(int level = -1)
    {
        ClearBattleGround();
        // -1 means the current stage; with isRestart set, LoadStage keeps currentStageInfo and its
        // map and only rebuilds the wave queue.
        if (level == -1)
            StartGame(currentStageInfo.index, isRestart: true);
        else
            StartGame(level, isRestart: true);
    }

    /// <summary>
    /// 换关卡
    /// </summary>
    /// <param name="level"></param>
    public void ChangeStageGame(int level, int wave = 0)
    {
        ClearBattleGround();
        StartGame(level, wave);
    }

    /// <summary>
    /// 重新开始本波次
    /// </summary>
    public void RestartWave()
    {
        ClearBattleGround();
        // currentWaveInfo.index is used as the starting position in the stage's Waves list.
        StartGame(currentStageInfo.index, currentWaveInfo.index, true);
    }


    /// <summary>
    /// 开始下个关卡
    /// </summary>
    public void NextStage()
    {
        ChangeStageGame(currentStageInfo.index + 1);
    }

    /// <summary>
    /// 加载关卡
    /// </summary>
    /// <param name="level"></param>
    /// <param name="beginWaveInfo"></param>
    /// <param name="isRestart"></param>
    private void LoadStage(int level = 1, int beginWaveInfo = 0, bool isRestart = false)
    {
        // A restart reuses the stage already generated, so currentStageInfo must have been set by
        // an earlier non-restart load.
        if (!isRestart)
        {
            currentStageInfo = SingletonMono<GameCopyManager>.Instance.GenerateStageInfo(level);

            LoadStageMap(currentStageInfo.Map); //加载地图
        } //检查配置表获取对应信息并加载信息


        waveMonsterCount = -1;
        waveQueue.Clear();
        //尝试将波次信息插入怪物生成队列
        var totalWaveCount = currentStageInfo.Waves.Count;
        // Waves before beginWaveInfo are skipped: with 5 waves and beginWaveInfo 2, waves 2, 3 and
        // 4 are queued in order; a start past the last wave leaves the queue empty and the stage
        // ends at once.
        for (int i = 0; i < totalWaveCount; i++)
        {
            if (i >= beginWaveInfo)
            {
                var waveInfo = currentStageInfo.Waves[i];
                waveQueue.Enqueue(waveInfo);
            }
        }

        LoadNextWave();
    }

    /// <summary>
    /// 设置地图背景
    /// </summary>
    /// <param name="mapType"></param>
    private void LoadStageMap(MapType mapType)
    {
        backgroundMap.texture = ResourceManager.Instance.LoadMap(mapType); //加载地图
        ResourceManager.Instance.UnloadAsset();
    }

    /// <summary>
    /// 获取下一波次信息
    /// </summary>
    /// <returns></returns>
    private bool LoadNextWave()
    {
        //当波次清零时 关卡结束 调用EnemySpawner的StageEnd方法
        if (waveQueue.Count == 0)
        {
            Debug.LogError("StageEnd");
            StageEnd();
            return true;
        }

        var allMonsterCount = 0;
        currentWaveInfo = waveQueue.Dequeue();
        enemyCountDicModel.Clear();
        enemyCountDic.Clear();
        startSpawnDicModel.Clear();
        startSpawnDic.Clear();
        spawnSpanDicModel.Clear();
        spawnSpanDic.Clear();
        //刷怪主题 刷新一波怪物
        for (int j = 0; j < currentWaveInfo.Monsters.Count; j++)
        {
            // A monster id can appear more than once in a wave; each entry appends one slot to
            // every list for that id, so an entry's position lines up across all six dictionaries.
            var monsterInfo = currentWaveInfo.Monsters[j];
            allMonsterCount += monsterInfo.WaveEnemyCount;


            if (!enemyCountDicModel.ContainsKey(monsterInfo.MonsterId))
            {
                enemyCountDicModel.Add(monsterInfo.MonsterId, new() { monsterInfo.MonsterCount });
            }
            else
            {
                enemyCountDicModel[monsterInfo.MonsterId].Add(monsterInfo.MonsterCount);
            }

            if (!startSpawnDicModel.ContainsKey(monsterInfo.MonsterId))
            {
                startSpawnDicModel.Add(monsterInfo.MonsterId, new() { monsterInfo.SpawnTime });
            }
            else
            {
                startSpawnDicModel[monsterInfo.MonsterId].Add(monsterInfo.SpawnTime);
            }

            if (!spawnSpanDicModel.ContainsKey(monsterInfo.MonsterId))
            {
                spawnSpanDicModel.Add(monsterInfo.MonsterId, new() { monsterInfo.SpawnTimeSpan });
            }
            else
            {
                spawnSpanDicModel[monsterInfo.MonsterId].Add(monsterInfo.SpawnTimeSpan);
            }

            if (!enemyCountDic.ContainsKey(monsterInfo.MonsterId))
            {
                enemyCountDic.Add(monsterInfo.MonsterId, new() { 0 });
            }
            else
            {
                enemyCountDic[monsterInfo.MonsterId].Add(0);
            }
            if (!startSpawnDic.ContainsKey(monsterInfo.MonsterId))
            {
                startSpawnDic.Add(monsterInfo.MonsterId, new() { 0 });
            }
            else
            {
                startSpawnDic[monsterInfo.MonsterId].Add(0);
            }
            if (!spawnSpanDic.ContainsKey(monsterInfo.MonsterId))
            {
                spawnSpanDic.Add(monsterInfo.MonsterId, new() { 0 });
            }
            else
            {
                spawnSpanDic[monsterInfo.MonsterId].Add(0);
            }
        }

        // CheckEnemyLeft counts down the sum of WaveEnemyCount, while Update limits spawns per
        // entry by MonsterCount.
        waveMonsterCount = allMonsterCount;
        return false;
    }

    /// <summary>
    /// 整个关卡通关的结算
    /// </summary>
    private void StageEnd()
    {
        enemyCountDicModel.Clear();
        enemyCountDic.Clear();
        startSpawnDicModel.Clear();
        startSpawnDic.Clear();
        spawnSpanDicModel.Clear();
        spawnSpanDic.Clear();
        // Clearing the dictionaries first leaves Update with nothing to spawn once the stage is
        // over.
        SingletonMono<GameCopyManager>.Instance.StageEnd();

        SingletonMono<GameControl>.Instance.StageOver();
    }

    /// <summary>
    /// 检查敌人 为0时播放特效结算波次
    /// </summary>
    public void CheckEnemyLeft()
    {
        Singleton<DailyMissionManager>.Instance.MarkDailyMission(DailyMissionEnum.DefeatEnemy);
        waveMonsterCount--;
        // LoadNextWave returns true only when no waves remain and StageEnd ran; when it loads
        // another wave instead, GameControl.RestartWave is called.
        if (waveMonsterCount == 0)
        {
            SingletonMono<GameCopyManager>.Instance.WaveClear();
            onWaveClear?.Invoke(currentStageInfo.index, currentWaveInfo.index);

            if (!LoadNextWave())
            {
                //重开
                SingletonMono<GameControl>.Instance.RestartWave();
            }
        }
    }

    private Dictionary<int, List<int>> enemyCountDicModel = new Dictionary<int, List<int>>();
    private Dictionary<int, List<int>> enemyCountDic = new Dictionary<int, List<int>>();
    private Dictionary<int, List<float>> startSpawnDicModel = new Dictionary<int, List<float>>();
    private Dictionary<int, List<float>> startSpawnDic = new Dictionary<int, List<float>>();
    private Dictionary<int, List<float>> spawnSpanDicModel = new Dictionary<int, List<float>>();
    private Dictionary<int, List<float>> spawnSpanDic = new Dictionary<int, List<float>>();

    /// <summary>
    /// For each entry, a start timer runs from the wave's load, and once it passes SpawnTime an
    /// interval timer runs. Each time that timer exceeds SpawnTimeSpan it resets, and one enemy is
    /// created while fewer than MonsterCount have spawned. With SpawnTime 2, SpawnTimeSpan 1 and
    /// MonsterCount 3, enemies appear at roughly 3, 4 and 5 seconds.
    /// </summary>
    private void Update()
    {
        foreach (var item in startSpawnDicModel)
        {
            for (int i = 0; i < item.Value.Count; i++)
            {
                startSpawnDic[item.Key][i] += Time.deltaTime;
            }
        }

        foreach (var item in startSpawnDicModel)
        {
            for (int i = 0; i < item.Value.Count; i++)
            {
                var startModel = startSpawnDicModel[item.Key][i];
                if (startSpawnDic[item.Key][i] > startModel)
                {
                    spawnSpanDic[item.Key][i] += Time.deltaTime;
                    foreach (var span in spawnSpanDicModel)
                    {
                        if (item.Key == span.Key)
                        {
                            var spanModel = spawnSpanDicModel[span.Key][i];
                            var spanValue = spawnSpanDic[item.Key][i];
                            if (spanValue > spanModel)
                            {
                                spawnSpanDic[item.Key][i] = 0;
                                var model = enemyCountDic[item.Key][i];
                                var modelMax = enemyCountDicModel[item.Key][i];
                                if (model < modelMax)
                                {
                                    SingletonMono<GameCopyManager>.Instance.CreateStageEnemy();
                                    enemyCountDic[item.Key][i]++;
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    #endregion
}
