/*
 * Adds splash damage to the owner's outgoing hits. When a hit comes from skill Active_Id3, the
 * same damage amount is dealt, through DemageUtil.TakeDemage and with the same caster, to every
 * unit in the UnitManager's player list except the one originally hit. The original hit's data is
 * returned unchanged.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 当普通攻击造成伤害时，造成100%溅射效果
/// </summary>
public class No70PlacementBuff : BuffBase {
    /// <summary>
    /// CauseDemage trigger with infinite duration; its level is stored but never read.
    /// </summary>
    public No70PlacementBuff(ControlBase controlBase = null) : base(controlBase, BuffType.CauseDemage, BuffEffectType.PositiveBuff, BuffCoverType.StandAlone, float.PositiveInfinity) {

    }

    public override int GetPriority() {
        return 0;
    }

    public override object ProcessBuffEffect(object data) {

        // data must be a DemageProcessorData.
        DemageProcessorData demageData = data as DemageProcessorData;

        // Only hits tagged Active_Id3 splash; any other skill id returns at once.
        if (demageData.skillId == (int)SkillType.Active_Id3) {

            // Targets come from GetPlayerList, and the list is walked by index.
            List<ControlBase> controlBaseList = SingletonMono<UnitManager>.Instance.GetPlayerList();
            for (int i = 0; i < controlBaseList.Count; i++) {
                ControlBase aoeControlBase = controlBaseList[i];
                // Compared by reference, so only the unit already hit is skipped. With four units
                // listed and one of them hit, three take splash damage.
                if (demageData.effecter != aoeControlBase) {
                    // The splash uses the full damage value (100%) and passes the skill id
                    // Active_Id3 along with a true flag.
                    DemageUtil.TakeDemage(aoeControlBase, demageData.caster, demageData.demage, (int)SkillType.Active_Id3, true);
                }
            }
        }

        return data;
    }

    public override Type GetAnimationType() {
        return typeof(No70PlacementBuffAnimation);
    }

    public override string GetBuffDescribe() {
        // The text is fixed, because the effect does not depend on level.
        return $"当普通攻击造成伤害时，造成100%溅射效果";
    }

    public override string GetBuffDescribe(EquipmentLevelEnum levelEnum) {
        return $"当普通攻击造成伤害时，造成100%溅射效果";
    }

    public override int GetBuffId() {
        return 70;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null) {
        // The level is set for consistency with the other buffs, but it has no effect here.
        No70PlacementBuff buff = new No70PlacementBuff(controlBase);
        buff.SetBuffLevel(equipmentLevelEnum);
        return buff;
    }
}
