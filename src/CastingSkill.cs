/*
 * Fireball that needs a three-second cast: Cast stores the skill and asks the caster to start
 * casting, with OnCastingComplete as the callback. When casting completes, the callback spawns the
 * projectile at the caster, links it to the skill, calls Create and sends it right at speed 3.
 * ProcessEffect destroys the skill if the caster stopped casting before success. It then hands off
 * to ProcessSkill, which damages enemies only once a unit has been recorded in the effect list.
 */
using System;
using UnityEngine;

public class CastingSkill : UltimatePanelPlacementSkill
{
    string effectPath = string.Empty;
    /// <summary>
    /// Shared between Cast and the completion callback, so a new Cast before completion replaces
    /// the skill the callback will use.
    /// </summary>
    private ISkill currentSkill;
    private bool isCastSuccess;
    private float CAST_TIME = 3f;

    public CastingSkill()
    {
        effectPath = "SkillEffect/FireLowIcon";
    }
    
    public override UltimatePanelPlacementSkill CreateSkill()
    {
        return new CastingSkill();
    }

    public override void Cast(ControlBase controlBase, ISkill skill)
    {
        currentSkill = skill;
        controlBase.StartNeedCastingSkill(CAST_TIME, OnCastingComplete); // 开始 3 秒吟唱
        isCastSuccess = false;
    }

    public override void ProcessEffect(ISkill skill)
    {
        if (!isCastSuccess && skill.GetCaster().isCasting == false)
        {
            Debug.LogError("aaa");
            skill.Destroy();
        }
        ProcessSkill(skill);
    }
    
    private void OnCastingComplete()
    {
        isCastSuccess = true;

        // 3 秒吟唱完成后，执行法术效果
        SkillMono skillMonoPrefab = ResourceManager.Instance.LoadSKill(effectPath);
        // Spawns slightly ahead of and above the caster along its own right and up axes.
        Vector3 spawnPosition = currentSkill.GetCaster().transform.position + 
                                currentSkill.GetCaster().transform.right * 0.01f + 
                                currentSkill.GetCaster().transform.up * 0.1f;

        currentSkill.SetSkillMono(UnityEngine.Object.Instantiate(skillMonoPrefab, spawnPosition, currentSkill.GetCaster().transform.rotation));
        currentSkill.GetSkillMono().SetSkill(currentSkill);
        currentSkill.Create();

        currentSkill.GetSkillMono().GetComponent<Rigidbody>().velocity = currentSkill.GetCaster().transform.right * 3;
        currentSkill.GetSkillMono().GetComponent<SpriteRenderer>().sortingOrder = 
            SingletonMono<BattleUI>.Instance.isShow ? 200 : 0;

        AudioController.Instance.SoundPlay("fireball_cast", 1f);
    }

    private void ProcessSkill(ISkill skill)
    {
        if (skill.GetEffectUnit().Count > 0)
        {
            // Magic attack × (100 + 2 × level)% × 1.5, e.g. 100 magic attack at level 10 gives
            // 180.
            float demage = skill.GetCaster().magicAttack * ((100f + GetLevel() * 2f) / 100f) * 1.5f;
            var unitList = SingletonMono<UnitManager>.Instance.GetAgainstUnit(skill.GetCaster());
            Debug.LogError("PELVEREN Process CastFireBall");
            if (unitList.Count <= 2)
            {
                for (int i = 0; i < unitList.Count; i++)
                {
                    var effectControl = unitList[i];
                    EffectUtils.TakeEffect(effectControl, "SkillEffect/V2/FireBallHit", ControlSkeletonEnum.Head);
                    DemageUtil.TakeDemage(effectControl, skill.GetCaster(), demage, skill.GetId());
                }
            }
            else
            {
                // With more than two enemies only indices 0 and 1 are hit, the first two in list
                // order.
                for (int i = 0; i < 2; i++)
                {
                    var effectControl = unitList[i];
                    EffectUtils.TakeEffect(effectControl, "SkillEffect/V2/FireBallHit", ControlSkeletonEnum.Head);
                    DemageUtil.TakeDemage(effectControl, skill.GetCaster(), demage, skill.GetId());
                }
            }

            AudioController.Instance.SoundPlay("fireball_explosion", 1f);
            skill.Destroy();
        }
    }
}
