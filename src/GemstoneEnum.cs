/// <summary>
/// The stat a gem raises.
/// </summary>
public enum GemstoneEnum
{
    Hp,
    Armor,
    SunderArmor,
    MagicArmor,
    SunderMagicArmor,
    CureAddition,
    CriticalHoldout,
}
