/*
 * Continuous, non-expiring buff that gives its owner the buff with id 75 from
 * PlacementBuffManager, at White level, after 60 s of accumulated processing time. The alreadyRage
 * flag makes sure the grant happens once, and it stops the timer after that. The buff reports id
 * 20 and shows no animation.
 */
using UnityEngine;

/// <summary>
/// 哥布林小战士
/// 召唤物在场上60秒后，获得75号buff
/// </summary>
public class RagePlacementBuff : BuffBase {
    private float timer;

    private bool alreadyRage;

    public RagePlacementBuff(ControlBase controlBase = null) : base(controlBase, BuffType.Continuous, BuffEffectType.PositiveBuff, BuffCoverType.StandAlone, float.PositiveInfinity) {
        alreadyRage = false;
    }

    public override int GetPriority() {
        return 0;
    }

    public override object ProcessBuffEffect(object data) {
        if (alreadyRage) {
            return data;
        }
        timer += Time.deltaTime;
        // The check is strictly greater than 60. Because timer grows only on frames where the buff
        // is processed, any gap in processing delays the grant.
        if (timer > 60) {
            alreadyRage = true;
            BuffUtil.TakeBuff(controlBase, Singleton<PlacementBuffManager>.Instance.GetBuff(75).CreateBuff(controlBase, EquipmentLevelEnum.White));
        }
        return data;
    }

    public override System.Type GetAnimationType() {
        return typeof(NoneBuffAnimation);
    }

    public override string GetBuffDescribe() {
        return string.Format("攻击力和魔法攻击力提升10倍");
    }
    public override string GetBuffDescribe(EquipmentLevelEnum levelEnum) {
        return string.Format("攻击力和魔法攻击力提升10倍");
    }
    public override int GetBuffId() {
        return 20;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null) {
        RagePlacementBuff buff = new RagePlacementBuff(controlBase);
        buff.SetBuffLevel(equipmentLevelEnum);
        return buff;
    }
}
