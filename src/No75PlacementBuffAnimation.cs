/*
 * Puts the No75BuffEffect resource on the body into the inherited effect field at start and
 * destroys it at stop, with ticks left to the base.
 */
using UnityEngine;

public class No75PlacementBuffAnimation : BuffAnimationBase
{
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);
        effect = EffectUtils.TakeEffect(controlBase, ResourceDefine.BuffEffect+"No75BuffEffect", ControlSkeletonEnum.Body);
    }

    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
