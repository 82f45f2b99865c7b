/// <summary>
/// Kind of a bag item.
/// </summary>
public enum GoodType
{
    Equipment,
    Gemstone,
}
