/// <summary>
/// Gives axes their stat profile. The constructor replaces the base rates so that each attribute's
/// weight is split between its two derived stats in shares that add up to 1, and it sets the axe's
/// energy recovery, attack speed, flee and critical. CaculateWeaponProperty uses the same formulas
/// as the base class. It copies those four weapon values onto the panel only when the equipment's
/// GetVersion() is not 0; otherwise the panel keeps the values it already had.
/// </summary>
public class AxeCaculator : BaseWeaponCaculator
{
    public AxeCaculator() : base()
    {
        vit_SunderMagicArmorRate = 0.3f;  //  --魔法护甲破除
        vit_HpRate = 0.7f;  //  --血量

        str_AttactRate = 0.7f;  //  --攻击
        str_CriticalHoldoutRate = 0.3f;  //  --会心防御

        intel_magicAttackRate = 0.3f;  //  --魔法攻击
        intel_magicArmorRate = 0.7f;  //  --魔法护甲

        agi_sunderArmorRate = 0.7f;  //  --物理护甲破除
        agi_armorRate = 0.3f;  //  --护甲

        luk_criticalAdditionRate = 0.8f;  //  --会心额外伤害
        luk_cureAdditionRate = 0.2f;  //  --治疗额外加成 

        energyRecovery = 30;
        attackSpeed = 1.1f;
        flee = 0;
        critical = 0.45f;
    }

    public override void CaculateWeaponProperty(IPanelData control, IEquipment equipment)
    {
        control.sunderMagicArmor = control.vit * vit_SunderMagicArmorRate * 2 + (0);
        // Example: vit 10 gives 10 × 0.7 × 50 + 150 = 500 max HP, against 325 with the base rate
        // of 0.35.
        control.maxHp = control.vit * vit_HpRate * 50 + (150);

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
