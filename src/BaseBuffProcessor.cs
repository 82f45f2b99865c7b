/*
 * Chains buff effects: each buff, in list order, rewrites the data, and the final result is
 * returned.
 */
using System.Collections.Generic;


public class BaseBuffProcessor<T> : IBuffProcessor<T> where T:class
{
    public T ProcessBuff(T data, List<IBuff> buffList)
    {
        for (int i = 0; i < buffList.Count; i++)
        {
            data = buffList[i].ProcessBuffEffect(data) as T;
        }
        return data;

    }
}
