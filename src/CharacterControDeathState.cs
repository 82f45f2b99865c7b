/*
 * Death state. On entry it resets attack speed, plays animation 2 and calls Death. Each tick it
 * hides the GameObject once the death clip is at least 90% played, or hides it at once when there
 * is no Spum.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

public class CharacterControDeathState : BaseCharacterControState<ControlBase> {
  
    public override void OnStateEnter()
    {
        StateReference.Spum?.ResetAttackSpeed();
        StateReference.Spum?.PlayAnimation(2);
        StateReference.Death();
    }

    protected override void StateBreathe() {
        if (StateReference.Spum != null) {
            var info = StateReference.Spum._anim.GetCurrentAnimatorStateInfo(0);
            if (info.IsName("Base Layer.3_Death") && info.normalizedTime >= 0.9f) {
                StateReference.gameObject.SetActive(false);
            }
        }
        else {
            StateReference.gameObject.SetActive(false);
        }
    }

}
