using UnityEngine;

/// <summary>
/// Spawn settings for one monster type. MonsterCount is split into waves of WaveEnemyCount, with
/// SpawnTimeSpan between single monsters.
/// </summary>
[System.Serializable]
public class MonsterInfo
{
    /// <summary>
    /// 怪物id
    /// </summary>
    public int MonsterId;
    /// <summary>
    /// 怪物总数量
    /// </summary>
    public int MonsterCount;
    /// <summary>
    /// 每波怪物数量
    /// </summary>
    public int WaveEnemyCount;
    /// <summary>
    /// 刷新时间
    /// </summary>
    public float SpawnTime;
    /// <summary>
    /// 每只怪间隔时间
    /// </summary>
    public float SpawnTimeSpan;

    public MonsterInfo(int id, int count, float spawnTime, float spawnTimeSpan, int waveEnemyCount)
    {
        MonsterId = id;
        MonsterCount = count;
        SpawnTime = spawnTime;
        SpawnTimeSpan = spawnTimeSpan;
        WaveEnemyCount = waveEnemyCount;
    }
}
