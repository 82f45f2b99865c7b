/// <summary>
/// The panel stats of a unit, as the property calculators read and write them.
/// </summary>
public interface IPanelData
{
    /// <summary>
    /// Each member has both get and set, so a calculator can read a stat and write the new value
    /// into the same object.
    /// </summary>
    int level { get; set; }
    float exp { get; set; }

    /// <summary>
    /// The base attributes are whole numbers, while the derived stats below are floats.
    /// </summary>
    int vit { get; set; }
    int agi { get; set; }
    int luk { get; set; }
    int intel { get; set; }
    int str { get; set; }

    float maxHp { get; set; }
    float energyRecovery { get; set; }
    float attack { get; set; }
    float flee { get; set; }
    float magicAttack { get; set; }
    float critical { get; set; }
    float attackSpeed { get; set; }
    float demageReduce { get; set; }
    float getDemageIncrease { get; set; }
    float armor { get; set; }
    float magicArmor { get; set; }
    float criticalAddition { get; set; }
    float cureAddition { get; set; }
    float criticalHoldout { get; set; }
    float sunderArmor { get; set; }
    float sunderMagicArmor { get; set; }

    /// <summary>
    /// Three state flags are held together with the numeric stats.
    /// </summary>
    bool isDizzy { get; set; }
    bool isSilent { get; set; }
    bool isCasting { get; set; }
}
