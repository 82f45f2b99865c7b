/*
 * Same as No46: the AddOnceMP buff effect on the body, held in the inherited effect field until
 * stop destroys it.
 */
using UnityEngine;

public class No54PlacementBuffAnimation : BuffAnimationBase
{
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);
        effect = EffectUtils.TakeEffect(controlBase, ResourceDefine.BuffEffect + "AddOnceMP", ControlSkeletonEnum.Body);
    }

    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
