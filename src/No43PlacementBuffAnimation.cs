/*
 * Puts the AddExtraPowerTime buff effect on the body into the inherited effect field at start and
 * destroys it at stop, like No77.
 */
using UnityEngine;

public class No43PlacementBuffAnimation : BuffAnimationBase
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
