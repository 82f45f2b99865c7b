/// <summary>
/// Attack state for a ControlBase. On entry it plays animation 1 at half the unit's attack speed
/// and zeroes energy. Each tick it advances any running cast and fires OnCastingComplete once
/// castingTimer passes castingTime. It also fills energy by energyRecovery per second and casts the
/// placement ultimate when energy reaches maxEnergy. It returns to Run once UnitManager reports no
/// opposing units.
/// </summary>
public class CharacterControAttackState: BaseCharacterControState<ControlBase>
{
    

    public override void OnStateEnter()
    {
        base.OnStateEnter();
        StateReference.Spum?.PlayAnimation(1);
        StateReference.Spum?.SetAttackSpeed(StateReference.attackSpeed / 2);
        StateReference.energy = 0;
    }

    public override void OnStateExit()
    {
        base.OnStateExit();
       
    }

    protected override void StateBreathe()
    {
      
        // This is reapplied every tick, so changes to attackSpeed show in the animation without
        // re-entering the state.
        StateReference.Spum?.SetAttackSpeed(StateReference.attackSpeed / 2);
        if (StateReference.isCasting)
        {
            StateReference.castingTimer = StateReference.castingTimer + UnityEngine.Time.deltaTime;
            if (StateReference.castingTimer > StateReference.castingTime)
            {
                // The casting fields are reset before the callback runs, so a handler that starts
                // a new cast begins from zero.
                StateReference.castingTime = 0;
                StateReference.castingTimer = 0;
                StateReference.isCasting = false;
                StateReference.OnCastingComplete?.Invoke();
            }
        }
        StateReference.energy = StateReference.energy +  StateReference.energyRecovery * UnityEngine.Time.deltaTime;
        if (StateReference.energy >= StateReference.maxEnergy)
        {
            StateReference.energy = 0;
            StateReference.CastPlacementUltimateSkill();
        }

        if (SingletonMono<UnitManager>.Instance.GetAgainstUnit(StateReference).Count == 0) {
            StateReference.ChangeCharacterState(CharacterEnum.Run);
        }
        
    }
}
