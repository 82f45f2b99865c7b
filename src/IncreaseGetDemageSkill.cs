/*
 * Puts a GET_DEMAGE_PROB buff of about five seconds on one random opposing unit. The buff's size
 * comes from the caster's criticalAddition. A fixed 10-second cooldown starts when the skill is
 * cast.
 */
using UnityEngine;

public class IncreaseGetDemageSkill : UltimatePanelPlacementSkill
{
    public IncreaseGetDemageSkill()
    {
    }

    public override UltimatePanelPlacementSkill CreateSkill()
    {
        return new IncreaseGetDemageSkill();
    }

    public override void Cast(ControlBase controlBase, ISkill skill)
    {
        skill.Create();
        skillCD = GetSkillTotalCD();
        SingletonMono<SkillManager>.Instance.AddCDSkill(this);
    }

    public override void ProcessEffect(ISkill skill)
    {
        // Example: criticalAddition 30 at level 20 gives 30 × 1.20 × 0.2 = 7.2.
        float val = skill.GetCaster().criticalAddition * ((100f + GetLevel() * 1f) / 100f) * 0.2f;
        var enemys = SingletonMono<UnitManager>.Instance.GetAgainstUnit(skill.GetCaster());
        // With no opposing units, the skill is destroyed before any index into the empty list.
        if (enemys.Count == 0)
        {
            skill.Destroy();
            return;
        }
        //随机
        int index = UnityEngine.Random.Range(0, enemys.Count);
        var choosed = enemys[index];
        BuffUtil.TakeBuff(choosed, Singleton<PlacementBuffManager>.Instance.GetBuff((int)BuffEnum.GET_DEMAGE_PROB).CreateBuff(choosed, EquipmentLevelEnum.White, new IncreaseGetDemageValueObject()
        {
            increaseGetDemageValue = val,
            restTime = 5.01f
        }));
        skill.Destroy();
    }

    public override float GetSkillTotalCD()
    {
        return 10f;
    }
}
