/*
 * Cast plays a sound and registers the skill; ProcessEffect gives the caster buff 78 with a
 * reduction fraction, then destroys the skill.
 */
using UnityEngine;

/// <summary>
/// 玩法位面技能:降低伤害 
/// 数值：缓解 [(10% * (100 + 战斗位等级 * 3)/100) * (500 + 施法者敏捷) / 500]点所受伤害
/// </summary>
public class DemageDecreaseSkill : UltimatePanelPlacementSkill
{
    public override void Cast(ControlBase controlBase, ISkill skill)
    {
        skill.Create();
        AudioController.Instance.SoundPlay("demage_decrease", 1f);
    }

    public override void ProcessEffect(ISkill skill)
    {
        // Capped at 0.9; e.g. agility 500 at level 10 gives 0.1 × 1.3 × 2 = 0.26.
        var decreaseValue = Mathf.Min(0.9f,
            0.1f * ((100f + GetLevel() * 3) / 100f) * ((500f + skill.GetCaster().agi) / 500f));
        var buff = Singleton<PlacementBuffManager>.Instance.GetBuff(78);
        BuffUtil.TakeBuff(skill.GetCaster(), buff.CreateBuff(skill.GetCaster(), EquipmentLevelEnum.White, decreaseValue));
        skill.Destroy();
    }
}
