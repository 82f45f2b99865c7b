/*
 * Gives its owner a chance to heal its whole team when it casts its ultimate. It acts on a cast
 * record with skill id SkillIdEnum.UltimatePlacement after a successful roll under prob. It asks
 * UnitManager for the owner's team list and heals each unit by cureValue, with a cure effect at
 * that unit's feet. CreateBuff copies cureValue, restTime and prob from a CureChainValueObject.
 */
using System.Collections.Generic;
using UnityEngine;

public class CureChainBuff : BuffBase
{
    private float prob;
    private float cureValue;

    public CureChainBuff(ControlBase effecter = null) : base(
        effecter,
        BuffType.CastSkill,
        BuffEffectType.PositiveBuff | BuffEffectType.CureChain,
        BuffCoverType.StandAlone,
        float.PositiveInfinity
        ) { }

    private void SetCureValue(float value)
    {
        cureValue = value;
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
        CastSkillProcessorData processorData = (CastSkillProcessorData)data;

        if (processorData.skillId == (int)SkillIdEnum.UltimatePlacement && UnityEngine.Random.Range(0f, 1f) < prob)
        {
            Debug.Log("释放法术触发治疗波");
            // Every unit in the returned list gets the same flat cureValue; for example, three
            // allies with cureValue 20 each gain 20. An empty list heals nobody, and whether the
            // owner itself is included is decided by GetTeamUnit.
            List<ControlBase> teamList = SingletonMono<UnitManager>.Instance.GetTeamUnit(controlBase);
            for (int i = 0; i < teamList.Count; i++)
            {
                ControlBase otherControlBase = teamList[i];

                CureUtil.TakeCure(otherControlBase, cureValue);
                EffectUtils.TakeEffect(otherControlBase, "SkillEffect/V2/Cure", ControlSkeletonEnum.Foot);
            }
        }

        return data;
    }

    public override System.Type GetAnimationType()
    {
        return typeof(NoneBuffAnimation);
    }

    public override int GetBuffId()
    {
        return 16;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null)
    {
        CureChainBuff cureChainBuff = new CureChainBuff(controlBase);
        CureChainValueObject cureChainValue = (CureChainValueObject)extraData;
        cureChainBuff.SetBuffLevel(equipmentLevelEnum);
        cureChainBuff.SetCureValue(cureChainValue.cureValue);
        cureChainBuff.SetRestTime(cureChainValue.restTime);
        cureChainBuff.SetProb(cureChainValue.prob);

        return cureChainBuff;
    }

    public override string GetBuffDescribe()
    {
        return "释放法术有概率释放治疗波";
    }
}
