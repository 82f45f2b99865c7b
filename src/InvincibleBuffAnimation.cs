/*
 * Spawns the invincible effect at the body, pins it to the body position with no rotation on each
 * tick and destroys it on stop through .gameObject, which for a GameObject is the object itself.
 */
using UnityEngine;

public class InvincibleBuffAnimation : BuffAnimationBase
{
    private GameObject invincibleEffect;
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);
        invincibleEffect = EffectUtils.TakeEffect(controlBase, ResourceDefine.SkillEffect + "V2/Invincible", ControlSkeletonEnum.Body);
    }

    public override void ProcessAnimation()
    {
        invincibleEffect.transform.position = controlBase.bodyPosition.position;
        invincibleEffect.transform.rotation = Quaternion.identity;
    }

    public override void StopAnimation()
    {
        GameObject.Destroy(invincibleEffect.gameObject);
    }
}
