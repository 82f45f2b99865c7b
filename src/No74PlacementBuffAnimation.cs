/*
 * Same as No45: the AddOnceHeal buff effect on the body, held in the inherited effect field until
 * stop destroys it.
 */
using UnityEngine;

public class No74PlacementBuffAnimation : BuffAnimationBase
{
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);
        effect = EffectUtils.TakeEffect(controlBase, ResourceDefine.BuffEffect + "AddOnceHeal", ControlSkeletonEnum.Body);
    }

    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
