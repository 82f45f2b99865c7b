/// <summary>
/// 玩法位面技能：增加伤害
/// 数值：增加[10% * (100 + 战斗位等级)/100) * (1100 + 施法者力量) / 1100)]点伤害
/// </summary>
public class DemageIncreaseSkill : UltimatePanelPlacementSkill
{
    public override void Cast(ControlBase controlBase, ISkill skill)
    {
        skill.Create();
        AudioController.Instance.SoundPlay("demage_increase", 1f);
    }

    public override void ProcessEffect(ISkill skill)
    {
        // A fraction, not points: e.g. strength 1100 at level 0 gives 0.1 × 1 × 2 = 0.2.
        var increaseValue = 0.1f * ((100f + GetLevel()) / 100f) * ((1100f + skill.GetCaster().str) / 1100f);
        var buff = Singleton<PlacementBuffManager>.Instance.GetBuff(77);
        // Only the caster receives buff 77, and the skill ends right after.
        BuffUtil.TakeBuff(skill.GetCaster(), buff.CreateBuff(skill.GetCaster(), EquipmentLevelEnum.White, increaseValue));
        skill.Destroy();
    }
}
