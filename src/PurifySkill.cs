/*
 * Heals and cleanses one ally. The target is a random ally that is dizzy or silent if any exists,
 * otherwise the ally with the lowest HpRate. ClearDebuff ends the target's debuffs by setting
 * their remaining time to zero, and then a heal scaled from the caster's cureAddition is applied.
 * Cast starts a fixed 10-second cooldown.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PurifySkill : UltimatePanelPlacementSkill
{
    public PurifySkill()
    {
    }

    public override UltimatePanelPlacementSkill CreateSkill()
    {
        return new PurifySkill();
    }

    public override void Cast(ControlBase controlBase, ISkill skill)
    {
        skill.Create();
        skillCD = GetSkillTotalCD();
        SingletonMono<SkillManager>.Instance.AddCDSkill(this);
    }

    public override void ProcessEffect(ISkill skill)
    {
        // Example: cureAddition 40 at level 5 gives 40 × 1.05 = 42 healing; the trailing × 1
        // leaves the value unchanged.
        float targetCure = skill.GetCaster().cureAddition * ((100f + GetLevel() * 1f) / 100f) * 1f;

        var teams = SingletonMono<UnitManager>.Instance.GetTeamUnit(skill.GetCaster());

        List<ControlBase> stunningList = new List<ControlBase>();

        for (int i = 0; i < teams.Count; i++)
        {
            var item = teams[i];
            if (item.isDizzy || item.isSilent)
            {
                stunningList.Add(item);
            }
        }

        ControlBase target = null;
        if (stunningList.Count != 0)
        {
            //随机
            int index = Random.Range(0, stunningList.Count);
            target = stunningList[index];
            EffectUtils.TakeEffect(target, "SkillEffect/V2/Purify", ControlSkeletonEnum.Body);
            ClearDebuff(target);
        }
        else
        {
            // The list returned by GetTeamUnit is sorted in place in ascending order, so the first
            // entry has the lowest HpRate.
            teams.Sort(new System.Comparison<ControlBase>((a, b) => { return a.HpRate.CompareTo(b.HpRate); }));
            // FirstOrDefault yields null when the team list is empty.
            target = teams.FirstOrDefault();
            EffectUtils.TakeEffect(target, "SkillEffect/V2/Purify", ControlSkeletonEnum.Body);
            ClearDebuff(target);
        }

        CureUtil.TakeCure(target, targetCure);

        skill.Destroy();
    }

    private void ClearDebuff(ControlBase controlBase)
    {
        var controlBuff = controlBase.GetBuffList();

        for (int i = 0; i < controlBuff.Count; i++)
        {
            var buff = controlBuff[i];
            // This is a flag test: any buff whose effect type includes the Debuff bit is ended,
            // and other buffs are left running.
            if ((buff.GetBuffEffectType() & BuffEffectType.Debuff) != 0)
            {
                buff.SetRestTime(0);
            }
        }
    }

    public override float GetSkillTotalCD()
    {
        return 10f;
    }
}
