/// <summary>
/// Rarity of one equipment property.
/// </summary>
public enum EquipPropertyRareLevelEnum
{
    normal,
    common,
    rare,
    veryrare,
}
