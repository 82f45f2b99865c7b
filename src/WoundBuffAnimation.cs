/*
 * Spawns the wound effect at the head bone, keeps it on the head's position and rotation on each
 * tick and destroys it on stop; start must come before any tick.
 */
using UnityEngine;

public class WoundBuffAnimation : BuffAnimationBase
{
    private GameObject woundEffect;
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);
        woundEffect= EffectUtils.TakeEffect(controlBase, ResourceDefine.SkillEffect + "V2/WoundBuffEffect", ControlSkeletonEnum.Head);
    }

    public override void ProcessAnimation()
    {
        woundEffect.transform.position = controlBase.headPosition.position;
        woundEffect.transform.rotation = controlBase.headPosition.rotation;
    }

    public override void StopAnimation()
    {
        GameObject.Destroy(woundEffect);
    }
}
