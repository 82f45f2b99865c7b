/*
 * Silences one random opposing unit for five seconds. The cooldown starts at cast time and falls
 * as the skill's level rises.
 */
using UnityEngine;

public class SilentSkill : UltimatePanelPlacementSkill
{
    public SilentSkill()
    {
    }

    public override UltimatePanelPlacementSkill CreateSkill()
    {
        return new SilentSkill();
    }

    public override void Cast(ControlBase controlBase, ISkill skill)
    {
        skill.Create();
        skillCD = GetSkillTotalCD();
        SingletonMono<SkillManager>.Instance.AddCDSkill(this);
    }

    public override void ProcessEffect(ISkill skill)
    {
        var enemys = SingletonMono<UnitManager>.Instance.GetAgainstUnit(skill.GetCaster());
        // With no opponents, the skill is destroyed without applying a buff.
        if (enemys.Count == 0)
        {
            skill.Destroy();
            return;
        }
        //随机
        int index = UnityEngine.Random.Range(0, enemys.Count);
        var choosed = enemys[index];
        BuffUtil.TakeBuff(choosed, Singleton<PlacementBuffManager>.Instance.GetBuff((int)BuffEnum.SILENT).CreateBuff(choosed, EquipmentLevelEnum.White, 5f));
        skill.Destroy();
    }

    public override float GetSkillTotalCD()
    {
        // Uses the same curve as InvincibleSkill: 25 s minus 0.1 s per level, floored at 5 s; for
        // example, level 100 gives 15 s.
        return Mathf.Max(5f, 25f + -0.1f * GetLevel());
    }
}
