/// <summary>
/// Fixed skill ids of the hero's basic attack and ultimate slot (buffs test 24 and 25).
/// </summary>
public enum SkillIdEnum
{
    PlacementAttack = 24,
    UltimatePlacement = 25,
}
