/// <summary>
/// Holds one shared integer constant, 2, that battle code can read.
/// </summary>
public class BattleConstant
{
    public const int REFINE_UPDATE_PERCENTAGE = 2;
}
