/// <summary>
/// 2号放置召唤物buff
/// 造成伤害+10% 持续0.5秒 （我方普攻和技能都增加10%伤害）
/// </summary>
public class No77PlacementBuff : BuffBase {
    /// <summary>
    /// Extra damage fraction added to getDemageIncrease; only CreateBuff assigns it.
    /// </summary>
    private float value;
    /// <summary>
    /// Continuous positive buff that expires after 0.5 s.
    /// </summary>
    public No77PlacementBuff(ControlBase controlBase = null) : base(controlBase, BuffType.Continuous, BuffEffectType.PositiveBuff, BuffCoverType.StandAlone, 0.5f) {
    }
    public override int GetPriority() {
        return 0;
    }

    public override object ProcessBuffEffect(object data) {
        PropertyProcessorData propertyProcessorData = data as PropertyProcessorData;
        // The value accumulates onto getDemageIncrease, so increases from other buffs on the same
        // data add up; for example, 0.1 and 0.05 give 0.15.
        propertyProcessorData.getDemageIncrease += value;
        return data;
    }

    public override System.Type GetAnimationType() {
        return typeof(No77PlacementBuffAnimation);
    }

    public override string GetBuffDescribe() {
        return string.Format("增加{0}%额外伤害，持续0.5秒", value * 100);
    }

    public override string GetBuffDescribe(EquipmentLevelEnum levelEnum) {
        return string.Format("增加{0}%额外伤害，持续0.5秒", value * 100);
    }

    public override int GetBuffId() {
        return 77;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null) {
        No77PlacementBuff buff = new No77PlacementBuff(controlBase);
        // Precondition: extraData holds a boxed float. Null, or any other boxed type such as a
        // double, makes this cast throw.
        float value = (float)extraData;
        buff.value = value;
        buff.SetBuffLevel(equipmentLevelEnum);
        return buff;
    }
}
