/*
 * Spawns its effect at the foot bone, yet every tick places it at the head position with no
 * rotation; stop destroys it, so start must precede any tick.
 */
using UnityEngine;


public class IncreaseGetDemageBuffAnimation : BuffAnimationBase
{

    private GameObject effectInstance;
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);
        effectInstance= EffectUtils.TakeEffect(controlBase, ResourceDefine.SkillEffect + "V2/IncreaseGetDemageBuffEffect", ControlSkeletonEnum.Foot);
    }

    public override void ProcessAnimation()
    {
        effectInstance.transform.position = controlBase.headPosition.position;
        effectInstance.transform.rotation = Quaternion.identity;
    }

    public override void StopAnimation()
    {
        GameObject.Destroy(effectInstance);
    }
}
