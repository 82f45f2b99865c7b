/*
 * Fires a travelling projectile. Cast loads an effect prefab and spawns it just ahead of and above
 * the caster. It links the spawned object to the skill carrier and sends it along the caster's
 * right axis. Once the carrier reports affected units, ProcessEffect damages up to two opposing
 * units from the caster's magic attack, plays the explosion sound and destroys the skill.
 */
using UnityEngine;

internal class FireBallV2SKill : UltimatePanelPlacementSkill
{
    private string effectPath;

    public FireBallV2SKill()
    {
        effectPath = "SkillEffect/FireLowIcon";
    }

    public override UltimatePanelPlacementSkill CreateSkill()
    {
        return new FireBallV2SKill();
    }

    public override void Cast(ControlBase controlBase, ISkill skill)
    {
        var skillMono = ResourceManager.Instance.LoadSKill(effectPath);
        // The spawn point is offset 0.01 along the caster's right axis and 0.1 up, so the
        // projectile starts slightly in front of and above the caster's pivot.
        Vector3 behind = skill.GetCaster().transform.position + skill.GetCaster().transform.right * 0.01f + skill.GetCaster().transform.up * 0.1f;
        skill.SetSkillMono(GameObject.Instantiate(skillMono, behind, skill.GetCaster().transform.rotation));

        skill.GetSkillMono().SetSkill(skill);
        skill.Create();
        // The projectile moves at 3 units per second along the caster's right axis.
        skill.GetSkillMono().GetComponent<Rigidbody>().velocity = skill.GetCaster().transform.right * 3;
       
        // The projectile uses sorting order 200 while the battle UI is shown, otherwise order 0.
        skill.GetSkillMono().GetComponent<SpriteRenderer>().sortingOrder = SingletonMono<BattleUI>.Instance.isShow ? 200 : 0;
        //音效
        AudioController.Instance.SoundPlay("fireball_cast");
    }

    public override void ProcessEffect(ISkill skill)
    {
        // ProcessEffect does nothing until at least one unit is in the effect list, so the skill
        // stays alive until then.
        if (skill.GetEffectUnit().Count > 0)
        {
            // Example: level 10 gives (150 + 20) / 100 = 1.7, so 100 magic attack deals 170 damage
            // to each target.
            float curDemage = skill.GetCaster().magicAttack * ((150f + GetLevel() * 2f) / 100f);

            var enemys = SingletonMono<UnitManager>.Instance.GetAgainstUnit(skill.GetCaster());
            if (enemys.Count <= 2)
            {
                for (int i = 0; i < enemys.Count; i++)
                {
                    var enemy = enemys[i];
                    EffectUtils.TakeEffect(enemy, "SkillEffect/V2/FireBallHit", ControlSkeletonEnum.Head);
                    DemageUtil.TakeDemage(enemy, skill.GetCaster(), curDemage, skill.GetId());
                }
            }
            else
            {
                // With more than two opponents, only the units at indices 0 and 1 are hit.
                for (int i = 0; i < 2; i++)
                {
                    var enemy = enemys[i];
                    EffectUtils.TakeEffect(enemy, "SkillEffect/V2/FireBallHit", ControlSkeletonEnum.Head);
                    DemageUtil.TakeDemage(enemy, skill.GetCaster(), curDemage, skill.GetId());
                }
            }
            //音效
            AudioController.Instance.SoundPlay("fireball_explosion");

            skill.Destroy();
        }
    }
}
