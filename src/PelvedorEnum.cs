/// <summary>
/// Shared game enums for online rewards, stat panels, placement skills, skill ids, ranks and types,
/// maps and reward kinds.
/// </summary>
public enum OnlineRewardEnum
{
    None = 0,
    /// <summary>
    /// These values are ordinals, not minutes: min10 is 3.
    /// </summary>
    min2 = 1,
    min5 = 2,
    min10 = 3,
    min20 = 4,
    min30 = 5,
}

public enum PanelPropertyEnum
{
    Vit,
    Agi,
    Luk,
    Int,
    Str,
    hp,
    attack,
    magicAttack,
    armor,
    magicArmor,
    sunderMagicArmor,
    sunderArmor,
    criticalAddition,
    cureAddition,
    criticalHoldout,
    energyRecovery,
    attackSpeed,
    flee,
    critical
}

/// <summary>
/// The stats appear in a different order than in PanelPropertyEnum, so casting between the two by
/// integer mismatches them: Agi is 1 there but 3 here.
/// </summary>
public enum PlacementSkillEnum
{
    Vit,
    Str,
    Int,
    Agi,
    Luk,
    Hp,
    Attack,
    MagicAttack,
    Armor,
    SunderArmor,
    MagicArmor,
    SunderMagicArmor,
    CriticalAddition,
    CureAddition,
    CriticalHoldout,
    FireBall,
    Assassinate,
    LeapAttack,
    Thunder,
    Purify,
    CounterAttack,
    Invincible,
    Suck,
    Wound,
    Silent,
    Cure,
    ContinueCure,
    Burn,
    IncreaseAttackPower,
    DecreaseAttackPower,
    DecreaseGetDemage,
    IncreaseGetDemage,
    Ruin,
    // Cut-offs the skill panels compare against: last passive stat skill, first active skill.
    Debuff_AccurateControl = CriticalHoldout,
    /// <summary>
    /// Both aliases share values with existing members, so ToString may return either name, and a
    /// switch cannot list both labels.
    /// </summary>
    Debuff_Slow5AndFreeze = FireBall
}

public enum PlacementControlType
{
    Player = 1,
    RandomEnemy = 2,
}

public enum SkillDescribeCaculateMethodEnum
{
    Add, Multi,
}

public enum SkillEnum
{
    /// <summary>
    /// Numbering starts at 1, so default(SkillEnum) has no name.
    /// </summary>
    WaterLow = 1,
    FireLow = 2,
    StoneLow = 3,
    DefenseLow = 4,
    WaterMiddle = 5,
    FireMiddle = 6,
    StoneMiddle = 7,
    DefenseMiddle = 8,
    WaterHigh=9,
    WaterFire = 10,
    WaterDefense = 11,
    FireStone = 12,
    FireWater = 13,
    FireDefense = 14,
    StoneHigh = 15,
    WaterStone = 16,
    StoneDefense = 17,
    DefenseFire = 18,
    DefenseWater = 19,
    DefenseHigh = 20,
    FinalSkill = 21,
    ArrowSkill = 22
}

/// <summary>
/// None (0) and Default (1) are separate values.
/// </summary>
public enum SkillProperty
{
    None = 0,
    Default = 1,
    Water = 2,
    Fire = 3,
    Stone = 4
}

/// <summary>
/// None and Low are both 0, so a rank of 0 cannot tell unset from Low.
/// </summary>
public enum SkillRank
{
    None = 0,
    Low = 0,
    Middle = 1,
    High = 2,
    Combe = 3,
    Final = 4
}

public enum SkillType
{
    None = 0,
    Attack = 1,
    Defense = 2,
    Buff = 3,
    // Skill id of the basic attack, as buffs No70/No71 test it.
    Active_Id3 = 24
}


/// <summary>
/// Each special map is its base map plus 5, for example Field 1 becomes Field_Special 6.
/// </summary>
public enum MapType
{
    Field = 1,
    Desert = 2,
    SnowMountain = 3,
    Cave = 4,
    LavaCave = 5,
    Field_Special = 6,
    Desert_Special = 7,
    SnowMountain_Special = 8,
    Cave_Special = 9,
    LavaCave_Special = 10,
    SkeletonKing = 11,
}


/// <summary>
/// Members are numbered implicitly from 0, so inserting one shifts every later value;
/// extraLotteryTicket is currently 12.
/// </summary>
public enum RewardEnum
{
    exp = 0,//经验
    diamond,//钻石
    coin,//金币
    equipPieces,//装备碎片
    gemstonePieces,//宝石碎片
    equipment,//装备
    gemstone,//宝石
    fixedEquipment,//固定装备
    fixedGemstone,//固定宝石
    gameCopyTicket,//游戏副本券
    resetPropertyTicket,
    resetSkillTicket,
    extraLotteryTicket,
}
