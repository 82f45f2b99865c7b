/// <summary>
/// Body point of a unit where an effect is spawned.
/// </summary>
public enum ControlSkeletonEnum
{
    Head,
    Body,
    Foot,
    Weapon,
}
