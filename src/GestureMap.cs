/*
 * Maps gesture names to skills: the constructor fills a string-keyed table once, and GetSkilEnum
 * reads it. Numbered variants such as FireLow01 and FireLow02 map to the same skill as their base
 * key, so several recorded shapes trigger one skill. Keys are compared case-sensitively, and
 * swapped names such as WaterFire and FireWater are distinct keys mapping to distinct skills.
 */
using System.Collections.Generic; // 引入字典的命名空间

public class GestureMap : Singleton<GestureMap>
{
    private Dictionary<string, SkillEnum> skillEnumDic;

    public GestureMap()
    {
        // The table is filled in a local and assigned to the field only at the end, so the field
        // stays null until every entry is added. Dictionary.Add throws on a duplicate key, so each
        // new key must be unique or construction fails.
        Dictionary<string, SkillEnum> skillEnumDic = new Dictionary<string, SkillEnum>();
        skillEnumDic.Add("WaterLow", SkillEnum.WaterLow); // water
        skillEnumDic.Add("FireLow", SkillEnum.FireLow); // fire
        skillEnumDic.Add("FireLow01", SkillEnum.FireLow); // fire
        skillEnumDic.Add("FireLow02", SkillEnum.FireLow); // fire
        skillEnumDic.Add("StoneLow", SkillEnum.StoneLow); // stone
        skillEnumDic.Add("StoneLow01", SkillEnum.StoneLow); // stone
        skillEnumDic.Add("StoneLow02", SkillEnum.StoneLow); // stone
        skillEnumDic.Add("DefenseLow", SkillEnum.DefenseLow); // defense

        // Two-part names follow, most with a base key plus 01 and 02 variants.
        skillEnumDic.Add("WaterHigh", SkillEnum.WaterHigh); // 4-water
        skillEnumDic.Add("WaterHigh01", SkillEnum.WaterHigh); // 4-water
        skillEnumDic.Add("WaterHigh02", SkillEnum.WaterHigh); // 4-water
        skillEnumDic.Add("WaterFire", SkillEnum.WaterFire); // 5-蒸汽
        skillEnumDic.Add("WaterFire01", SkillEnum.WaterFire); // 5-蒸汽
        skillEnumDic.Add("WaterFire02", SkillEnum.WaterFire); // 5-蒸汽
        skillEnumDic.Add("WaterDefense", SkillEnum.WaterDefense); // 7-冰甲
        skillEnumDic.Add("WaterDefense01", SkillEnum.WaterDefense); // 7-冰甲
        skillEnumDic.Add("WaterDefense02", SkillEnum.WaterDefense); // 7-冰甲
        // FireStone has five keys: the base key plus variants 01 through 04.
        skillEnumDic.Add("FireStone", SkillEnum.FireStone); // 8-地热
        skillEnumDic.Add("FireStone01", SkillEnum.FireStone); // 8-地热
        skillEnumDic.Add("FireStone02", SkillEnum.FireStone); // 8-地热
        skillEnumDic.Add("FireStone03", SkillEnum.FireStone); // 8-地热
        skillEnumDic.Add("FireStone04", SkillEnum.FireStone); // 8-地热
        skillEnumDic.Add("FireWater", SkillEnum.FireWater); // 9-蒸汽

        skillEnumDic.Add("FireWater01", SkillEnum.FireWater); // 9-蒸汽
        skillEnumDic.Add("FireWater02", SkillEnum.FireWater); // 9-蒸汽
        skillEnumDic.Add("FireDefense", SkillEnum.FireDefense); // 10-暖身

        skillEnumDic.Add("FireDefense01", SkillEnum.FireDefense); // 10-暖身
        skillEnumDic.Add("FireDefense02", SkillEnum.FireDefense); // 10-暖身
        skillEnumDic.Add("StoneHigh", SkillEnum.StoneHigh); // 11-巨石
        skillEnumDic.Add("StoneHigh01", SkillEnum.StoneHigh); // 11-巨石
        skillEnumDic.Add("StoneHigh02", SkillEnum.StoneHigh); // 11-巨石
        skillEnumDic.Add("WaterStone", SkillEnum.WaterStone); // 12-泥石流
        skillEnumDic.Add("WaterStone01", SkillEnum.WaterStone); // 12-泥石流
        skillEnumDic.Add("WaterStone02", SkillEnum.WaterStone); // 12-泥石流

        skillEnumDic.Add("StoneDefense", SkillEnum.StoneDefense); // 15-岩身
        skillEnumDic.Add("StoneDefense01", SkillEnum.StoneDefense); // 15-岩身
        skillEnumDic.Add("StoneDefense02", SkillEnum.StoneDefense); // 15-岩身
        skillEnumDic.Add("DefenseFire", SkillEnum.DefenseFire); // 13-火墙
        skillEnumDic.Add("DefenseFire01", SkillEnum.DefenseFire); // 13-火墙
        skillEnumDic.Add("DefenseFire02", SkillEnum.DefenseFire); // 13-火墙
        skillEnumDic.Add("DefenseWater", SkillEnum.DefenseWater); // 16-盾舞
        skillEnumDic.Add("DefenseWater01", SkillEnum.DefenseWater); // 16-盾舞
        skillEnumDic.Add("DefenseWater02", SkillEnum.DefenseWater); // 16-盾舞
        skillEnumDic.Add("DefenseHigh", SkillEnum.DefenseHigh); // 14-岩犀
        skillEnumDic.Add("DefenseHigh01", SkillEnum.DefenseHigh); // 14-岩犀
        skillEnumDic.Add("DefenseHigh02", SkillEnum.DefenseHigh); // 14-岩犀
        // FinalSkill has a single key with no variants.
        skillEnumDic.Add("FinalSkill", SkillEnum.FinalSkill); // 终极技能
        this.skillEnumDic = skillEnumDic;
    }

    public SkillEnum GetSkilEnum(string gestureKey)
    {
        // The indexer throws KeyNotFoundException for an unregistered name, so callers must pass a
        // key added in the constructor.
        return skillEnumDic[gestureKey];
    }
}
