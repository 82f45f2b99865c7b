/// <summary>
/// Silence debuff with an infinite default duration that handles both stat processing and the
/// adding of buffs. During stat processing it marks the unit silent and cancels any cast. When
/// another buff with the same effect flags is being added, it sets its own remaining time to that
/// buff's remaining time plus its own. It then nulls the incoming buff on the BuffProcessorData.
/// </summary>
public class SilentPlacementBuff : BuffBase {
    public SilentPlacementBuff(ControlBase effecter = null) : base(effecter, BuffType.Continuous | BuffType.AddBuff, BuffEffectType.Debuff | BuffEffectType.Silent, BuffCoverType.StandAlone, float.PositiveInfinity) {
    }

    public override int GetPriority() {
        return -3;
    }

    public override object ProcessBuffEffect(object data) {
        if (data is PropertyProcessorData processData) {
            processData.isSilent = true;
            processData.isCasting = false;
        } else if (data is BuffProcessorData processData1) {
            if (processData1.buff == null) {
                return data;
            }
            if (processData1.buff.GetBuffEffectType() == GetBuffEffectType()) {
                IBuff buff = processData1.buff;
                float restTime = GetRestTime();
                SetRestTime(buff.GetRestTime() + restTime);
                processData1.buff = null;
            }
        }

        return data;
    }

    public override System.Type GetAnimationType() {
        return typeof(SilentBuffAnimation);
    }

    public override int GetBuffId() {
        return 6;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null) {
        SilentPlacementBuff buff = new SilentPlacementBuff(controlBase);
        buff.SetBuffLevel(equipmentLevelEnum);
        // extraData must be a boxed float giving the silence duration; that value replaces the
        // infinite default.
        buff.SetRestTime((float)extraData);
        return buff;
    }
}
