/*
 * A channelled skill. Cast starts an 8-second casting on the caster, with OnCastingComplete as the
 * callback. When the casting completes, the callback marks success, creates the skill and plays an
 * effect facing the caster's side. ProcessEffect then deals half of each opposing unit's max HP.
 * If the casting stopped without success, the skill is destroyed instead.
 */
using UnityEngine;

public class RuinSkill : UltimatePanelPlacementSkill
{
    /// <summary>
    /// Holds the carrier from the latest Cast so the callback can use it.
    /// </summary>
    private ISkill currentSkill;
    private bool isCastSuccess;
    private string effectPath = string.Empty;
    private float CAST_TIME = 8f;

    public RuinSkill()
    {
        effectPath = "SkillEffect/V2/Ruin";
    }

    public override UltimatePanelPlacementSkill CreateSkill()
    {
        return new RuinSkill();
    }

    public override void Cast(ControlBase controlBase, ISkill skill)
    {
        currentSkill = skill;
        controlBase.StartNeedCastingSkill(CAST_TIME, OnCastingComplete);
        isCastSuccess = false;
    }

    public override void ProcessEffect(ISkill skill)
    {
        // Damage runs only if the cast has succeeded or the caster is still casting.
        if (!isCastSuccess && !skill.GetCaster().isCasting)
        {
            skill.Destroy();
            return;
        }
        ProcessSkill(skill);
    }

    private void OnCastingComplete()
    {
        isCastSuccess = true;
        currentSkill.Create();
        // The Y rotation is +90 or -90 from the sign of the caster's right.x, which turns the
        // effect toward the caster's facing side.
        ResourceManager.Instance.LoadEffect(effectPath, currentSkill.GetCaster().transform.position, Quaternion.Euler(0, Mathf.Sign(currentSkill.GetCaster().transform.right.x) * 90, 0));
    }

    private void ProcessSkill(ISkill skill)
    {
        var enemys = SingletonMono<UnitManager>.Instance.GetAgainstUnit(skill.GetCaster());
        for (int i = 0; i < enemys.Count; i++)
        {
            var item = enemys[i];
            // Each target loses half of its own maxHp; for example, 1000 max HP takes 500 damage.
            var demage = item.maxHp / 2f;
            DemageUtil.TakeDemage(item, skill.GetCaster(), demage, skill.GetId(), false);
        }

        skill.Destroy();
    }
}
