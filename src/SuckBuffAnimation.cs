/*
 * Spawns the suck effect at the body, pins it to the body position with no rotation on each tick
 * and destroys it on stop; start must come first.
 */
using UnityEngine;


public class SuckBuffAnimation : BuffAnimationBase
{
    private GameObject suckEffect;
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);
        suckEffect = EffectUtils.TakeEffect(controlBase, ResourceDefine.SkillEffect + "V2/SuckBuffEffect", ControlSkeletonEnum.Body);
    }

    public override void ProcessAnimation()
    {
        suckEffect.transform.position = controlBase.bodyPosition.position;
        suckEffect.transform.rotation = Quaternion.identity;
    }

    public override void StopAnimation()
    {
        GameObject.Destroy(suckEffect);
    }


}
