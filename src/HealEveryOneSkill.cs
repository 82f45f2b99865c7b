/// <summary>
/// 玩法技能：回复全体血量
/// </summary>
public class HealEveryOneSkill : UltimatePanelPlacementSkill
{
    public override void Cast(ControlBase controlBase, ISkill skill)
    {
        skill.Create();
        AudioController.Instance.SoundPlay("cure_evertyone", 1f);
    }

    public override void ProcessEffect(ISkill skill)
    {
        var unitList = SingletonMono<UnitManager>.Instance.GetTeamUnit(skill.GetCaster());
        // 10% of the caster's max HP scaled by (100 + 3 × level)%, e.g. 1000 max HP at level 10
        // heals 130.
        float healValue = 0.1f * skill.GetCaster().maxHp * ((100f + GetLevel() * 3) / 100f);
        // Every team unit gets the same amount, with an effect on its body.
        for (int i = 0; i < unitList.Count; i++)
        {
            var item = unitList[i];
            EffectUtils.TakeEffect(item, "SkillEffect/HealEveryOneSkill", ControlSkeletonEnum.Body);
            CureUtil.TakeCure(item, healValue);
        }

        skill.Destroy();
    }
}
