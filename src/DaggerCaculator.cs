/// <summary>
/// Gives daggers their stat profile: the highest share goes from str to attack (0.9) and from agi
/// to armor break (0.8), and flee is set to 0.2. The stat formulas match the base class, but the
/// four weapon values reach the panel only when the equipment's GetVersion() is not 0.
/// </summary>
public class DaggerCaculator : BaseWeaponCaculator
{
    public DaggerCaculator() : base()
    {
        vit_SunderMagicArmorRate = 0.4f;  //  --魔法护甲破除
        vit_HpRate = 0.6f;  //  --血量

        str_AttactRate = 0.9f;  //  --攻击
        str_CriticalHoldoutRate = 0.1f;  //  --会心防御

        intel_magicAttackRate = 0.4f;  //  --魔法攻击
        intel_magicArmorRate = 0.6f;  //  --魔法护甲 

        agi_sunderArmorRate = 0.8f;  //  --物理护甲破除
        agi_armorRate = 0.2f;  //  --护甲

        luk_criticalAdditionRate = 0.5f;  //  --会心额外伤害
        luk_cureAdditionRate = 0.5f;  //  --治疗额外加成

        energyRecovery = 33;
        attackSpeed = 1.1f;
        flee = 0.2f;
        critical = 0.1f;
    }

    public override void CaculateWeaponProperty(IPanelData control, IEquipment equipment)
    {
        control.sunderMagicArmor = control.vit * vit_SunderMagicArmorRate * 2 + (0);
        control.maxHp = control.vit * vit_HpRate * 50 + (150);

        // Example: str 20 gives 20 × 0.9 + 5 = 23 attack, where the base rate would give 12.
        control.attack = control.str * str_AttactRate + (5);
        control.criticalHoldout = control.str * str_CriticalHoldoutRate * 2 + (0);

        control.magicAttack = control.intel * intel_magicAttackRate * 3 + (10);
        control.magicArmor = control.intel * intel_magicArmorRate * 2 + (0);

        control.sunderArmor = control.agi * agi_sunderArmorRate + (0);
        control.armor = control.agi * agi_armorRate * 0.5f + (0);

        control.criticalAddition = control.luk * luk_criticalAdditionRate * 3 + (0);
        control.cureAddition = control.luk * luk_cureAdditionRate * 5 + (0);

        if (equipment.GetVersion() != 0)
        {
            control.energyRecovery = energyRecovery;
            control.attackSpeed = attackSpeed;
            control.flee = flee;
            control.critical = critical;
        }
    }
}
