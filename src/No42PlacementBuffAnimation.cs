/*
 * Puts its BuffEffect resource on the body into the inherited effect field at start and destroys
 * it at stop, just as No78 does.
 */
using UnityEngine;

public class No42PlacementBuffAnimation : BuffAnimationBase
{
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);
        effect = EffectUtils.TakeEffect(controlBase, ResourceDefine.BuffEffect + "mianyi", ControlSkeletonEnum.Body);
    }

    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
