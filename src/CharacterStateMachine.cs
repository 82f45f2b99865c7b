/// <summary>
/// Binds StateMachineBase to ControlBase references keyed by CharacterEnum, and adds nothing else.
/// </summary>
public class CharacterStateMachine : StateMachineBase<ControlBase, CharacterEnum> {
    
}
