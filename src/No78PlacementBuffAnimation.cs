/*
 * Same as No42: its BuffEffect resource on the body, held in the inherited effect field until stop
 * destroys it.
 */
using UnityEngine;

public class No78PlacementBuffAnimation : BuffAnimationBase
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
