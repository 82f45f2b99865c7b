/// <summary>
/// 1号放置召唤物buff
/// </summary>
public class No76PlacementBuff : BuffBase {
    /// <summary>
    /// Fraction added to energyRecoveryPercentage while the buff lasts; only CreateBuff sets it,
    /// from extraData.
    /// </summary>
    private float value;
    /// <summary>
    /// Continuous positive buff whose rest time is 0.5 s, unlike the non-expiring placement buffs.
    /// </summary>
    public No76PlacementBuff(ControlBase controlBase = null) : base(controlBase, BuffType.Continuous, BuffEffectType.PositiveBuff, BuffCoverType.StandAlone, 0.5f) {
    }

    public override int GetPriority() {
        return 0;
    }

    public override object ProcessBuffEffect(object data) {
        PropertyProcessorData propertyProcessorData = data as PropertyProcessorData;
        // The value is added rather than assigned, so amounts put on the same
        // PropertyProcessorData by other buffs add up; for example, 0.2 and 0.1 give 0.3.
        propertyProcessorData.energyRecoveryPercentage += value;
        return data;
    }

    public override System.Type GetAnimationType() {
        return typeof(No76PlacementBuffAnimation);
    }

    public override string GetBuffDescribe() {
        return string.Format("增加{0}%能量恢复，持续0.5秒", value * 100);
    }
    public override string GetBuffDescribe(EquipmentLevelEnum levelEnum) {
        return string.Format("增加{0}%能量恢复，持续0.5秒", value * 100);
    }
    public override int GetBuffId() {
        return 76;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null) {
        No76PlacementBuff buff = new No76PlacementBuff(controlBase);
        // extraData must be a boxed float. The unboxing cast throws for null or for any other
        // boxed type, including a double.
        float value = (float)extraData;
        buff.value = value;
        buff.SetBuffLevel(equipmentLevelEnum);
        return buff;
    }
}
