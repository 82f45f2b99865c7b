/*
 * Serializable data for stages and enemies. StageConfig is a ScriptableObject asset holding wave
 * settings. EnemyModelConfig holds each enemy's name, base stats and attribute coefficients, along
 * with the skills it carries. Each EnemySkillConfig names a skill id and how often it is cast.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EnemyListConfig
{
    public List<int> enemyList;
}

[CreateAssetMenu(menuName = "StageConfig")]
public class StageConfig : ScriptableObject
{
    /// <summary>
    /// Enemy skill level is ceil(strength / wavePerStage), so a larger value gives a lower level
    /// for the same strength.
    /// </summary>
    public int wavePerStage;
    /// <summary>
    /// 出现boos的轮数
    /// </summary>
    public int bossWave;
}
[System.Serializable]
public class EnemyModelConfig
{
    /// <summary>
    /// The value that a StrengthInfo's enemyId is passed in to look up this config.
    /// </summary>
    public int enemyId;

    public int enemyPrefab;
    /// <summary>
    /// 怪物的名字
    /// </summary>
    public string enemyName;

    /// <summary>
    /// 怪物描述
    /// </summary>
    [Multiline]
    public string enemyDescription;
    /// <summary>
    /// 能量回复
    /// </summary>
    [Header("能量回复")]
    public float energyRecovery;
    /// <summary>
    /// 攻速
    /// </summary>
    [Header("攻速")]
    public float attackSpeed;
    /// <summary>
    /// 闪避值
    /// </summary>
    [Header("闪避")]
    public float flee;
    /// <summary>
    /// 暴击值
    /// </summary>
    [Header("暴击")]
    public float critical;

    [Header("体力破魔系数")]
    public float sunderMagicArmorParam;

    [Header("体力血量系数")]
    public float hpParam;

    [Header("力量攻击系数")]
    public float attackParam;

    [Header("力量抗爆系数")]
    public float criticalHoldoutParam;

    [Header("智力魔攻系数")]
    public float magicAttackParam;

    [Header("智力魔抗系数")]
    public float magicArmorParam;

    [Header("敏捷破甲系数")]
    public float sunderArmorParam;

    [Header("敏捷护甲系数")]
    public float armorParam;

    [Header("幸运暴击伤害系数")]
    public float criticalAdditionParam;

    [Header("幸运治疗量系数")]
    public float cureAdditionParam;

    /// <summary>
    /// Each entry becomes one skill on a spawned enemy, in list order, with its level derived from
    /// that enemy's strength.
    /// </summary>
    [Header("技能列表")]
    public List<EnemySkillConfig> enemySkillList;
}

[System.Serializable]
public class EnemySkillConfig
{
    /// <summary>
    /// Must match an id in the panel placement skill data, or First() throws while the enemy is
    /// being created.
    /// </summary>
    [Header("技能id")]
    public int skillId;

    /// <summary>
    /// 释放百分比
    /// </summary>
    [Header("释放比例")]
    public float castPercentage;

}
