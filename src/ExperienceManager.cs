/*
 * Turns gained experience into levels for a player, using the level table from ExperienceConfig.
 * ApplyExperience repeatedly asks GetLevelExperience for the next level's requirement and levels
 * the player up while enough experience remains. The rest is kept as current exp. When the table
 * has no entry for the next level, exp is set to 0 and the loop stops.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// 经验管理器，现在只用于玩家经验管理
/// </summary>
public class ExperienceManager : SingletonMono<ExperienceManager>
{
    public ExperienceConfig experienceConfig;

    /// <summary>
    /// 给玩家应用经验值
    /// </summary>
    public void
        ApplyExperience(PlacementPlayerControlInfo placementPlayerControlInfo,
            float experience)
    {
        //循环判断经验是否足够升级
        while (experience > 0)
        {
            int level = (int)placementPlayerControlInfo.level;
            //下一级经验
            float nextLevelExperience = GetLevelExperience(level + 1);
            if (nextLevelExperience == -1)
            {
                //滿級
                placementPlayerControlInfo.exp = 0;
                return;
            }

            float addNeedExperience = nextLevelExperience - placementPlayerControlInfo.exp;

            if (experience > addNeedExperience)
            {
                placementPlayerControlInfo.exp = 0;

                experience -= addNeedExperience;
                placementPlayerControlInfo.LevelUp();
            }
            else
            {
                placementPlayerControlInfo.exp += experience;
                experience = 0;
            }
        }
    }

    /// <summary>
    /// 获取某个等级的经验值
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public float GetLevelExperience(int level)
    {
        // Levels past 99 reuse the 1 to 99 table scaled by ceil(level / 99): level 150 reads entry
        // 51 times 2, and level 198 reads entry 99 times 2; -1 means no entry.
        int retime = level <= 99 ? 1 : Mathf.CeilToInt(level / 99f);
        int restlevel = level <= 99
            ? level
            : level % 99 == 0
                ? 99
                : level % 99;

        var data = experienceConfig.experienceDatas.Where(item => item.level == restlevel).ToList();

        if (data is null || data.Count == 0) return -1;

        return data[0].experience * retime;
    }
}
