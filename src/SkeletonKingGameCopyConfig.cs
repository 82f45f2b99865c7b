/*
 * Inspector-editable asset made from the asset menu that holds enemy models and single-monster
 * groups, with no larger groups.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "SkeletonKingGameCopyConfig")]
public class SkeletonKingGameCopyConfig : ScriptableObject
{
    /// <summary>
    /// 所有怪物摸板
    /// </summary>
    [Header("所有怪物摸板")]
    public List<EnemyModelConfig> enemyModelList;

    /// <summary>
    /// 单个怪物模板
    /// </summary>
    [Header("单个怪物模板")]
    public List<EnemyListConfig> oneMonsterConfig;

}
