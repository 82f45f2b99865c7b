/*
 * Strikes one random opposing unit. It plays an effect at the unit's feet, deals damage from the
 * caster's magic attack and makes the unit dizzy for three seconds. The skill has a fixed
 * 10-second cooldown.
 */
using UnityEngine;

public class ThunderSkill : UltimatePanelPlacementSkill
{
    public ThunderSkill()
    {
    }

    public override UltimatePanelPlacementSkill CreateSkill()
    {
        return new ThunderSkill();
    }

    public override void Cast(ControlBase controlBase, ISkill skill)
    {
        skill.Create();
        skillCD = GetSkillTotalCD();
        SingletonMono<SkillManager>.Instance.AddCDSkill(this);
    }

    public override void ProcessEffect(ISkill skill)
    {
        // Example: magicAttack 120 at level 0 gives 120 × 1.0 × 0.75 = 90.
        float curDemage = skill.GetCaster().magicAttack * ((100f + GetLevel() * 1f) / 100f) * 0.75f;
        var enemys = SingletonMono<UnitManager>.Instance.GetAgainstUnit(skill.GetCaster());
        // With no opponents, the skill ends without an effect.
        if (enemys.Count == 0)
        {
            skill.Destroy();
            return;
        }
        int index = UnityEngine.Random.Range(0, enemys.Count);

        var enemy = enemys[index];
        EffectUtils.TakeEffect(enemy, "SkillEffect/V2/Thunder2", ControlSkeletonEnum.Foot);
        DemageUtil.TakeDemage(enemy, skill.GetCaster(), curDemage, skill.GetId());
        // The dizzy buff is applied after the damage call, to the same unit.
        BuffUtil.TakeBuff(enemy, Singleton<PlacementBuffManager>.Instance.GetBuff((int)BuffEnum.DIZZY).CreateBuff(enemy, EquipmentLevelEnum.White, 3f));
        skill.Destroy();
    }

    public override float GetSkillTotalCD()
    {
        return 10f;
    }
}
