/*
 * Gives the caster itself a five-second SUCK buff whose size comes from its attack. The skill has
 * a fixed 10-second cooldown that starts when it is cast.
 */
using UnityEngine;

public class SuckSkill : UltimatePanelPlacementSkill
{
    public SuckSkill()
    {
    }

    public override UltimatePanelPlacementSkill CreateSkill()
    {
        return new SuckSkill();
    }

    public override void Cast(ControlBase controlBase, ISkill skill)
    {
        skill.Create();
        skillCD = GetSkillTotalCD();
        SingletonMono<SkillManager>.Instance.AddCDSkill(this);
    }

    public override void ProcessEffect(ISkill skill)
    {
        // Example: attack 80 at level 25 gives 80 × 1.25 × 0.5 = 50.
        float val = skill.GetCaster().attack * ((100f + GetLevel() * 1f) / 100f) * 0.5f;
        var ct = skill.GetCaster();
        BuffUtil.TakeBuff(ct, Singleton<PlacementBuffManager>.Instance.GetBuff((int)BuffEnum.SUCK).CreateBuff(ct, EquipmentLevelEnum.White, new SuckValueObject() { suckValue = val, restTime = 5f }));
        skill.Destroy();
    }

    public override float GetSkillTotalCD()
    {
        return 10f;
    }
}
