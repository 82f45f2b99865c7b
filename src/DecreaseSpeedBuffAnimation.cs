/*
 * Spawns the decrease speed effect from the BuffEffect subfolder at the foot, keeps it on the
 * foot's position and rotation on each tick and destroys it on stop; start must come first.
 */
using UnityEngine;

public class DecreaseSpeedBuffAnimation : BuffAnimationBase
{
    private GameObject decreaseSpeedEffect;
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);
        decreaseSpeedEffect = EffectUtils.TakeEffect(controlBase, ResourceDefine.SkillEffect + "BuffEffect/DecreaseSpeed", ControlSkeletonEnum.Foot);
    }

    public override void ProcessAnimation()
    {
        decreaseSpeedEffect.transform.position = controlBase.footPosition.position;
        decreaseSpeedEffect.transform.rotation = controlBase.footPosition.rotation;
    }

    public override void StopAnimation()
    {
        GameObject.Destroy(decreaseSpeedEffect);
    }


}
