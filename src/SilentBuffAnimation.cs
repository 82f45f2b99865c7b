/*
 * Spawns the silent effect at the head bone, keeps it on the head's position and rotation on each
 * tick and destroys it on stop; start must come before any tick.
 */
using UnityEngine;

public class SilentBuffAnimation : BuffAnimationBase
{
    private GameObject silentEffect;
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);
        silentEffect = EffectUtils.TakeEffect(controlBase, ResourceDefine.SkillEffect + "V2/SlientBuffEffect", ControlSkeletonEnum.Head);

    }

    public override void ProcessAnimation()
    {
        silentEffect.transform.position = controlBase.headPosition.position;
        silentEffect.transform.rotation = controlBase.headPosition.rotation;
    }

    public override void StopAnimation()
    {
        GameObject.Destroy(silentEffect);
    }
}
