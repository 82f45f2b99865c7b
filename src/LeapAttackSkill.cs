/*
 * Damages up to two opposing units, with damage based on the caster's criticalAddition. Like
 * FireBallV2SKill, its Cast only calls Create and sets no cooldown.
 */
using UnityEngine;

public class LeapAttackSkill : UltimatePanelPlacementSkill
{
    public LeapAttackSkill()
    {
    }

    public override UltimatePanelPlacementSkill CreateSkill()
    {
        return new LeapAttackSkill();
    }

    public override void Cast(ControlBase controlBase, ISkill skill)
    {
        skill.Create();
    }

    public override void ProcessEffect(ISkill skill)
    {
        // Example: criticalAddition 200 at level 10 gives 200 × (100 + 13) / 100 = 226 damage per
        // target.
        float curDemage = skill.GetCaster().criticalAddition * ((100 + GetLevel() * 1.3f) / 100f);
        var enemys = SingletonMono<UnitManager>.Instance.GetAgainstUnit(skill.GetCaster());

        if (enemys.Count <= 2)
        {
            for (int i = 0; i < enemys.Count; i++)
            {
                var enemy = enemys[i];
                EffectUtils.TakeEffect(enemy, "SkillEffect/V2/LeapAttack", ControlSkeletonEnum.Body);
                DemageUtil.TakeDemage(enemy, skill.GetCaster(), curDemage, skill.GetId());
            }
        }
        else
        {
            // With three or more opponents, the loop hits indices 1 and 2, so the unit at index 0
            // is not hit.
            for (int i = 1; i < 3; i++)
            {
                var enemy = enemys[i];
                EffectUtils.TakeEffect(enemy, "SkillEffect/V2/LeapAttack", ControlSkeletonEnum.Body);
                DemageUtil.TakeDemage(enemy, skill.GetCaster(), curDemage, skill.GetId());
            }
        }
        skill.Destroy();
    }
}
