/*
 * Makes one random ally invincible for five seconds. The cooldown starts at cast time and shrinks
 * as the skill's level rises.
 */
using UnityEngine;

public class InvincibleSkill : UltimatePanelPlacementSkill
{
    public InvincibleSkill()
    {
    }

    public override UltimatePanelPlacementSkill CreateSkill()
    {
        return new InvincibleSkill();
    }

    public override void Cast(ControlBase controlBase, ISkill skill)
    {
        skill.Create();
        skillCD = GetSkillTotalCD();
        SingletonMono<SkillManager>.Instance.AddCDSkill(this);
    }

    public override void ProcessEffect(ISkill skill)
    {
        var teams = SingletonMono<UnitManager>.Instance.GetTeamUnit(skill.GetCaster());
        //随机
        int index = UnityEngine.Random.Range(0, teams.Count);

        var choosed = teams[index];
        BuffUtil.TakeBuff(choosed, Singleton<PlacementBuffManager>.Instance.GetBuff((int)BuffEnum.INVINCIBLE).CreateBuff(choosed, EquipmentLevelEnum.White, 5f));

        skill.Destroy();
    }

    public override float GetSkillTotalCD()
    {
        // The cooldown drops 0.1 s per level from 25 s and is floored at 5 s: level 50 gives 20 s,
        // and level 200 or higher gives 5 s.
        return Mathf.Max(5f, 25f + -0.1f * GetLevel());
    }
}
