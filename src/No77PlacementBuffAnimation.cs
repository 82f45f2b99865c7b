/*
 * Same as No43: the AddExtraPowerTime buff effect on the body, held in the inherited effect field
 * until stop destroys it.
 */
using UnityEngine;

public class No77PlacementBuffAnimation : BuffAnimationBase
{
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);
        effect = EffectUtils.TakeEffect(controlBase, ResourceDefine.BuffEffect + "AddExtraPowerTime", ControlSkeletonEnum.Body);
    }

    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
