/*
 * Spawns the burn effect at the body when the buff starts, pins it to the body position with no
 * rotation on each tick and destroys it on stop, so start must come first.
 */
using UnityEngine;

public class BurnBuffAnimation : BuffAnimationBase
{
    private GameObject burnEffect;
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);
        burnEffect = EffectUtils.TakeEffect(controlBase, ResourceDefine.SkillEffect + "V2/BurnBuffEffect", ControlSkeletonEnum.Body);
    }

    public override void ProcessAnimation()
    {
        burnEffect.transform.position = controlBase.bodyPosition.position;
        burnEffect.transform.rotation = Quaternion.identity;
    }

    public override void StopAnimation()
    {
        GameObject.Destroy(burnEffect);
    }
}
