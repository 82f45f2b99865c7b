/*
 * Applies a five-second WOUND buff whose cureDecreaseValue comes from the caster's attack. Every
 * opponent is hit when there are at most two; otherwise two different random opponents are hit.
 * The cooldown is a fixed 10 seconds, started in Cast.
 */
using System.Collections.Generic;
using UnityEngine;

public class WoundSkill : UltimatePanelPlacementSkill
{
    public WoundSkill()
    {
    }

    public override UltimatePanelPlacementSkill CreateSkill()
    {
        return new WoundSkill();
    }

    public override void Cast(ControlBase controlBase, ISkill skill)
    {
        skill.Create();
        skillCD = GetSkillTotalCD();
        SingletonMono<SkillManager>.Instance.AddCDSkill(this);
    }

    public override void ProcessEffect(ISkill skill)
    {
        // Example: attack 60 at level 10 gives 60 × 1.10 × 0.5 = 33.
        float val = skill.GetCaster().attack * ((100f + GetLevel() * 1f) / 100f) * 0.5f;
        var enemys = SingletonMono<UnitManager>.Instance.GetAgainstUnit(skill.GetCaster());
        //如果敌人当前存活小于3个，则全部命中，否则随机两个命中

        if (enemys.Count <= 2)
        {
            for (int i = 0; i < enemys.Count; i++)
            {
                var item = enemys[i];
                BuffUtil.TakeBuff(item, Singleton<PlacementBuffManager>.Instance.GetBuff((int)BuffEnum.WOUND).CreateBuff(item, EquipmentLevelEnum.White, new WoundValueObject()
                {
                    cureDecreaseValue = val,
                    restTime = 5f,
                }));
            }
        }
        else
        {
            // Holds the distinct enemy indices chosen so far.
            List<int> selected = new List<int>();
            //随机两个
            while(selected.Count < 2)
            {
                // This loop throws away repeated indices and draws again. It runs only with three
                // or more opponents, so two distinct indices always exist and the loop ends.
                int index = Random.Range(0, enemys.Count);
                if (!selected.Contains(index))
                {
                    selected.Add(index);
                }
            }
            for (int i = 0; i < selected.Count; i++)
            {
                var item = enemys[selected[i]];
                BuffUtil.TakeBuff(item, Singleton<PlacementBuffManager>.Instance.GetBuff((int)BuffEnum.WOUND).CreateBuff(item, EquipmentLevelEnum.White, new WoundValueObject()
                {
                    cureDecreaseValue = val,
                    restTime = 5f,
                }));
            }
        }

        // The skill is destroyed in both branches, even when the opposing list is empty.
        skill.Destroy();
    }

    public override float GetSkillTotalCD()
    {
        return 10f;
    }
}
