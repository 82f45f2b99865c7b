/// <summary>
/// Buff ids as PlacementBuffManager registers them.
/// </summary>
public enum BuffEnum
{
    /// <summary>
    /// Ids start at 1, so default(BuffEnum), 0, matches no name.
    /// </summary>
    DIZZY = 1,
    COUNTER_ATTACK = 2,
    INVINCIBLE = 3,
    SUCK = 4,
    WOUND = 5,
    SILENT = 6,
    CONTINUE_CURE = 7,
    BURN = 8,
    ATTACK_POWER = 9,
    DECREASE_ATTACK_POWER = 10,
    DECREASE_GET_DEMAGE = 11,
    GET_DEMAGE_PROB = 12,
    DOUBLE_ATTACK = 13,
    ATTACK_BURN = 14,
    THUNDER_CHAIN = 15,
    CURE_CHAIN = 16,
    CAST_SKILL_ENERGY_RECOVER = 17,
    COUNTER_WHEN_GET_DEMAGE = 18,
    IGNORE_DEMAGE = 19,
    RAGE = 20,
    /// <summary>
    /// Ids run from 1 to 20, then jump to 75.
    /// </summary>
    NO75 = 75,
}
