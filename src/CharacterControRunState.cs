/// <summary>
/// Run state. On entry it plays animation 0, resets attack speed and clears energy and the casting
/// fields. It switches to Attack as soon as UnitManager reports any opposing unit.
/// </summary>
public class CharacterControRunState : BaseCharacterControState<ControlBase>
{
    public override void OnStateEnter()
    {
        base.OnStateEnter();
        StateReference.Spum?.PlayAnimation(0);
        StateReference.Spum?.ResetAttackSpeed();
        StateReference.energy = 0;
        StateReference.isCasting = false;
        StateReference.castingTime = 0;


    }

    public override void OnStateExit()
    {
        base.OnStateExit();

    }

    protected override void StateBreathe()
    {
        if (SingletonMono<UnitManager>.Instance.GetAgainstUnit(StateReference).Count != 0) {
            StateReference.ChangeCharacterState(CharacterEnum.Attack);
        }
    }
}
