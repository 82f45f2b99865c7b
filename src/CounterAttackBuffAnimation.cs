/*
 * Spawns the counter-attack effect at the body, keeps it at the body position with no rotation on
 * each tick and destroys it on stop.
 */
using UnityEngine;

public class CounterAttackBuffAnimation : BuffAnimationBase
{
    private GameObject counterAttackEffect;
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);
        counterAttackEffect = EffectUtils.TakeEffect(controlBase, ResourceDefine.SkillEffect + "V2/CounterAttackBuffEffect", ControlSkeletonEnum.Body);
    }

    public override void ProcessAnimation()
    {
        counterAttackEffect.transform.position = controlBase.bodyPosition.position;
        counterAttackEffect.transform.rotation = Quaternion.identity;
    }

    public override void StopAnimation()
    {
        // Logs an error when stop finds no effect object, as when start never ran; Destroy is
        // called either way.
        if(counterAttackEffect==null)
        {
            Debug.LogError("XKDDDDD counterAttackEffect is NULL");
        }
        GameObject.Destroy(counterAttackEffect);
    }
}
