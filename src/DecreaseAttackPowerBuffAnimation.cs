/*
 * Spawns the decrease attack power effect at the foot bone, but each tick moves it to the head
 * position with no rotation; stop destroys it, and start must come first.
 */
using UnityEngine;


public class DecreaseAttackPowerBuffAnimation : BuffAnimationBase
{

    private GameObject effectInstance;
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);
        effectInstance = EffectUtils.TakeEffect(controlBase, ResourceDefine.SkillEffect + "V2/DecreaseAttackPowerBuffEffect", ControlSkeletonEnum.Foot);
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
