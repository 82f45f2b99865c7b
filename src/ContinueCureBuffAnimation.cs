/*
 * Spawns the continuous cure effect at the body bone, yet each tick moves it to the head's
 * position and rotation, and stop destroys it. Start must run before any tick, since ticks use the
 * object it creates.
 */
using UnityEngine;

public class ContinueCureBuffAnimation : BuffAnimationBase
{
    private GameObject continueCureEffect;
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);
        continueCureEffect = EffectUtils.TakeEffect(controlBase, ResourceDefine.SkillEffect + "V2/ContinueCureBuffEffect", ControlSkeletonEnum.Body);
    }

    public override void ProcessAnimation()
    {
        continueCureEffect.transform.position = controlBase.headPosition.position;
        continueCureEffect.transform.rotation = controlBase.headPosition.rotation;
    }

    public override void StopAnimation()
    {
        GameObject.Destroy(continueCureEffect);
    }
}
