/*
 * Start, tick and stop are all empty, skipping the base calls entirely.
 */
using UnityEngine;

public class No64PlacementBuffAnimation : BuffAnimationBase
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
