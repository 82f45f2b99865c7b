/*
 * An animation whose start, tick and stop all do nothing, skipping the base calls too.
 */
using UnityEngine;

public class NoneBuffAnimation : BuffAnimationBase
{
    public override void StartAnimation(ControlBase controlBase)
    {

    }

    public override void ProcessAnimation()
    {
        
    }

    public override void StopAnimation()
    {
        
    }
}
