/*
 * Gives its owner a chance to refill energy when it casts its ultimate. ProcessBuffEffect receives
 * the cast record and acts only when the skill id is SkillIdEnum.UltimatePlacement and a roll
 * under prob succeeds. It then writes energyValue into the record's immediateEnergy and plays an
 * energy effect at the owner's feet. CreateBuff copies energyValue, restTime and prob from a
 * CastSkillRecoverEnergyValueObject.
 */
using UnityEngine;

public class CastSkillEnergyFixRecoverBuff : BuffBase
{
    private float prob;
    private float energyValue;

    public CastSkillEnergyFixRecoverBuff(ControlBase effecter = null) : base(
        effecter,
        BuffType.CastSkill,
        BuffEffectType.PositiveBuff | BuffEffectType.RecoverEnery,
        BuffCoverType.StandAlone,
        float.PositiveInfinity
        ) { }

    private void SetEnergyValue(float value)
    {
        energyValue = value;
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

        // The skill check comes first, so other casts never consume a random roll. A prob of 0
        // never fires, because Random.Range(0f, 1f) does not go below 0.
        if (processorData.skillId == (int)SkillIdEnum.UltimatePlacement && UnityEngine.Random.Range(0f, 1f) < prob)
        {
            Debug.Log("释放法术恢复能量");
            // This is assignment, not addition, so any value already in immediateEnergy is
            // replaced rather than summed.
            processorData.immediateEnergy = energyValue;
            EffectUtils.TakeEffect(controlBase, "SkillEffect/V2/Energy", ControlSkeletonEnum.Foot);
        }

        return data;
    }

    public override System.Type GetAnimationType()
    {
        return typeof(NoneBuffAnimation);
    }

    public override int GetBuffId()
    {
        return 17;
    }

    public override IBuff CreateBuff(ControlBase controlBase, EquipmentLevelEnum equipmentLevelEnum, object extraData = null)
    {
        CastSkillEnergyFixRecoverBuff castSkillEnergyFixRecoverBuff = new CastSkillEnergyFixRecoverBuff(controlBase);
        CastSkillRecoverEnergyValueObject castSkill = (CastSkillRecoverEnergyValueObject)extraData;
        castSkillEnergyFixRecoverBuff.SetBuffLevel(equipmentLevelEnum);
        castSkillEnergyFixRecoverBuff.SetEnergyValue(castSkill.energyValue);
        castSkillEnergyFixRecoverBuff.SetRestTime(castSkill.restTime);
        castSkillEnergyFixRecoverBuff.SetProb(castSkill.prob);

        return castSkillEnergyFixRecoverBuff;
    }

    public override string GetBuffDescribe()
    {
        return "释放法术有概率恢复能量";
    }
}
