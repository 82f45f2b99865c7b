/*
 * Inspector-editable asset made from the asset menu, holding gemstone-mode enemy models and
 * four-monster groups, shaped like the other mode configs.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "GemstoneGameCopyConfig")]
public class GemstoneGameCopyConfig : ScriptableObject
{
    /// <summary>
    /// 所有怪物模板
    /// </summary>
    [Header("所有怪物模板")]
    public List<EnemyModelConfig> enemyModelList;

    /// <summary>
    /// 四个怪物摸板
    /// </summary>
    [Header("四个怪物摸板")]
    public List<EnemyListConfig> fourMonsterConfig;

}
