/*
 * ScriptableObject asset holding level-to-experience entries, which ExperienceManager looks up by
 * level.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 玩家升级经验数值表，生成后不会重复生成，就会根据这个配置来确定玩家升级所需经验
/// </summary>
[CreateAssetMenu(fileName = "ExperienceConfig", menuName = "ExperienceConfig")]
public class ExperienceConfig : ScriptableObject
{
    public List<ExperienceData> experienceDatas;
}

[System.Serializable]
public class ExperienceData
{
    public int level; //等级
    public int experience; //经验
}
