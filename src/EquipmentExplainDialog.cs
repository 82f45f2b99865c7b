/*
 * Shows what an equipment's type means for the player. OnDialogEnter casts its data to an
 * Equipment, and InitData looks up that type's BaseWeaponCaculator in the WeaponCaculatorUtil
 * singleton. From it, InitData fills five paired stat rows plus the speed, recovery, critical and
 * flee texts. Each row shows two scaled values and a slider set from the unscaled primary rate.
 * InitData reads the equipment field throughout, so it must run after that field is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipmentExplainDialog : DialogBase
{
    public Button closeBtn;
    public Text equipmentType;
    public EquipmentPropertyAgainstItem vitAgainstItem;
    public EquipmentPropertyAgainstItem strAgainstItem;
    public EquipmentPropertyAgainstItem intAgainstItem;
    public EquipmentPropertyAgainstItem agiAgainstItem;
    public EquipmentPropertyAgainstItem lukAgainstItem;
    public System.Collections.Generic.List<MonsterSkillItem> monsterSkillItemList;
    public GameObject EquipmentProperty;
    public Text AttackSpeedText;
    public Text EnergyRecoveryText;
    public Text CriticalText;
    public Text FleeText;

    private Equipment equipment;
    
    public override void OnDialogEnter(object data)
    {
        // A direct cast: non-Equipment data throws InvalidCastException here, while null passes
        // the cast and fails later inside InitData.
        equipment = (Equipment) data;
        InitData();
        base.OnDialogEnter(data);
        // The listener is added on each enter and removed in OnDialogExit, so reopening the dialog
        // does not stack click handlers.
        closeBtn.onClick.AddListener(HideDialog);
    }

    public override void OnDialogExit()
    {
        base.OnDialogExit();
        closeBtn.onClick.RemoveListener(HideDialog);
    }

    public void InitData()
    {
        SetEquipmentType();

        BaseWeaponCaculator attribute = Singleton<WeaponCaculatorUtil>.Instance.WeaponCaculator[equipment.GetEquipmentType()];
        float vit_rate = attribute.vit_SunderMagicArmorRate;
        float vit_hp_rate = attribute.vit_HpRate;
        // Shown values are the rate times a fixed multiplier. For example, a
        // vit_SunderMagicArmorRate of 0.1 shows 0.2 on the left, while the slider gets the raw
        // 0.1.
        vitAgainstItem.SetData("法术穿透", vit_rate * 2, "血量", vit_hp_rate * 50, vit_rate);
        
        float str_attackRate = attribute.str_AttactRate;
        float str_criticalHoldoutRate = attribute.str_CriticalHoldoutRate * 2;
        strAgainstItem.SetData("物理攻击", str_attackRate * 1, "暴击抵抗",str_criticalHoldoutRate , str_attackRate);
        
        float intel_magicAttackRate= attribute.intel_magicAttackRate * 3;
        float intel_magicArmorRate = attribute.intel_magicArmorRate * 2;
        intAgainstItem.SetData("魔法攻击", intel_magicAttackRate , "魔法抗性",intel_magicArmorRate , attribute.intel_magicAttackRate);
        
        float agi_sunderArmorRate = attribute.agi_sunderArmorRate * 1;
        float agi_armorRate = attribute.agi_armorRate * 0.5f;

        
        agiAgainstItem.SetData("物理穿透", agi_sunderArmorRate, "物理抗性",agi_armorRate, attribute.agi_sunderArmorRate);
        
        float luk_criticalAdditionRate = attribute.luk_criticalAdditionRate * 3;
        float luk_cureAdditionRate = attribute.luk_cureAdditionRate * 5;

        lukAgainstItem.SetData("暴击加成", luk_criticalAdditionRate, "治疗加成",luk_cureAdditionRate, attribute.luk_criticalAdditionRate);

        // The extra property block is shown only when GetVersion is nonzero.
        EquipmentProperty.gameObject.SetActive(equipment.GetVersion()!=0);
        AttackSpeedText.text = $"{attribute.attackSpeed}/s";
        EnergyRecoveryText.text = $"{attribute.energyRecovery}/s";

        // Fractions become percentages, so a critical of 0.05 displays as "5%".
        CriticalText.text = $"{attribute.critical*100}%";
        FleeText.text = $"{attribute.flee*100}%";
    }

    private void SetEquipmentType()
    {
        // The title text comes from the profession mapped from the equipment info, not from the
        // equipment type used for the stat lookup.
        string typeText = Singleton<TypeTransformText>.Instance.GetPlayerProfession(equipment.GetEquipmentInfo());
        string equipmentTypeText = $"你将转职为“{typeText}”";
        equipmentType.text = equipmentTypeText;
    }
}
