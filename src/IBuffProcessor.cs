using System.Collections.Generic;

/// <summary>
/// Passes data through a list of buffs and returns the result.
/// </summary>
public interface IBuffProcessor<T> where T : class
{
    T ProcessBuff(T data, List<IBuff> buffList);
}
