/*
 * Holds the skill registries and the per-frame skill state. Init registers two ISkill objects by
 * the ID each reports and 18 ultimate skills by enum. Each Update ticks the active effect skills,
 * then the cooling-down ultimates, and drops an ultimate once its remaining cooldown reaches zero.
 * RemoveAllUsedSkill destroys the effects and empties both lists; Release also empties the
 * registries, which lets Init run again.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillManager : SingletonMono<SkillManager>
{
    public System.Action OnClearSkillEffect;
    // Old combo skill bar events (SkillComboItem): skill id and count, combo progress, combo reset.
    public System.Action<int, int> OnSkillCanCast;
    public System.Action<KeyValuePair<int, int>> OnComboSuccess;
    public System.Action OnComboClear;
    /// <summary>
    /// GetSkill indexes this directly, so an unregistered ID throws KeyNotFoundException.
    /// </summary>
    Dictionary<int, ISkill> skillDic = new Dictionary<int, ISkill>();
    Dictionary<PlacementSkillEnum, UltimatePanelPlacementSkill> ultimatePlacementSkill = new Dictionary<PlacementSkillEnum, UltimatePanelPlacementSkill>();
    List<UltimatePanelPlacementSkill> CDingSkill = new List<UltimatePanelPlacementSkill>();
    /// <summary>
    /// Scratch list reused every frame, so finished cooldowns are removed after the loop instead of
    /// while CDingSkill is being walked.
    /// </summary>
    List<UltimatePanelPlacementSkill> tobeRemoveCDingSkill = new List<UltimatePanelPlacementSkill>();

    /// <summary>
    /// Entries are null-checked before use, since AddEffectkill accepts null.
    /// </summary>
    List<ISkill> EffectSkill = new List<ISkill>();
    /// <summary>
    /// Dictionary.Add throws on duplicate keys, so calling Init twice without Release throws an
    /// ArgumentException. Release clears the ultimate table as well.
    /// </summary>
    public void Init()
    {
        Debug.Log("Init");
       
        var list = new List<ISkill>() {
            new PlacementAttackSkill(),
            new PlacementUltimateSkill()
        };
        foreach(var skill in list)
        {
            skillDic.Add(skill.GetId(), skill);
        }
        ultimatePlacementSkill.Add(PlacementSkillEnum.FireBall, new FireBallV2SKill());
        ultimatePlacementSkill.Add(PlacementSkillEnum.Assassinate, new AssassinateSkill());
        ultimatePlacementSkill.Add(PlacementSkillEnum.LeapAttack, new LeapAttackSkill());
        ultimatePlacementSkill.Add(PlacementSkillEnum.Thunder, new ThunderSkill());
        ultimatePlacementSkill.Add(PlacementSkillEnum.Purify, new PurifySkill());
        ultimatePlacementSkill.Add(PlacementSkillEnum.CounterAttack, new CounterAttackSkill());
        ultimatePlacementSkill.Add(PlacementSkillEnum.Invincible, new InvincibleSkill());
        ultimatePlacementSkill.Add(PlacementSkillEnum.Suck, new SuckSkill());
        ultimatePlacementSkill.Add(PlacementSkillEnum.Wound, new WoundSkill());
        ultimatePlacementSkill.Add(PlacementSkillEnum.Silent, new SilentSkill());
        ultimatePlacementSkill.Add(PlacementSkillEnum.Cure, new CureSkill());
        ultimatePlacementSkill.Add(PlacementSkillEnum.ContinueCure, new ContinueCureSkill());
        ultimatePlacementSkill.Add(PlacementSkillEnum.Burn, new BurnSkill());
        ultimatePlacementSkill.Add(PlacementSkillEnum.IncreaseAttackPower, new IncreaseAttackPowerSkill());
        ultimatePlacementSkill.Add(PlacementSkillEnum.DecreaseAttackPower, new DecreaseAttackPowerSkill());
        ultimatePlacementSkill.Add(PlacementSkillEnum.DecreaseGetDemage, new DecreaseGetDemageSkill());
        ultimatePlacementSkill.Add(PlacementSkillEnum.IncreaseGetDemage, new IncreaseGetDemageSkill());
        ultimatePlacementSkill.Add(PlacementSkillEnum.Ruin, new RuinSkill());
    }

    public void Release()
    {
        // Runs before the registries are cleared.
        RemoveAllUsedSkill();
        skillDic.Clear();
        ultimatePlacementSkill.Clear();
    }

    public void Update()
    {
        ProcessEffectSkill();
    }
    public UltimatePanelPlacementSkill GetUltimateSkill(PlacementSkillEnum placementSkillEnum)
    {
        // Throws KeyNotFoundException for an enum value not registered, for example before Init or
        // after Release.
        return ultimatePlacementSkill[placementSkillEnum];
    }
    public ISkill GetSkill(int skillId)
    {

        return skillDic[skillId];
    }
    public void FreeCast(int skillId,ControlBase control)
    {
        // Always passes the constant 3 as the second Cast argument, whatever the caller.
        GetSkill(skillId).Cast(control,3);
    }
    void ProcessEffectSkill()
    {
        // Count is re-read on each pass, so a skill added during ProcessEffect is processed this
        // same frame; a removal during the loop shifts later entries down one index.
        for(int i = 0; i < EffectSkill.Count; i ++)
        {
            if (EffectSkill[i] != null)
            {
                EffectSkill[i].ProcessEffect();
            }
        }
        for (int i = 0; i < CDingSkill.Count; i++)
        {
            var ultimate = CDingSkill[i];
            ultimate.ProcessCD();
            // Uses <= so a cooldown that overshoots below zero still ends.
            if (ultimate.GetSkillRestCD() <= 0f)
            {
                tobeRemoveCDingSkill.Add(ultimate);
            }
        }
        for (int i = 0; i < tobeRemoveCDingSkill.Count; i++)
        {
            var ultimate = tobeRemoveCDingSkill[i];
            CDingSkill.Remove(ultimate);
        }
        tobeRemoveCDingSkill.Clear();
    }

    public void RemoveAllUsedSkill()
    {
        // Walking from the end means an entry that removes itself during Destroy does not shift
        // the entries still to be visited.
        for (int i = EffectSkill.Count - 1; i >=0 ; i--)
        {
            if (EffectSkill[i] != null)
            {
               EffectSkill[i].Destroy();
            }
        }
        EffectSkill.Clear();
        CDingSkill.Clear();
        OnClearSkillEffect?.Invoke();
    }

    public void RemoveEffectSkill(ISkill skill)
    {
        // List.Remove drops only the first match and does nothing if the skill is absent.
        EffectSkill.Remove(skill);
    }

    public void AddEffectkill(ISkill skill)
    {
        EffectSkill.Add(skill);
    }

    public void AddCDSkill(UltimatePanelPlacementSkill ultimatePanelPlacementSkill)
    {
        // No duplicate check: a skill added twice gets ProcessCD twice per frame.
        CDingSkill.Add(ultimatePanelPlacementSkill);
    }
}
