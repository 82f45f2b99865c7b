/*
 * Creates no effect of its own; stop destroys whatever the inherited effect field holds.
 */
using UnityEngine;

public class No47PlacementBuffAnimation : BuffAnimationBase
{
    public override void StartAnimation(ControlBase controlBase)
    {
        base.StartAnimation(controlBase);
    }

    public override void StopAnimation()
    {
        GameObject.Destroy(effect);
    }
}
