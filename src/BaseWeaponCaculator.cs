/// <summary>
/// Holds the default attribute-to-stat rates and weapon values, and writes a full set of derived
/// stats onto an IPanelData from its vit, str, intel, agi and luk. Weapon subclasses change the
/// rates in their constructors and override the calculation.
/// </summary>
public class BaseWeaponCaculator
{

    /// <summary>
    /// The defaults give both stats of an attribute 0.35 each, a total weight of 0.7, while each
    /// subclass splits a full 1 between the two.
    /// </summary>
    public float vit_SunderMagicArmorRate = 0.35f;  //  --魔法护甲破除
    public float vit_HpRate = 0.35f;  //  --血量

    public float str_AttactRate = 0.35f;  //  --攻击
    public float str_CriticalHoldoutRate = 0.35f;  //  --会心防御

    public float intel_magicAttackRate = 0.35f;  //  --魔法攻击
    public float intel_magicArmorRate = 0.35f;  //  --魔法护甲

    public float agi_sunderArmorRate = 0.35f;  //  --物理护甲破除
    public float agi_armorRate = 0.35f;  //  --护甲

    public float luk_criticalAdditionRate = 0.35f;  //  --会心额外伤害
    public float luk_cureAdditionRate = 0.35f;  //  --治疗额外加成

    public float energyRecovery = 10;
    //攻次数
    public float attackSpeed = 1;

    public float flee;

    public float critical;

    /// <summary>
    /// Each stat is overwritten, not added to, so calling this twice gives the same panel; for
    /// example, vit 10 gives 10 × 0.35 × 50 + 150 = 325 max HP.
    /// </summary>
    public virtual void CaculateWeaponProperty(IPanelData control, IEquipment equipment)
    {
        control.sunderMagicArmor = control.vit * vit_SunderMagicArmorRate * 2 + (0);
        control.maxHp = control.vit * vit_HpRate * 50 + (150);

        control.attack = control.str * str_AttactRate + (5);
        control.criticalHoldout = control.str * str_CriticalHoldoutRate * 2 + (0);

        control.magicAttack = control.intel * intel_magicAttackRate * 3 + (10);
        control.magicArmor = control.intel * intel_magicArmorRate * 2 + (0);

        control.sunderArmor = control.agi * agi_sunderArmorRate + (0);
        control.armor = control.agi * agi_armorRate * 0.5f + (0);

        control.criticalAddition = control.luk * luk_criticalAdditionRate * 3 + (0);
        control.cureAddition = control.luk * luk_cureAdditionRate * 5 + (0);

        // Unlike the subclasses, this copies the weapon values with no version check; flee and
        // critical stay at their default of 0 unless a constructor sets them.
        control.energyRecovery = energyRecovery;
        control.attackSpeed = attackSpeed;
        control.flee = flee;
        control.critical = critical;
    }
}
