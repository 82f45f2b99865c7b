/// <summary>
/// How a buff stacks with another of the same effect.
/// </summary>
public enum BuffCoverType
{
    StandAlone,
}
