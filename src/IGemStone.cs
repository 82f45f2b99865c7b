/// <summary>
/// A gem item.
/// </summary>
public interface IGemStone
{
}
