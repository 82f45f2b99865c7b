/*
 * Shows the add-damage buff visual. StartAnimation spawns a SkillEffect prefab into its own field
 * rather than the inherited effect, ProcessAnimation copies the body's position and rotation onto
 * it, and StopAnimation destroys it.
 */
using UnityEngine;

public class AddDemageBuffAnimation : BuffAnimationBase
{
    GameObject addDemageEffect;
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);

        addDemageEffect = EffectUtils.TakeEffect(controlBase, "SkillEffect/BuffEffect/AddDemage", ControlSkeletonEnum.Body);
    }
    public override void ProcessAnimation()
    {
        // Needs StartAnimation to have run first; before that addDemageEffect is null and this
        // line throws.
        addDemageEffect.transform.position = controlBase.bodyPosition.position;
        addDemageEffect.transform.rotation = controlBase.bodyPosition.rotation;
    }
    public override void StopAnimation()
    {
        GameObject.Destroy(addDemageEffect);
    }

}
