/// <summary>
/// Character state machine states.
/// </summary>
public enum CharacterEnum
{
    Run,
    Attack,
    Death,
}
