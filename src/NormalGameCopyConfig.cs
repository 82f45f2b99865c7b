using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Enemy data for normal progress, with templates for groups of one to four enemies.
/// </summary>
[CreateAssetMenu(fileName = "NormalGameCopyConfig")]
public class NormalGameCopyConfig : ScriptableObject
{
    /// <summary>
    /// 所有怪物模板
    /// </summary>
    [Header("所有怪物模板")]
    public List<EnemyModelConfig> enemyModelList;

    /// <summary>
    /// 单个怪物摸板
    /// </summary>
    [Header("单个怪物摸板")]
    public List<EnemyListConfig> oneMonsterConfig;

    /// <summary>
    /// 两个怪物摸板
    /// </summary>
    [Header("两个怪物摸板")]
    public List<EnemyListConfig> twoMonsterConfig;

    /// <summary>
    /// 三个怪物摸板
    /// </summary>
    [Header("三个怪物摸板")]
    public List<EnemyListConfig> threeMonsterConfig;

    /// <summary>
    /// 四个怪物摸板
    /// </summary>
    [Header("四个怪物摸板")]
    public List<EnemyListConfig> fourMonsterConfig;
}
