/// <summary>
/// Life-steal buff applied when its owner causes damage. Each processed DemageProcessorData heals
/// the caster by a fixed suckValue, however much damage was dealt. CreateBuff reads the amount and
/// the remaining time from a SuckValueObject passed as extraData.
/// </summary>
public class SuckPlacementBuff : BuffBase {
    private float suckValue;
    public SuckPlacementBuff(ControlBase controlBase = null) : base(controlBase, BuffType.CauseDemage, BuffEffectType.PositiveBuff | BuffEffectType.Suck, BuffCoverType.StandAlone, float.PositiveInfinity) {
    }
    
    private void SetSuckValue(float value) {
        suckValue = value;
    }
    
    public override int GetPriority() {
        return 0;
    }

    public override object ProcessBuffEffect(object data) {
        // This is a direct cast, so data that is not a DemageProcessorData throws
        // InvalidCastException.
        DemageProcessorData demageProcessorData = (DemageProcessorData)data;
        float cureValue = suckValue;
        CureUtil.TakeCure(demageProcessorData.caster, cureValue, 0);
        return data;
    }

    public override System.Type GetAnimationType() {
        return typeof(SuckBuffAnimation);
    }

    public override int GetBuffId() {
        return 4;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null) {
        SuckPlacementBuff buff = new SuckPlacementBuff(controlBase);
        // extraData must be a SuckValueObject; null passes the cast but then throws when restTime
        // is read.
        SuckValueObject suckValueObject = (SuckValueObject)extraData;
        buff.SetBuffLevel(equipmentLevelEnum);
        buff.SetRestTime(suckValueObject.restTime);
        buff.SetSuckValue(suckValueObject.suckValue);
        return buff;
    }
}

/// <summary>
/// Parameters for SuckPlacementBuff: a flat heal per hit and the remaining time.
/// </summary>
public class SuckValueObject {
    public float suckValue;
    public float restTime;
}
