/*
 * Relays an animation event to the parent ControlBase's normal-attack cast.
 */
using UnityEngine;
using UnityEngine.Playables;

public class PlacementAnimationEvent : MonoBehaviour
{
    public void CastPlacementAttackSkill()
    {
        GetComponentInParent<ControlBase>().CastPlacementAttackSkill();
    }
}
