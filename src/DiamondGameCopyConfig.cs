/*
 * Inspector-editable asset listing the diamond mode's enemy models and the four-monster groups
 * that DiamondGameCopy chooses from.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "DiamondGameCopyConfig")]
public class DiamondGameCopyConfig : ScriptableObject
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
