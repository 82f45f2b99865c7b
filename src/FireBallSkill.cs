/*
 * Fireball projectile: Cast spawns the effect prefab just ahead of the caster and links it to the
 * skill. It then calls Create, sends the projectile right at speed 3 and plays the cast sound.
 * ProcessEffect waits until a unit is in the skill's effect list, then hits only the first one.
 */
using System.Linq;
using UnityEngine;

public class FireBallSkill : UltimatePanelPlacementSkill
{
    string effectPath;
    public FireBallSkill()
    {
        effectPath = "SkillEffect/FireLowIcon";
    }

    public override void Cast(ControlBase controlBase, ISkill skill)
    {
      
        SkillMono skillMonoPrefab = ResourceManager.Instance.LoadSKill(effectPath); 
        Vector3 spawnPosition = skill.GetCaster().transform.position + skill.GetCaster().transform.right * 0.01f + skill.GetCaster().transform.up * 0.1f;
        skill.SetSkillMono(UnityEngine.Object.Instantiate(skillMonoPrefab, spawnPosition,skill.GetCaster().transform.rotation));
        skill.GetSkillMono().SetSkill(skill);
        skill.Create();
        skill.GetSkillMono().GetComponent<Rigidbody>().velocity = skill.GetCaster().transform.right * 3;
        skill.GetSkillMono().GetComponent<SpriteRenderer>().sortingOrder = SingletonMono<BattleUI>.Instance.isShow ? 200 : 0;
        AudioController.Instance.SoundPlay("fireball_cast", 1f);
    }

    public override void ProcessEffect(ISkill skill)
    {
        // Until then the call does nothing, so the skill stays active.
        if (skill.GetEffectUnit().Count > 0)
        {
            var effectControl = skill.GetEffectUnit().First();
            EffectUtils.TakeEffect(effectControl, "SkillEffect/V2/FireBallHit", ControlSkeletonEnum.Head);
            // Magic attack × (100 + 6 × level)%, e.g. 100 at level 10 gives 160.
            var demage = skill.GetCaster().magicAttack * ((100f + GetLevel() * 6) / 100f);
            DemageUtil.TakeDemage(effectControl, skill.GetCaster(), demage, skill.GetId());
            AudioController.Instance.SoundPlay("fireball_explosion", 1f);
            skill.Destroy();
        }
    }
}
