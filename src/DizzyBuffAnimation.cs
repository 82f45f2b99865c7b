/*
 * Spawns the dizzy effect at the head bone, keeps it on the head's position and rotation on each
 * tick and destroys it on stop; start must run before any tick.
 */
using UnityEngine;

public class DizzyBuffAnimation : BuffAnimationBase
{
    private GameObject dizzyEffect;
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);
        dizzyEffect = EffectUtils.TakeEffect(controlBase, ResourceDefine.SkillEffect+"V2/DizzyBuffEffect", ControlSkeletonEnum.Head);
    }

    public override void ProcessAnimation()
    {
        dizzyEffect.transform.position = controlBase.headPosition.position;
        dizzyEffect.transform.rotation = controlBase.headPosition.rotation;
    }

    public override void StopAnimation()
    {
        GameObject.Destroy(dizzyEffect);
    }
}
