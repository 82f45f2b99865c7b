/*
 * Fills the derived stats of a panel for a sword. Each primary attribute is split between two
 * derived stats by this class's rates, multiplied by the shared per-attribute constants, and the
 * base values are added. For equipment whose version is not Initial, it also replaces energy
 * recovery, attack speed, flee and critical with sword-specific values.
 */
using System;
using UnityEngine;

public class SwordCaculator : BaseWeaponCaculator
{

    public SwordCaculator()
    {
        // Each attribute's two rates sum to 1, so a point of vit, str, intel, agi or luk is
        // divided between two stats.
        vit_SunderMagicArmorRate = 0.1f;
        vit_HpRate = 0.90f;
        str_AttactRate = 0.5f;
        str_CriticalHoldoutRate = 0.5f;
        intel_magicAttackRate = 0.2f;
        intel_magicArmorRate = 0.8f;
        agi_sunderArmorRate = 0.2f;
        agi_armorRate = 0.8f;
        luk_criticalAdditionRate = 0.4f;
        luk_cureAdditionRate = 0.6f;

        energyRecovery = 40;
        attackSpeed = 1f;
        flee = 0.1f;
        critical = 0f;
    }


    public override void CaculateWeaponProperty(IPanelData control, IEquipment equipment)
    {
        // These assignments overwrite the target stats, discarding any derived value already in
        // them.
        control.sunderMagicArmor = control.vit * vit_SunderMagicArmorRate * PanelPropertyCaculatorUtil.SUNDER_MAGIC_ARMOR_VIT + PanelPropertyCaculatorUtil.BASE_SUNDER_MAGIC_ARMOR;
        // For example, vit 20 gives 20 * 0.9 * 50 + 150 = 1050 HP.
        control.maxHp = control.vit * vit_HpRate * PanelPropertyCaculatorUtil.HP_PER_VIT + PanelPropertyCaculatorUtil.BASE_HP;

        // For example, str 10 gives 10 * 0.5 * 1 + 5 = 10 attack.
        control.attack = control.str * str_AttactRate * PanelPropertyCaculatorUtil.ATTACK_STR + PanelPropertyCaculatorUtil.BASE_ATTACK;
        control.criticalHoldout = control.str * str_CriticalHoldoutRate * PanelPropertyCaculatorUtil.CRITICAL_HOLDOUT_STR + PanelPropertyCaculatorUtil.BASE_CRITICAL_HOLDOUT;

        control.magicAttack = control.intel * intel_magicAttackRate * PanelPropertyCaculatorUtil.MAGIC_ATTACK_INTEL + PanelPropertyCaculatorUtil.BASE_MAGIC_ATTACK;
        control.magicArmor = control.intel * intel_magicArmorRate * PanelPropertyCaculatorUtil.MAGIC_ARMOR_INTEL + PanelPropertyCaculatorUtil.BASE_MAGIC_ARMOR;

        control.sunderArmor = control.agi * agi_sunderArmorRate * PanelPropertyCaculatorUtil.SUNDER_ARMOR_AGI + PanelPropertyCaculatorUtil.BASE_SUNDER_ARMOR;
        control.armor = control.agi * agi_armorRate * PanelPropertyCaculatorUtil.ARMOR_AGI + PanelPropertyCaculatorUtil.BASE_ARMOR;

        control.criticalAddition = control.luk * luk_criticalAdditionRate * PanelPropertyCaculatorUtil.CRITICAL_ADDITION_LUK + PanelPropertyCaculatorUtil.BASE_CRITICAL_ADDITION;
        control.cureAddition = control.luk * luk_cureAdditionRate * PanelPropertyCaculatorUtil.CUR_ADDITION_LUK + PanelPropertyCaculatorUtil.BASE_CUREADDITION;

        // For Initial-version equipment, the four rate stats keep what the caller set, such as the
        // bases from CaculatePlayerPanel.
        if(equipment.GetVersion() != Version.Initial)
        {
            control.energyRecovery = energyRecovery;
            control.attackSpeed = attackSpeed;
            control.flee = flee;
            control.critical = critical;
        }

    }
}
