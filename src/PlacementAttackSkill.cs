/*
 * Basic attack. Cast builds a fresh instance bound to the given caster, and its ProcessEffect
 * deals the caster's raw attack value to the nearest opposing unit.
 */
using UnityEngine;

public class PlacementAttackSkill : BaseSkill
{
    public PlacementAttackSkill()
    {
        SetId((int)SkillIdEnum.PlacementAttack);
    }

    public override void EnemyCast(ControlBase controlBase, int count)
    {
        // Enemy-controlled units take the same path as other units.
        Cast(controlBase, count);
    }

    public override void Cast(ControlBase controlBase, int count)
    {
        var normalAttackSkill = new PlacementAttackSkill();
        normalAttackSkill.SetCaster(controlBase);
        normalAttackSkill.Create();
    }

    public override void ProcessEffect()
    {
        //1.拿到当前单位的攻击力
        //2.找到距离自己最近的敌方单位
        //3.计算伤害值
        var target = SingletonMono<UnitManager>.Instance.GetNearestAgainst(GetCaster());
        // With no target, the method returns before Destroy, so the instance is not destroyed in
        // this call.
        if (target == null)
        {
            return;
        }

        float damage = GetCaster().attack;
        DemageUtil.TakeDemage(target, GetCaster(), damage, (int)SkillIdEnum.PlacementAttack);
        Destroy();
    }
}
