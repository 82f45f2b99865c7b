/*
 * Gives its owner a chance to shrug off an incoming hit. For each damage record it receives, it
 * rolls against prob. On success it sets the record's demage to 0 and plays a one-shot
 * invincibility effect on the owner. CreateBuff copies restTime and prob from an
 * IgnoreDemageValueObject.
 */
using UnityEngine;

public class IgnoreDemageBuff : BuffBase
{
    private float prob;

    public IgnoreDemageBuff(ControlBase effecter = null) : base(
        effecter,
        BuffType.GetDemage,
        BuffEffectType.PositiveBuff | BuffEffectType.IgnoreDemage,
        BuffCoverType.StandAlone,
        float.PositiveInfinity
        ) { }

    private void SetProb(float value)
    {
        prob = value;
    }

    public override int GetPriority()
    {
        return 0;
    }

    public override object ProcessBuffEffect(object data)
    {
        DemageProcessorData demageData = (DemageProcessorData)data;

        if (UnityEngine.Random.Range(0f, 1f) < prob)
        {
            Debug.Log("受到攻击无视伤害");
            // The whole hit is zeroed, not reduced: 80 incoming becomes 0, and with a prob of 0.2
            // about one hit in five is ignored.
            demageData.demage = 0;
            EffectUtils.TakeEffect(controlBase, "SkillEffect/V2/InvincibleOnce", ControlSkeletonEnum.Body);
        }

        return data;
    }

    public override System.Type GetAnimationType()
    {
        return typeof(NoneBuffAnimation);
    }

    public override int GetBuffId()
    {
        return 19;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null)
    {
        IgnoreDemageBuff ignoreDemageBuff = new IgnoreDemageBuff(controlBase);
        // A null or mistyped extraData throws at this cast.
        IgnoreDemageValueObject ignoreDemageValue = (IgnoreDemageValueObject)extraData;
        ignoreDemageBuff.SetBuffLevel(equipmentLevelEnum);
        ignoreDemageBuff.SetRestTime(ignoreDemageValue.restTime);
        ignoreDemageBuff.SetProb(ignoreDemageValue.prob);

        return ignoreDemageBuff;
    }

    public override string GetBuffDescribe()
    {
        return "受到攻击有概率无视伤害";
    }
}
