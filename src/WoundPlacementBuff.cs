/*
 * Heal-reduction debuff applied to incoming cures. It subtracts a flat cureDecreaseValue from each
 * CureProcessorData value and never lets the result fall below zero. Its parameters come from a
 * WoundValueObject passed as extraData, and its priority is -1.
 */
using System;
using UnityEngine;

public class WoundPlacementBuff : BuffBase {
    private float cureDecreaseValue;
    public WoundPlacementBuff(ControlBase controlBase = null) : base(controlBase, BuffType.TakeCure, BuffEffectType.Debuff | BuffEffectType.Wound, BuffCoverType.StandAlone, float.PositiveInfinity) {
    }

    public override int GetPriority() {
        return -1;
    }

    public void SetCureDecreaseValue(float value) {
        cureDecreaseValue = value;
    }

    public override object ProcessBuffEffect(object data) {
        CureProcessorData cureProcessorData = (CureProcessorData)data;
        // For example, with a decrease of 20, a heal of 50 becomes 30, and a heal of 15 becomes 0
        // rather than -5. percentageValue is left untouched.
        cureProcessorData.value = Math.Max(0f, cureProcessorData.value - cureDecreaseValue);
        return data;
    }

    public override System.Type GetAnimationType() {
        return typeof(WoundBuffAnimation);
    }

    public override int GetBuffId() {
        return 5;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null) {
        WoundPlacementBuff buff = new WoundPlacementBuff(controlBase);
        WoundValueObject woundValueObject = (WoundValueObject)extraData;
        buff.SetBuffLevel(equipmentLevelEnum);
        buff.SetCureDecreaseValue(woundValueObject.cureDecreaseValue);
        buff.SetRestTime(woundValueObject.restTime);
        return buff;
    }
}

/// <summary>
/// Parameters for WoundPlacementBuff: a flat heal reduction and the remaining time.
/// </summary>
public class WoundValueObject {
    public float cureDecreaseValue;
    public float restTime;
}
