/*
 * Base for buff visuals: StartAnimation stores the target, subclasses put a spawned object in
 * effect, and ProcessAnimation keeps it on the body position with zero local rotation, skipping
 * when effect is null.
 */
using UnityEngine;

public abstract class BuffAnimationBase : IBuffAnimation
{
    protected GameObject effect;

    protected ControlBase controlBase;

    public abstract void StopAnimation();

    public virtual void StartAnimation(ControlBase controlBase)
    {
        this.controlBase = controlBase;
    }

    public virtual void ProcessAnimation()
    {
        if (effect != null)
        {
            effect.transform.position = controlBase.bodyPosition.position;
            effect.transform.localEulerAngles = Vector3.zero;
        }
    }
}
