/// <summary>
/// 玩法增益技能：提升回能
/// 数值: 提升所有队友 [10% * (100 + 战斗位等级 * 3)/100) * (500 + 施法者幸运) / 500]点回能
/// </summary>
public class EnergyRecoverySkill : UltimatePanelPlacementSkill
{
    public override void Cast(ControlBase controlBase, ISkill skill)
    {
        skill.Create();
        AudioController.Instance.SoundPlay("energy", 1f);
    }
    
    public override void ProcessEffect(ISkill skill)
    {
        var unitList = SingletonMono<UnitManager>.Instance.GetTeamUnit(skill.GetCaster());
        // Luck-scaled fraction: e.g. luck 500 at level 10 gives 0.1 × 1.3 × 2 = 0.26.
        var increaseValue = 0.1f * ((100 + GetLevel() * 3) / 100f) * ((500 + skill.GetCaster().luk)/500f);
        // Every team unit except the caster gets its own buff 76 instance created for it.
        for (int i = 0; i < unitList.Count; i++)
        {
            var item = unitList[i];
            //施法者不需要获得buff
            if (item == skill.GetCaster())
                continue;
            var buff = Singleton<PlacementBuffManager>.Instance.GetBuff(76);
            BuffUtil.TakeBuff(item, buff.CreateBuff(item, EquipmentLevelEnum.White, increaseValue));
        }
        // Destroy runs once, after all allies are buffed.
        skill.Destroy();
    }
}
