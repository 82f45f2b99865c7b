/*
 * Static table of skill tuning data: each skill gets a distinct integer ID from 1 to 25, numeric
 * tuning values, an icon name, and for most skills a per-level price table and a description. The
 * numbers and icon names are compile-time constants, so they are copied into any code that reads
 * them. The price tables and descriptions are static fields instead, built once when the class is
 * first touched and changeable at runtime.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillConst
{
    /// <summary>
    /// Upper bound of skill level; every price table below has exactly the keys 1 through 10, so a
    /// level of 0 or above 10 has no price entry.
    /// </summary>
    public const int Max_Level = 10;

    /// <summary>
    /// The low-tier skills take IDs 1–4, the middle tier 5–8 and the combined or high skills 9–21;
    /// Arrow, Melee and the two placement IDs follow at 22–25. No two IDs repeat.
    /// </summary>
    public const int Water_Low_ID = 1;
    public const int Water_Low_Attack = 80;
    public const int Water_Low_AI_DEMAGE = 80;
    public const float Water_Low_LevelUp_Add_Attack = 0.5f;
    /// <summary>
    /// Price per level, keyed by level. Reading a missing level with the indexer throws
    /// KeyNotFoundException, while TryGetValue returns false instead. Each table is a separate
    /// Dictionary instance, so changing one at runtime leaves the others alone, even though all of
    /// them now hold the same numbers.
    /// </summary>
    public static Dictionary<int, int> Water_Low_Level_Price = new Dictionary<int, int>() {

            {1,500 },{2,500},{3,800}, {4,1200},{5,1800},{6,2500},{7,3600},{8,5000},{9,7000},{10,10000}
        };
    /// <summary>
    /// Bare asset name with no folder or file extension.
    /// </summary>
    public const string Water_Low_Texture_Path = "WaterLowIcon";
    /// <summary>
    /// Static rather than const, so it can be reassigned at runtime; unlike most descriptions it
    /// has no format placeholder.
    /// </summary>
    public static string Water_Low_Description = "基础水魔法，能够造成较高的直接伤害触发连消可获得10%的加成";

    public const int Fire_Low_ID = 2;
    public const int Fire_Low_Attack = 20;
    public const float Fire_Low_LevelUp_Add_Attack = 0.2f;
    public const int Fire_Low_Last_Attack = 20;    
    public const float Fire_Low_LevelUp_Last_Add_Attack = 0.2f;
    public const int Fire_Low_AI_DEMAGE = 80;
    public const float Fire_Low_LevelUp_Add_AI_Demage = 0.2f;
    /// <summary>
    /// Declared float but set from the integer literal 3, which C# converts implicitly; the same
    /// holds for the other whole-number float constants.
    /// </summary>
    public const float Fire_Low_Last_Time = 3;
    public const float Fire_Low_LevelUp_Last_Add_Time = 1;
    public const float Fire_Low_Last_Tick = 1;
    public const int Fire_Low_Last_Target_Count = 3;
    public const float Fire_Low_Last_Target_Range = 0.3f;
    public static Dictionary<int, int> Fire_Low_Level_Price = new Dictionary<int, int>() {

            {1,500 },{2,500},{3,800}, {4,1200},{5,1800},{6,2500},{7,3600},{8,5000},{9,7000},{10,10000}
        };
    public const string Fire_Low_Texture_Path = "FireLowIcon";
    /// <summary>
    /// Format string with one placeholder, {0}; string.Format with no argument for it throws
    /// FormatException.
    /// </summary>
    public static string Fire_Low_Description = "基础火魔法，可对若干个敌人造成持续伤害，持续{0}秒触发连消可获得10%的加成";
    
    public const int Stone_Low_ID = 3;
    public const int Stone_Low_Attack = 50;
    public const float Stone_Low_LevelUp_Add_Attack = 0.2f;
    public const int Stone_Low_AI_DEMAGE = 50;
    public const float Stone_Low_Dizzy_Time = 2;
    public const float Stone_Low_Dizzy_LevelUp_Add_Time = 1;
    public static Dictionary<int, int> Stone_Low_Level_Price = new Dictionary<int, int>() {

            {1,500 },{2,500},{3,800}, {4,1200},{5,1800},{6,2500},{7,3600},{8,5000},{9,7000},{10,10000}
        };
    public const string Stone_Low_Texture_Path = "StoneLowIcon";
    public static string Stone_Low_Description = "基础土魔法，可冻结敌人的行动，持续{0}秒触发连消可获得10%的加成";

    public const int Defense_Low_ID = 4;
    /// <summary>
    /// Stored as a fraction, 0.1, while Defense_Low_Description shows {0} followed by a percent
    /// sign.
    /// </summary>
    public const float Defense_Low_Cure_Percentage = 0.1f;
    public const float Defense_Low_LevelUp_Add_Cure_percentage = 0.05f;
    /// <summary>
    /// Zero, as are the AI values of Water_Defense, Stone_Defense and Defense_High; Fire_Defense,
    /// Defense_Fire and Defense_Water have no AI value at all.
    /// </summary>
    public const int Defense_Low_AI_Demage = 0;
    public static Dictionary<int, int> Defense_Low_Level_Price = new Dictionary<int, int>() {

            {1,500 },{2,500},{3,800}, {4,1200},{5,1800},{6,2500},{7,3600},{8,5000},{9,7000},{10,10000}
        };
    public const string Defense_Low_Texture_Path = "DefenseLowIcon";
    public static string Defense_Low_Description = "基础治愈魔方，可恢复HP总血量的{0}%触发连消可获得10%的加成";



    /// <summary>
    /// Middle-tier entries carry only an ID, one multiplier, an icon name and a fixed description
    /// with no placeholder. There is no level-up value, AI value or price table for IDs 5–8.
    /// </summary>
    public const int Water_Middle_ID = 5;
    public const float Water_Middle_Attack_Percentage = 1.1f;
    public const string Water_Middle_Texture_Path = "WaterMiddleIcon";
    public static string Water_Middle_Description = "这是中级水技能";

    public const int Fire_Middle_ID = 6;
    public const float Fire_Middle_Attack_Percentage = 1.1f;
    public const string Fire_Middle_Texture_Path = "FireMiddleIcon";
    public static string Fire_Middle_Description = "这是中级火技能";

    public const int Stone_Middle_ID = 7;
    public const float Stone_Middle_Attack_Percentage = 1.1f;
    public const string Stone_Middle_Texture_Path = "StoneMiddleIcon";
    public static string Stone_Middle_Description = "这是岩石+技能";

    public const int Defense_Middle_ID = 8;
    public const float Defense_Middle_Cure_Percentage = 1.1f;
    public const string Defense_Middle_Texture_Path = "DefenseMiddleIcon";
    public static string Defense_Middle_Description = "这是治愈+技能"; 

    
    public const int Water_High_ID = 9;
    public const int Water_High_Attack = 300;
    public const int Water_High_AI_DEMAGE = 300;
    public const float Water_High_LevelUp_Add_Attack = 0.5f;
    /// <summary>
    /// Rates here are fractions, 0.1 at base and 0.05 per level, while Water_High_Description shows
    /// its values through {0}% and {1}%, so both arguments are needed when formatting it.
    /// </summary>
    public const float Water_High_Crit_Rate = 0.1f;
    public const float Water_High_Attach_Attack = 1.2f;
    public const float Water_High_Crit_Rate_Add = 0.05f;
    public const float Water_High_Crit_Attack_Add = 0.1f;

    public static Dictionary<int, int> Water_High_Level_Price = new Dictionary<int, int>() {

            {1,500 },{2,500},{3,800}, {4,1200},{5,1800},{6,2500},{7,3600},{8,5000},{9,7000},{10,10000}
        };
    public const string Water_High_Texture_Path = "WaterHighIcon";
    public static string Water_High_Description = "在命中敌人后，有{0}%的概率对目标敌人造成{1}%额外伤害该魔法可叠加多个一次释放";


    public const int Water_Fire_ID = 10;
    public const int Water_Fire_Attack = 250;
    public const float Water_Fire_LevelUp_Add_Attack = 0.2f;
    public const int Water_Fire_AI_DEMAGE = 250;
    public const float Water_Fire_Sputtering = 0.1f;
    public const float Water_Fire_LevelUp_Add_Sputtering = 0.05f;

    public static Dictionary<int, int> Water_Fire_Level_Price = new Dictionary<int, int>() {

            {1,500 },{2,500},{3,800}, {4,1200},{5,1800},{6,2500},{7,3600},{8,5000},{9,7000},{10,10000}
        };
    public const string Water_Fire_Texture_Path = "WaterFireIcon";
    public static string Water_Fire_Description = "在命中敌人后，会对后方敌人一次性造成{0}%伤害该魔法可叠加多个一次释放";


    public const int Water_Defense_ID = 11;
    public const float Water_Defense_Suck = 0.2f;
    public const float Water_Defense_LevelUp_Add_Suck = 0.05f;
    public const int Water_Defense_AI_DEMAGE = 0;
    public const float Water_Defense_Last_Time = 5;
    public const float Water_Defense_LevelUp_Add_Last_Time = 1;
    public static Dictionary<int, int> Water_Defense_Level_Price = new Dictionary<int, int>() {

            {1,500 },{2,500},{3,800}, {4,1200},{5,1800},{6,2500},{7,3600},{8,5000},{9,7000},{10,10000}
        };
    public const string Water_Defense_Texture_Path = "WaterDefenseIcon";
    public static string Water_Defense_Description = "在{0}秒内，将自己造成伤害的{1}%变为自身血量该魔法可叠加多个，施法后累积时长";



    public const int Fire_Stone_ID = 12;
    public const int Fire_Stone_Attack = 150;
    public const int Fire_Stone_AI_DEMAGE = 150;
    public const float Fire_Stone_LevelUp_Add_Attack = 0.15f;
    /// <summary>
    /// This Last_Attack is the float 0.2, whereas Fire_Low_Last_Attack is the int 20, so the two
    /// fields with the same suffix hold values of different kinds.
    /// </summary>
    public const float Fire_Stone_Last_Attack = 0.2f;
    public const float Fire_Stone_LevelUp_Add_Last_Attack = 0.05f;
    public const float Fire_Stone_Last_Tick = 1;
    public const float Fire_Stone_Last_Time = 5;
    public static Dictionary<int, int> Fire_Stone_Level_Price = new Dictionary<int, int>() {

            {1,500 },{2,500},{3,800}, {4,1200},{5,1800},{6,2500},{7,3600},{8,5000},{9,7000},{10,10000}
        };
    public const string Fire_Stone_Texture_Path = "FireStoneIcon";
    /// <summary>
    /// Two literals joined with +, which the compiler folds into one constant string; the result
    /// has the placeholders {0} and {1}.
    /// </summary>
    public static string Fire_Stone_Description = "天降陨石爆炸，对所有敌人造成直接伤害，并伴随{0}%的持续伤害，持续{1}秒" +
        "该魔法可叠加多个，施法后累积时长";


    public const int Fire_Water_ID = 13;
    public const int Fire_Water_Attack = 250;
    public const int Fire_Water_AI_DEMAGE = 250;
    public const float Fire_Water_LevelUp_Add_Attack = 0.25f;

    public static Dictionary<int, int> Fire_Water_Level_Price = new Dictionary<int, int>() {

            {1,500 },{2,500},{3,800}, {4,1200},{5,1800},{6,2500},{7,3600},{8,5000},{9,7000},{10,10000}
        };
    public const string Fire_Water_Texture_Path = "FireWaterIcon";
    /// <summary>
    /// Has no placeholder; the 80% and 20% in the text are literal and are not filled from
    /// constants here.
    /// </summary>
    public static string Fire_Water_Description = "命中敌人后产生爆炸，并对后方敌人产生80%~20%依次减弱的冲击波伤害" +
        "该魔法可叠加多个一次释放";



    public const int Fire_Defense_ID = 14;
    /// <summary>
    /// Reflex starts at 0.1 with a level-up step of 0.02, a smaller step than the 0.05 used by the
    /// similar defense fractions.
    /// </summary>
    public const float Fire_Defense_Reflex = 0.1f;
    public const float Fire_Defense_LevelUp_Add_Reflex = 0.02f;
    public const float Fire_Defense_Last_Time = 5;
    public const float Fire_Defense_LevelUp_Add_Last_Time = 1;
    public static Dictionary<int, int> Fire_Defense_Level_Price = new Dictionary<int, int>() {

            {1,500 },{2,500},{3,800}, {4,1200},{5,1800},{6,2500},{7,3600},{8,5000},{9,7000},{10,10000}
        };
    public const string Fire_Defense_Texture_Path = "FireDefenseIcon";
    public static string Fire_Defense_Description = "在{0}秒内，将自己收到伤害的{1}%反弹给施加者该魔法可叠加多个，施法后累积时长";



    public const int Stone_High_ID = 15;
    public const int Stone_High_Attack = 250;
    public const int Stone_High_AI_DEMAGE = 250;
    public const float Stone_High_LevelUp_Add_Attack = 0.2f;
    /// <summary>
    /// Whole-number counts: a base of 5 plus an integer level-up step of 1, unlike the fractional
    /// level-up values elsewhere.
    /// </summary>
    public const int Stone_High_BackUp_Count = 5;
    public const int Stone_High_LevelUp_Add_BackUp_Count = 1;
    public const float Stone_High_BackOff_Time = 0.3f;
    public const float Stone_High_BackOff_Speed = 20;
    public const float Stone_High_BackOff_Range = 0.5f;
    public static Dictionary<int, int> Stone_High_Level_Price = new Dictionary<int, int>() {

            {1,500 },{2,500},{3,800}, {4,1200},{5,1800},{6,2500},{7,3600},{8,5000},{9,7000},{10,10000}
        };
    public const string Stone_High_Texture_Path = "StoneHighIcon";
    public static string Stone_High_Description = "喷出火焰造对前方{0}个敌人造成伤害，并将它们吹飞" +
        "该魔法可叠加多个一次释放";



    public const int Water_Stone_ID = 16;
    public const int Water_Stone_Attack = 200;
    public const int Water_Stone_AI_DEMAGE = 200;
    public const float Water_Stone_LevelUp_Add_Attack = 0.2f;
    public const float Water_Stone_Last_Time = 5;
    public const float Water_Stone_LevelUp_Add_Last_Time = 1;
    public const float Water_Stone_Decrease_Speed = 0.2f;
    public const float Water_Stone_LevelUp_Add_Decrease_Speed = 0.05f;
    public static Dictionary<int, int> Water_Stone_Level_Price = new Dictionary<int, int>() {

            {1,500 },{2,500},{3,800}, {4,1200},{5,1800},{6,2500},{7,3600},{8,5000},{9,7000},{10,10000}
        };
    public const string Water_Stone_Texture_Path = "WaterStoneIcon";
    public static string Water_Stone_Description = "对所有敌人造成伤害，并在{0}秒内将它们的移动速度减缓{1}%" +
        "该魔法可叠加多个，施法后累积时长";



    public const int Stone_Defense_ID = 17;
    public const int Stone_Defense_Blood = 1500;
    public const int Stone_Defense_AI_Demage = 0;
    public const float Stone_Defense_LevelUp_Add_Blood = 0.1f;
    public static Dictionary<int, int> Stone_Defense_Level_Price = new Dictionary<int, int>() {

            {1,500 },{2,500},{3,800}, {4,1200},{5,1800},{6,2500},{7,3600},{8,5000},{9,7000},{10,10000}
        };
    public const string Stone_Defense_Texture_Path = "StoneDefenseIcon";
    public static string Stone_Defense_Description = "召唤一只黑猫，制造一个{0}血量的防御罩" +
        "该魔法可叠加多个一次释放";



    public const int Defense_Fire_ID = 18;
    /// <summary>
    /// Defense_Fire and Defense_Water share the same timing pair, a base of 5 and a level-up add of
    /// 1, and differ only in the fraction they carry.
    /// </summary>
    public const float Defense_Fire_Increase_Demage = 0.5f;
    public const float Defense_Fire_LevelUp_Add_Increase_Demage = 0.1f;
    public const float Defense_Fire_Last_Time = 5;
    public const float Defense_Fire_LevelUp_Add_Last_Time = 1;
    public static Dictionary<int, int> Defense_Fire_Level_Price = new Dictionary<int, int>() {

            {1,500 },{2,500},{3,800}, {4,1200},{5,1800},{6,2500},{7,3600},{8,5000},{9,7000},{10,10000}
        };
    public const string Defense_Fire_Texture_Path = "DefenseFireIcon";
    public static string Defense_Fire_Description = "在{0}秒内，使自身伤害得到{1}%的加成" +
        "该魔法可叠加多个，施法后累积时长";



    public const int Defense_Water_ID = 19;
    public const float Defense_Water_Decrease_Demage = 0.2f;
    public const float Defense_Water_LevelUp_Add_Decrease_Demage = 0.05f;
    public const float Defense_Water_Last_Time = 5;
    public const float Defense_Water_LevelUp_Add_Last_Time = 1;
    public static Dictionary<int, int> Defense_Water_Level_Price = new Dictionary<int, int>() {

            {1,500 },{2,500},{3,800}, {4,1200},{5,1800},{6,2500},{7,3600},{8,5000},{9,7000},{10,10000}
        };
    public const string Defense_Water_Texture_Path = "DefenseWaterIcon";
    public static string Defense_Water_Description = "在{0}秒内，使得自身受到的伤害减少{1}%" +
        "该魔法可叠加多个，施法后累积时长";



    public const int Defense_High_ID = 20;
    public const float Defense_High_Time = 3;
    public const float Defense_High_LevelUp_Time = 1;
    /// <summary>
    /// Named AI_Attack_Power here, while other entries use AI_DEMAGE or AI_Demage, so a search for
    /// one spelling misses the others.
    /// </summary>
    public const int Defense_High_AI_Attack_Power = 0;
    public static Dictionary<int, int> Defense_High_Level_Price = new Dictionary<int, int>() {

            {1,500 },{2,500},{3,800}, {4,1200},{5,1800},{6,2500},{7,3600},{8,5000},{9,7000},{10,10000}
        };
    public const string Defense_High_Texture_Path = "DefenseHighIcon";
    public static string Defense_High_Description = "在{0}秒内，进入无敌状态" +
        "该魔法可叠加多个，施法后累积时长";


    /// <summary>
    /// Combines a direct Attack, a fractional Last_Attack and a timed effect with a base, a
    /// per-level add and a tick. Its description is three joined literals with {0} and {1}.
    /// </summary>
    public const int Final_Skill_ID = 21;
    public const int Final_Skill_Attack = 200;
    public const int Final_Skill_AI_Demage = 200;
    public const float Final_Skill_LevelUp_Add_Attack = 0.2f;
    public const float Final_Skill_Last_Attack = 0.2f;
    public const float Final_Skill_Time = 3;
    public const float Final_Skill_LevelUp_Add_Time = 1;
    public const float Final_Skill_Time_Tick = 1;
    public static Dictionary<int, int> Final_Skill_Level_Price = new Dictionary<int, int>() {

            {1,500 },{2,500},{3,800}, {4,1200},{5,1800},{6,2500},{7,3600},{8,5000},{9,7000},{10,10000}
        };
    public const string Final_Skill_Texture_Path = "FinalSkillIcon";
    public static string Final_Skill_Description = "对全屏敌人造成直接伤害，并在{0}秒内造成晕眩效果与" +
        "{1}%的持续伤害同时随机获得一个新魔法" +
        "该魔法可叠加多个一次释放";

    /// <summary>
    /// Has attack values and an icon but no level-up value, price table or description; Melee below
    /// has only an ID and an icon.
    /// </summary>
    public const int Arrow_ID = 22;
    public const int Arrow_Attack = 250;
    public const int Arrow_AI_DEMAGE = 250;
    public const string Arrow_Texture_Path = "ArrowIcon";

    public const int Melee_ID = 23;
    public const string Melee_Texture_Path = "MeleeIcon";

    /// <summary>
    /// These two IDs come after every per-skill ID, so they don't collide with 1–23.
    /// </summary>
    public const int PLACEMENT_ATTACK_SKILL_ID = 24;
    public const int PLACEMENT_ULTIMATE_SKILL_ID = 25;
}
