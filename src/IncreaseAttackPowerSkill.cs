/*
 * Gives one random ally a buff of about five seconds that raises attack power. The buff's size
 * comes from the caster's armor, and the skill has a fixed 10-second cooldown.
 */
using UnityEngine;

public class IncreaseAttackPowerSkill : UltimatePanelPlacementSkill
{
    public IncreaseAttackPowerSkill()
    {
    }

    public override UltimatePanelPlacementSkill CreateSkill()
    {
        return new IncreaseAttackPowerSkill();
    }

    public override void Cast(ControlBase controlBase, ISkill skill)
    {
        skill.Create();
        // The cooldown is set to the full total and this template is registered with SkillManager
        // at cast time, before ProcessEffect runs.
        skillCD = GetSkillTotalCD();
        SingletonMono<SkillManager>.Instance.AddCDSkill(this);
    }

    public override void ProcessEffect(ISkill skill)
    {
        // Example: armor 50 at level 10 gives 50 × 1.10 × 0.2 = 11.
        float val = skill.GetCaster().armor * ((100f + GetLevel() * 1f) / 100f) * 0.2f;
        var teams = SingletonMono<UnitManager>.Instance.GetTeamUnit(skill.GetCaster());
        //随机
        int index = UnityEngine.Random.Range(0, teams.Count);
        var choosed = teams[index];
        BuffUtil.TakeBuff(choosed, Singleton<PlacementBuffManager>.Instance.GetBuff((int)BuffEnum.ATTACK_POWER).CreateBuff(choosed, EquipmentLevelEnum.White, new IncreaseAttackPowerValueObject() { increaseValue = val, restTime = 5.01f }));
        skill.Destroy();
    }

    public override float GetSkillTotalCD()
    {
        return 10f;
    }
}
