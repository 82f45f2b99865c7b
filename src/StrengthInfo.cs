/// <summary>
/// Pairs an integer strength with an enemy id.
/// </summary>
public class StrengthInfo
{
    public int strength;
    public int enemyId;
}
