/// <summary>
/// 3号召唤物放置buff
/// 敌方的普攻伤害或者技能伤害减少20% （降低我方承受的伤害量）
/// </summary>
public class No78PlacementBuff : BuffBase {
    /// <summary>
    /// Damage reduction fraction, taken from extraData in CreateBuff.
    /// </summary>
    private float value;
    /// <summary>
    /// Continuous positive buff with a 0.5 s rest time.
    /// </summary>
    public No78PlacementBuff(ControlBase controlBase = null) : base(controlBase, BuffType.Continuous, BuffEffectType.PositiveBuff, BuffCoverType.StandAlone, 0.5f) {
    }

    public override int GetPriority() {
        return 0;
    }

    public override object ProcessBuffEffect(object data) {
        PropertyProcessorData propertyProcessorData = data as PropertyProcessorData;
        // The value is added to demageReduce, so reductions from other buffs on the same data add
        // up; for example, 0.2 plus 0.1 gives 0.3.
        propertyProcessorData.demageReduce += value;
        return data;
    }

    public override System.Type GetAnimationType() {
        return typeof(No78PlacementBuffAnimation);
    }

    public override string GetBuffDescribe() {
        return string.Format("增加{0}%伤害免疫，持续2秒", value * 100);
    }

    public override string GetBuffDescribe(EquipmentLevelEnum levelEnum) {
        return string.Format("增加{0}%伤害免疫，持续2秒", value * 100);
    }
    public override int GetBuffId() {
        return 78;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null) {
        No78PlacementBuff buff = new No78PlacementBuff(controlBase);
        // Precondition: extraData holds a boxed float. Null, or any other boxed type, makes the
        // unboxing cast throw.
        float value = (float)extraData;
        buff.value = value;
        buff.SetBuffLevel(equipmentLevelEnum);
        return buff;
    }
}
