/// <summary>
/// 玩法位面技能：反击
/// 数值：防御*1，持续5秒
/// </summary>
public class CounterAttackSkill : UltimatePanelPlacementSkill
{
    public override UltimatePanelPlacementSkill CreateSkill()
    {
        return new CounterAttackSkill();
    }

    public override void Cast(ControlBase controlBase, ISkill skill)
    {
        skill.Create();
        // Cooldown starts at the full 10 seconds; ProcessCD lowers it by frame time until it stops
        // at 0.
        skillCD = GetSkillTotalCD();
        SingletonMono<SkillManager>.Instance.AddCDSkill(this);
    }

    public override void ProcessEffect(ISkill skill)
    {
        // Armor scaled by (100 + level)%, e.g. 50 armor at level 20 gives 60.
        var counter = skill.GetCaster().armor * ((100f + GetLevel() * 1f) / 100f) * 1f;
        //buff
        var buff = Singleton<PlacementBuffManager>.Instance.GetBuff(2);
        // The caster buffs itself, and buff 2 lasts 5 seconds.
        ControlBase demageTarget = skill.GetCaster();
        
        BuffUtil.TakeBuff(demageTarget, buff.CreateBuff(demageTarget, EquipmentLevelEnum.White,
            new CounterAttackValueObject { restTime = 5f, counterAttack = counter }));
        skill.Destroy();
    }

    public override float GetSkillTotalCD()
    {
        return 10f;
    }
}
