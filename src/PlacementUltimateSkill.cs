/*
 * Picks and fires one of a unit's ultimate panel skills. Cast narrows the caster's panel skills to
 * UltimatePanelPlacementSkill entries whose remaining cooldown is zero or less. It picks one of
 * them by a weighted random draw on GetCastProb and hands it a new PlacementUltimateSkill as the
 * ISkill carrier. ProcessEffect on that carrier later forwards to the chosen skill, which reads
 * the caster and id through it.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlacementUltimateSkill : BaseSkill
{
    /// <summary>
    /// This field is set only on the carrier instance built in Cast; ProcessEffect and
    /// GetChoosedSkill read it from there.
    /// </summary>
    private UltimatePanelPlacementSkill choosedSkill;
    public PlacementUltimateSkill()
    {
        SetId((int)SkillIdEnum.UltimatePlacement);
        SetTexturePath("FireLowIcon");
    }
    public override void EnemyCast(ControlBase controlBase, int count)
    {
        Cast(controlBase, count);
    }

    public override void Cast(ControlBase controlBase, int count)
    {
        if (controlBase.panelPlacementSkills == null)
            return;

        // A new carrier is built for each cast, so each firing keeps its own caster and chosen
        // skill.
        var normalAttackSkill = new PlacementUltimateSkill();
        normalAttackSkill.SetCaster(controlBase);


        List<UltimatePanelPlacementSkill> ultimatePanelPlacementSkills = new List<UltimatePanelPlacementSkill>();
        for (int i = 0; i < controlBase.panelPlacementSkills.Count; i++)
        {
            var item = controlBase.panelPlacementSkills[i];
            if (item is UltimatePanelPlacementSkill ultimatePlacementSkill)
            {
                ultimatePanelPlacementSkills.Add(ultimatePlacementSkill);
            }
        }

        if (ultimatePanelPlacementSkills.Count == 0)
        {
            return;
        }

        //区分CD和非CD的技能，获得可释放的技能
        List<UltimatePanelPlacementSkill> canCastSkills = new List<UltimatePanelPlacementSkill>();
        for (int i = 0; i < ultimatePanelPlacementSkills.Count; i++)
        {
            var item = ultimatePanelPlacementSkills[i];
            if (item.GetSkillRestCD() <= 0)
            {
                canCastSkills.Add(item);
            }
        }

        if (canCastSkills.Count == 0)
        {
            return;
        }

        //计算释放概率
        float totalProb = 0f;
        List<float> probs = new List<float>();
        for (int i = 0; i < canCastSkills.Count; i++)
        {
            var item = canCastSkills[i];
            totalProb += item.GetCastProb();
            Debug.LogError(item.GetName() + "prob = " + item.GetCastProb());
            // probs holds running totals: weights 2, 3 and 5 give 2, 5 and 10.
            probs.Add(totalProb);
        }

        // Because totalProb is a float, the float overload is used and the result can equal
        // totalProb. A draw of 6.0 passes 2 and 5 and stops at 10, which chooses index 2.
        float targetProb = Random.Range(0, totalProb);
        int choosedIndex = 0;
        //遍历结果
        for(int i = 0; i < probs.Count; i++)
        {
            if (targetProb <= probs[i])
                break;
            else
            {
                choosedIndex++;
            }
        }
        Debug.LogError(canCastSkills.Count + " " + choosedIndex);
        normalAttackSkill.choosedSkill = canCastSkills[choosedIndex];
        if(normalAttackSkill.choosedSkill != null)
        {
            // The chosen skill's Cast receives the carrier, so that skill's Create, GetCaster and
            // Destroy calls all go through the carrier.
            normalAttackSkill.choosedSkill.Cast(controlBase, normalAttackSkill);
        }
    }

    public override void ProcessEffect()
    {
        if(choosedSkill != null)
        {
            choosedSkill.ProcessEffect(this);
        }
    }


    public override UltimatePanelPlacementSkill GetChoosedSkill()
    {
        return choosedSkill;
    }
}
