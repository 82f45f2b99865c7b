/// <summary>
/// A learned hero skill as the battle and the property calculators use it.
/// </summary>
public interface IPanelPlacementSkill
{
    PlacementSkillEnum GetSkillEnum();

    float GetValue();
}
