/*
 * Computes a character's combat panel by mutating an IPanelData in place, in stages. For players,
 * primary attributes are first reset from saved info and then raised by equipment, skills and
 * buffs. CaculatePlayerPanel then rebuilds the derived stats from those attributes through the
 * weapon calculator and applies reborn scaling. Equipment, buff, skill and gemstone steps then
 * adjust the derived stats, and ClampPanel caps the rate stats. Because CaculatePlayerPanel
 * overwrites the derived stats, the attribute steps have to come before it, and the derived-stat
 * additions after it. Monsters skip the attribute path: CaculateStrengthPanel builds their whole
 * panel from a wave-based strength and an enemy model config.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelPropertyCaculatorUtil
{
    /// <summary>
    /// Each constant converts one point of a primary attribute into a derived stat. The weapon
    /// calculators use them, and CaculateStrengthPanel uses the monster HP factor and most of the
    /// others.
    /// </summary>
    public const int HP_MONSTER_PER_VIT = 130;
    public const int SUNDER_MAGIC_ARMOR_VIT = 2;
    public const int HP_PER_VIT = 50;
    public const int ATTACK_STR = 1;
    public const int CRITICAL_HOLDOUT_STR = 2;
    public const int MAGIC_ATTACK_INTEL = 3;
    public const int MAGIC_ARMOR_INTEL = 2;
    public const int SUNDER_ARMOR_AGI = 1;
    public const float ARMOR_AGI = 0.5f;
    public const int CRITICAL_ADDITION_LUK = 3;
    public const int CUR_ADDITION_LUK = 5;

    /// <summary>
    /// These bases are added after attribute scaling. The four rate bases are assigned in
    /// CaculatePlayerPanel before the weapon calculator runs.
    /// </summary>
    public const int BASE_HP = 150;
    public const float BASE_ATTACK = 5;
    public const float BASE_MAGIC_ATTACK = 10;
    public const float BASE_ENERGY_RECOVERY = 10;
    public const float BASE_ATTACK_SPEED = 1;
    public const float BASE_ARMOR = 0;
    public const float BASE_MAGIC_ARMOR = 0;
    public const float BASE_SUNDER_ARMOR = 0;
    public const float BASE_SUNDER_MAGIC_ARMOR = 0;
    public const float BASE_FLEE = 0;
    public const float BASE_CRITICAL = 0;
    public const float BASE_CRITICAL_ADDITION = 0;
    public const float BASE_CUREADDITION = 0;
    public const float BASE_CRITICAL_HOLDOUT = 0;

    #region 人物自带属性计算

    /// <summary>
    /// 计算并更新人物的属性
    /// </summary>
    /// <param name="control"></param>
    public static void CaculatePlayerControlProperty(IPanelData control, PlacementPlayerControlInfo info)
    {
        // This assigns rather than adds, so every call starts a fresh attribute pass. The int
        // casts truncate any fractional part.
        control.level = (int)(info.level);
        control.exp = info.exp;
        control.vit = (int)(info.Vit);
        control.agi = (int)(info.Agi);
        control.luk = (int)(info.Luk);
        control.intel = (int)(info.Intel);
        control.str = (int)(info.Str);
    }

    /// <summary>
    /// 计算并更新装备的属性
    /// </summary>
    /// <param name="control"></param>
    /// <param name="equipment"></param>
    public static void CaculateEquipmentProperty(IPanelData control, IEquipment equipment, PlacementPlayerControlInfo placementPlayerControlInfo)
    {
        // A null equipment or one with an empty name counts as an empty slot and contributes
        // nothing.
        if (equipment != null && !string.IsNullOrEmpty(equipment.GetName()))
        {
            List<EquipProperty> equipProperties = equipment.GetEquipProperty();
            for (int i = 0; i < equipProperties.Count; i++)
            {
                EquipProperty panelPropertyData = equipProperties[i];
                switch (panelPropertyData.panelPropertyEnum)
                {
                    case PanelPropertyEnum.Vit:
                        // Each strengthen level adds 2% and the result is rounded up. Value 10
                        // with 5 levels gives 10 * 1.10 = 11. Value 7 with 1 level gives 7.14,
                        // which becomes 8.
                        control.vit += Mathf.CeilToInt(panelPropertyData.propertyValue * ((100 + placementPlayerControlInfo.GetEquipmentColumn(equipment.GetEquipmentEnum()).strengthenCount * 2) / 100f));
                        break;
                    case PanelPropertyEnum.Agi:
                        control.agi += Mathf.CeilToInt(panelPropertyData.propertyValue * ((100 + placementPlayerControlInfo.GetEquipmentColumn(equipment.GetEquipmentEnum()).strengthenCount * 2) / 100f));
                        break;
                    case PanelPropertyEnum.Luk:
                        control.luk += Mathf.CeilToInt(panelPropertyData.propertyValue * ((100 + placementPlayerControlInfo.GetEquipmentColumn(equipment.GetEquipmentEnum()).strengthenCount * 2) / 100f));
                        break;
                    case PanelPropertyEnum.Int:
                        control.intel += Mathf.CeilToInt(panelPropertyData.propertyValue * ((100 + placementPlayerControlInfo.GetEquipmentColumn(equipment.GetEquipmentEnum()).strengthenCount * 2) / 100f));
                        break;
                    case PanelPropertyEnum.Str:
                        control.str += Mathf.CeilToInt(panelPropertyData.propertyValue * ((100 + placementPlayerControlInfo.GetEquipmentColumn(equipment.GetEquipmentEnum()).strengthenCount * 2) / 100f));
                        break;
                }
            }
        }
    }

    /// <summary>
    /// 计算并更新技能的属性
    /// </summary>
    /// <param name="control"></param>
    /// <param name="placementSkill"></param>
    public static void CaculateSkillProperty(IPanelData control, IPanelPlacementSkill placementSkill)
    {
        // The skill scales the current attribute, so its effect depends on what equipment already
        // added. The increase is truncated: vit 45 with value 0.1 gives 45 + 4 = 49.
        switch (placementSkill.GetSkillEnum())
        {
            case PlacementSkillEnum.Vit:
                control.vit = control.vit + (int)(control.vit * placementSkill.GetValue());
                break;
            case PlacementSkillEnum.Agi:
                control.agi = control.agi + (int)(control.agi * placementSkill.GetValue());
                break;
            case PlacementSkillEnum.Luk:
                control.luk = control.luk + (int)(control.luk * placementSkill.GetValue());
                break;
            case PlacementSkillEnum.Int:
                control.intel = control.intel + (int)(control.intel * placementSkill.GetValue());
                break;
            case PlacementSkillEnum.Str:
                control.str = control.str + (int)(control.str * placementSkill.GetValue());
                break;
        }
    }

    /// <summary>
    /// 计算并更新数值
    /// </summary>
    /// <param name="control"></param>
    /// <param name="propertyProcessorData"></param>
    public static void CaculateBuffProperty(IPanelData control, PropertyProcessorData propertyProcessorData)
    {
        // Each attribute is multiplied by (1 + percentage) and truncated. For example, str 33 with
        // 0.5 gives 49.5, which becomes 49.
        control.vit = (int)(control.vit * (1 + propertyProcessorData.vitPercentage));
        control.agi = (int)(control.agi * (1 + propertyProcessorData.agiPercentage));
        control.luk = (int)(control.luk * (1 + propertyProcessorData.lukPercentage));
        control.intel = (int)(control.intel * (1 + propertyProcessorData.intPercentage));
        control.str = (int)(control.str * (1 + propertyProcessorData.strPercentage));
    }

    /// <summary>
    /// 计算并更新宝石属性
    /// </summary>
    /// <param name="control"></param>
    /// <param name="gemStones"></param>
    public static void CacluateGemstonProperty(IPanelData control, List<GemstoneInfo> gemStones)
    {
        for (int i = 0; i < gemStones.Count; i++)
        {
            // A null entry or id -1 is skipped as an empty socket.
            if (gemStones[i] != null && gemStones[i].id != -1)
            {
                Gemstone gemstone = new Gemstone();
                gemstone.SetGemstoneInfo(gemStones[i]);
                switch (gemstone.GetGemstoneEnum())
                {
                    case GemstoneEnum.Hp:
                        // Gems multiply, so they compound. Two 0.1 HP gems on 1000 HP give 1000 *
                        // 1.1 * 1.1 = 1210.
                        control.maxHp *= (1 + gemstone.GetGemstoneValuePreLevel());
                        break;
                    case GemstoneEnum.Armor:
                        control.armor *= (1 + gemstone.GetGemstoneValuePreLevel());
                        break;
                    case GemstoneEnum.SunderArmor:
                        control.sunderArmor *= (1 + gemstone.GetGemstoneValuePreLevel());
                        break;
                    case GemstoneEnum.MagicArmor:
                        control.magicArmor *= (1 + gemstone.GetGemstoneValuePreLevel());
                        break;
                    case GemstoneEnum.SunderMagicArmor:
                        control.sunderMagicArmor *= (1 + gemstone.GetGemstoneValuePreLevel());
                        break;
                    case GemstoneEnum.CureAddition:
                        control.cureAddition *= (1 + gemstone.GetGemstoneValuePreLevel());
                        break;
                    case GemstoneEnum.CriticalHoldout:
                        control.criticalHoldout *= (1 + gemstone.GetGemstoneValuePreLevel());
                        break;
                }
            }
        }
    }

    #endregion

    #region 玩家属性

    /// <summary>
    /// 计算玩家初始面板
    /// </summary>
    /// <param name="control"></param>
    public static void CaculatePlayerPanel(IPanelData control, IEquipment equipment)
    {
        // These four rates start from the bases. A weapon calculator may replace them;
        // SwordCaculator does for non-Initial equipment.
        control.energyRecovery = BASE_ENERGY_RECOVERY;
        control.attackSpeed = BASE_ATTACK_SPEED;
        control.flee = BASE_FLEE;
        control.critical = BASE_CRITICAL;

        // This rebuilds every derived stat from the current attributes, discarding earlier derived
        // values. The attribute steps must therefore be finished before this call.
        WeaponCaculatorUtil.Instance.CaculateWeaponProperty(control, equipment);

        // Each reborn adds 10% to these stats. Only maxHp is truncated to an integer before
        // scaling, because the cast binds to control.maxHp alone.
        control.maxHp = (int)control.maxHp * ( CaculateRebornCount(control)* 0.1f + 1);
        control.attack = control.attack * (CaculateRebornCount(control) * 0.1f + 1); 
        control.magicAttack = control.magicAttack * (CaculateRebornCount(control) * 0.1f + 1); 
        control.armor = control.armor * (CaculateRebornCount(control) * 0.1f + 1); 
        control.magicArmor = control.magicArmor * (CaculateRebornCount(control) * 0.1f + 1);
        control.sunderArmor = control.sunderArmor * (CaculateRebornCount(control) * 0.1f + 1); 
        control.sunderMagicArmor = control.sunderMagicArmor * (CaculateRebornCount(control) * 0.1f + 1);
        control.criticalAddition = control.criticalAddition * (CaculateRebornCount(control) * 0.1f + 1);
        control.cureAddition = control.cureAddition * (CaculateRebornCount(control) * 0.1f + 1);
        control.criticalHoldout = control.criticalHoldout * (CaculateRebornCount(control) * 0.1f + 1);
    }

    /// <summary>
    /// This adds equipment's flat derived-stat bonuses on top of the weapon-calculated panel, so it
    /// has to run after CaculatePlayerPanel.
    /// </summary>
    public static void CaculateEquipmentPanel(IPanelData control, IEquipment equipment, PlacementPlayerControlInfo placementPlayerControlInfo)
    {
        if (equipment != null && !string.IsNullOrEmpty(equipment.GetName()))
        {
            List<EquipProperty> equipProperties = equipment.GetEquipProperty();
            if (equipProperties == null)
            {
                // A named equipment with no property list logs an error and adds nothing.
                Debug.LogError("装备属性为空");
                return;
            }
            for (int i = 0; i < equipProperties.Count; i++)
            {
                EquipProperty equipProperty = equipProperties[i];
                switch (equipProperty.panelPropertyEnum)
                {
                    case PanelPropertyEnum.hp:
                        // Unlike the attribute bonuses, these stay fractional. Value 200 with 10
                        // strengthen levels adds 200 * 1.2 = 240.
                        control.maxHp += equipProperty.propertyValue * ((100 + placementPlayerControlInfo.GetEquipmentColumn(equipment.GetEquipmentEnum()).strengthenCount * 2) / 100f);
                        break;
                    case PanelPropertyEnum.attack:
                        control.attack += equipProperty.propertyValue * ((100 + placementPlayerControlInfo.GetEquipmentColumn(equipment.GetEquipmentEnum()).strengthenCount * 2) / 100f);
                        break;
                    case PanelPropertyEnum.magicAttack:
                        control.magicAttack += equipProperty.propertyValue * ((100 + placementPlayerControlInfo.GetEquipmentColumn(equipment.GetEquipmentEnum()).strengthenCount * 2) / 100f);
                        break;
                    case PanelPropertyEnum.energyRecovery:
                        // The rate stats add the raw value without strengthen scaling.
                        control.energyRecovery += equipProperty.propertyValue;
                        break;
                    case PanelPropertyEnum.attackSpeed:
                        control.attackSpeed += equipProperty.propertyValue;
                        break;
                    case PanelPropertyEnum.armor:
                        control.armor += equipProperty.propertyValue * ((100 + placementPlayerControlInfo.GetEquipmentColumn(equipment.GetEquipmentEnum()).strengthenCount * 2) / 100f);
                        break;
                    case PanelPropertyEnum.magicArmor:
                        control.magicArmor += equipProperty.propertyValue * ((100 + placementPlayerControlInfo.GetEquipmentColumn(equipment.GetEquipmentEnum()).strengthenCount * 2) / 100f);
                        break;
                    case PanelPropertyEnum.sunderArmor:
                        control.sunderArmor += equipProperty.propertyValue * ((100 + placementPlayerControlInfo.GetEquipmentColumn(equipment.GetEquipmentEnum()).strengthenCount * 2) / 100f);
                        break;
                    case PanelPropertyEnum.sunderMagicArmor:
                        control.sunderMagicArmor += equipProperty.propertyValue * ((100 + placementPlayerControlInfo.GetEquipmentColumn(equipment.GetEquipmentEnum()).strengthenCount * 2) / 100f);
                        break;
                    case PanelPropertyEnum.flee:
                        control.flee += equipProperty.propertyValue;
                        break;
                    case PanelPropertyEnum.critical:
                        control.critical += equipProperty.propertyValue;
                        break;
                    case PanelPropertyEnum.criticalAddition:
                        control.criticalAddition += equipProperty.propertyValue * ((100 + placementPlayerControlInfo.GetEquipmentColumn(equipment.GetEquipmentEnum()).strengthenCount * 2) / 100f);
                        break;
                    case PanelPropertyEnum.cureAddition:
                        control.cureAddition += equipProperty.propertyValue * ((100 + placementPlayerControlInfo.GetEquipmentColumn(equipment.GetEquipmentEnum()).strengthenCount * 2) / 100f);
                        break;
                    case PanelPropertyEnum.criticalHoldout:
                        control.criticalHoldout += equipProperty.propertyValue * ((100 + placementPlayerControlInfo.GetEquipmentColumn(equipment.GetEquipmentEnum()).strengthenCount * 2) / 100f);
                        break;
                }
            }
        }
    }


    /// <summary>
    /// This applies buff multipliers to derived stats. Damage modifiers and status flags are
    /// assigned outright, so they reflect only this buff data, not an accumulation.
    /// </summary>
    public static void CaculateBuffPanel(IPanelData control, PropertyProcessorData propertyProcessorData)
    {
        control.maxHp *= (1 + propertyProcessorData.hpPercentage);
        control.armor *= (1 + propertyProcessorData.armorPercentage);
        control.sunderArmor *= (1 + propertyProcessorData.sunderArmorPercentage);
        control.magicArmor *= (1 + propertyProcessorData.magicArmorPercentage);
        control.sunderMagicArmor *= (1 + propertyProcessorData.sunderMagicArmorPercentage);
        control.cureAddition *= (1 + propertyProcessorData.cureAdditionPercentage);
        control.criticalHoldout *= (1 + propertyProcessorData.criticalHoldOutPercentage);
        // The fixed bonus is applied and floored at 0 before the percentage. Attack 100 with fix
        // -20 and +50% gives 120. A fix of -150 leaves attack at 0 whatever the percentage.
        control.attack = Mathf.Max(0, control.attack + propertyProcessorData.attackFixValue);
        control.magicAttack = Mathf.Max(0, control.magicAttack + propertyProcessorData.magicAttackFixValue);
        control.attack *= (1 + propertyProcessorData.attackPercentage);
        control.magicAttack *= (1 + propertyProcessorData.magicAttackPercentage);
        control.getDemageIncrease = propertyProcessorData.getDemageIncrease;
        control.demageReduce = propertyProcessorData.demageReduce;
        control.isDizzy = propertyProcessorData.isDizzy;
        control.isSilent = propertyProcessorData.isSilent;
        control.isCasting = propertyProcessorData.isCasting;
        // Dizzy or casting units get attack speed and energy recovery set to 0. A later step that
        // adds to these would undo it.
        if(control.isDizzy || control.isCasting)
        {
            control.attackSpeed = 0;
            control.energyRecovery = 0;
        }
    }


    /// <summary>
    /// Each skill raises one derived stat by a fraction of its current value, so the result depends
    /// on the steps already applied.
    /// </summary>
    public static void CaculateSkillPanel(IPanelData control, IPanelPlacementSkill placementSkill)
    {
        switch (placementSkill.GetSkillEnum())
        {
            case PlacementSkillEnum.Hp:
                control.maxHp = control.maxHp + control.maxHp * placementSkill.GetValue();
                break;
            case PlacementSkillEnum.Attack:
                control.attack = control.attack + control.attack * placementSkill.GetValue();
                break;
            case PlacementSkillEnum.MagicAttack:
                control.magicAttack = control.magicAttack + control.magicAttack * placementSkill.GetValue();
                break;
            case PlacementSkillEnum.Armor:
                control.armor = control.armor + control.armor * placementSkill.GetValue();
                break;
            case PlacementSkillEnum.SunderArmor:
                control.sunderArmor = control.sunderArmor + control.sunderArmor * placementSkill.GetValue();
                break;
            case PlacementSkillEnum.MagicArmor:
                control.magicArmor = control.magicArmor + control.magicArmor * placementSkill.GetValue();
                break;
            case PlacementSkillEnum.SunderMagicArmor:
                control.sunderMagicArmor = control.sunderMagicArmor + control.sunderMagicArmor * placementSkill.GetValue();
                break;
            case PlacementSkillEnum.CriticalAddition:
                control.criticalAddition = control.criticalAddition + control.criticalAddition * placementSkill.GetValue();
                break;
            case PlacementSkillEnum.CureAddition:
                control.cureAddition = control.cureAddition + control.cureAddition * placementSkill.GetValue();
                break;
            case PlacementSkillEnum.CriticalHoldout:
                control.criticalHoldout = control.criticalHoldout + control.criticalHoldout * placementSkill.GetValue();
                break;
        }
    }

    /// <summary>
    /// This caps the rate stats. Flee stays below 1 at 0.9 and critical stays within 0..1. Changes
    /// made after this call are not capped.
    /// </summary>
    public static void ClampPanel(IPanelData control)
    {
        control.flee = Mathf.Clamp(control.flee, 0, 0.9f);
        control.energyRecovery = Mathf.Clamp(control.energyRecovery, 0, 100);
        control.critical = Mathf.Clamp(control.critical, 0, 1);
        control.attackSpeed = Mathf.Clamp(control.attackSpeed, 0, 10);
    }

    #endregion

    #region 怪物属性

    private const float EXPECTED_DEMAGE_SECONDS = 23;
    private const float EXPECTED_ATTACK_SECONDS = 25;

    /// <summary>
    /// strength is treated as a wave count. The stage is ceil(strength / wavePerStage), at least 1,
    /// and feeds the expected-level formula; for example, 25 waves at 10 per stage gives stage 3.
    /// playerCount is 1 plus how many of the first three playerCountByStage entries, times
    /// wavePerStage, strength exceeds. Boss waves start after the first five stages: with
    /// wavePerStage 10 and bossWave 10, strength 60 is a boss and 50 is not.
    /// </summary>
    public static void CaculateStrengthPanel(IPanelData control, int strength, EnemyModelConfig enemyModelConfig)
    {
        int baseProperty = GameNumericalFomularUtil.CaculateCharacterExpectLevel(Mathf.Max(1,Mathf.CeilToInt((float)strength / SingletonMono<EnemySpawner>.Instance.stageConfig.wavePerStage)));
        int playerCount = 1 + (strength > (SingletonMono<EnemySpawner>.Instance.stageConfig.wavePerStage * SingletonMono<PlayerSpawner>.Instance.playerConfig.playerCountByStage[0]) ? 1 : 0) + (strength > (SingletonMono<EnemySpawner>.Instance.stageConfig.wavePerStage * SingletonMono<PlayerSpawner>.Instance.playerConfig.playerCountByStage[1]) ? 1 : 0) + (strength > (SingletonMono<EnemySpawner>.Instance.stageConfig.wavePerStage * SingletonMono<PlayerSpawner>.Instance.playerConfig.playerCountByStage[2]) ? 1 : 0);
        bool isBoss = (Mathf.Max(0, strength - SingletonMono<EnemySpawner>.Instance.stageConfig.wavePerStage * 5) % (SingletonMono<EnemySpawner>.Instance.stageConfig.bossWave) == 0) && (Mathf.Max(0, strength - SingletonMono<EnemySpawner>.Instance.stageConfig.wavePerStage * 5) != 0);
        control.vit = baseProperty;
        control.str = baseProperty;
        control.intel = baseProperty;
        control.agi = baseProperty;
        control.luk = baseProperty;
        control.sunderMagicArmor = baseProperty * enemyModelConfig.sunderMagicArmorParam * 2;
        // A boss keeps single HP, while other monsters multiply HP by playerCount.
        control.maxHp = baseProperty * enemyModelConfig.hpParam * HP_MONSTER_PER_VIT * (isBoss? 1 : playerCount); ;
        control.attack = baseProperty * enemyModelConfig.attackParam * ATTACK_STR;
        control.criticalHoldout = baseProperty * enemyModelConfig.criticalHoldoutParam * CRITICAL_HOLDOUT_STR;
        control.magicAttack = baseProperty * enemyModelConfig.magicAttackParam * MAGIC_ATTACK_INTEL;
        control.magicArmor = baseProperty * enemyModelConfig.magicArmorParam * MAGIC_ARMOR_INTEL;
        control.sunderArmor = baseProperty * enemyModelConfig.sunderArmorParam * SUNDER_ARMOR_AGI;
        control.armor = baseProperty * enemyModelConfig.armorParam * ARMOR_AGI;
        control.criticalAddition = baseProperty * enemyModelConfig.criticalAdditionParam * CRITICAL_ADDITION_LUK;
        control.cureAddition = baseProperty * enemyModelConfig.cureAdditionParam * CUR_ADDITION_LUK;
        // The rate stats come straight from the model and are not scaled by level.
        control.attackSpeed = enemyModelConfig.attackSpeed;
        control.flee = enemyModelConfig.flee;
        control.critical = enemyModelConfig.critical;
        control.energyRecovery = enemyModelConfig.energyRecovery;
    }

    public static void ClampMonsterPanel(IPanelData control)
    {
    }

    #endregion

    /// <summary>
    /// Levels 1 to 99 give 0, and 100 to 198 give 1; for example, level 150 gives ceil(1.52) - 1 =
    /// 1. Level 0 gives -1, which scales stats to 90%.
    /// </summary>
    private static int CaculateRebornCount(IPanelData control)
    {
        return Mathf.CeilToInt((float)control.level / 99) - 1;
    }
}
