/*
 * Gives its owner a chance to set whatever it damages on fire. ProcessBuffEffect gets the outgoing
 * damage record and rolls against prob. On success it builds a burn buff through the placement
 * buff manager and attaches it to the damaged unit, with the attacker as the burn's source.
 * CreateBuff copies burnValue, restTime and prob from an AttackBurnValueObject.
 */
using UnityEngine;

public class AttackBurnBuff : BuffBase
{
    private float prob;
    private float burnValue;

    public AttackBurnBuff(ControlBase effecter = null) : base(
        effecter,
        BuffType.CauseDemage,
        BuffEffectType.PositiveBuff | BuffEffectType.AttackBurn,
        BuffCoverType.StandAlone,
        float.PositiveInfinity
        ) { }

    private void SetBurnValue(float value)
    {
        burnValue = value;
    }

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
        Debug.Log("攻击燃烧敌方");
        DemageProcessorData processorData = (DemageProcessorData)data;
        // Random.Range(0f, 1f) never goes below 0, so a prob of 0 never fires, and a prob of 0.25
        // fires about one hit in four.
        if (UnityEngine.Random.Range(0f, 1f) < prob)
        {
            // Id 8 is what BurnBuff.GetBuffId returns, and BurnValueObject is the type that
            // BurnBuff.CreateBuff casts its extra data to.
            IBuff burnBuff = Singleton<PlacementBuffManager>.Instance
                .GetBuff(8)
                .CreateBuff(processorData.effecter, EquipmentLevelEnum.White, new BurnValueObject()
                {
                    burnValue = burnValue,
                    skillId = 25,
                    caster = processorData.caster,
                    restTime = 3.01f
                });

            BuffUtil.TakeBuff(processorData.effecter, burnBuff);
        }
        return data;
    }

    public override System.Type GetAnimationType()
    {
        return typeof(NoneBuffAnimation);
    }

    public override int GetBuffId()
    {
        return 14;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null)
    {
        AttackBurnBuff attackBurnBuff = new AttackBurnBuff(controlBase);
        // Throws if extraData is null or of another type, before any setter runs.
        AttackBurnValueObject burn = (AttackBurnValueObject)extraData;
        attackBurnBuff.SetBuffLevel(equipmentLevelEnum);
        attackBurnBuff.SetBurnValue(burn.burnValue);
        attackBurnBuff.SetRestTime(burn.restTime);
        attackBurnBuff.SetProb(burn.prob);

        return attackBurnBuff;
    }

    public override string GetBuffDescribe()
    {
        return "攻击有概率燃烧敌方";
    }
}
