/*
 * Spawns an effect from the BuffEffect subfolder of the skill effects at the body, keeps it on the
 * body's position and rotation on each tick and destroys it on stop; start must come first.
 */
using UnityEngine;

public class DecreaseDemageBuffAnimation : BuffAnimationBase
{
    private GameObject decreaseBuffEffect;
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);
        decreaseBuffEffect = EffectUtils.TakeEffect(controlBase, ResourceDefine.SkillEffect + "BuffEffect/DecreaseDemage", ControlSkeletonEnum.Body);
    }

    public override void ProcessAnimation()
    {
        decreaseBuffEffect.transform.position = controlBase.bodyPosition.position;
        decreaseBuffEffect.transform.rotation = controlBase.bodyPosition.rotation;
    }

    public override void StopAnimation()
    {
        GameObject.Destroy(decreaseBuffEffect);
    }
}
