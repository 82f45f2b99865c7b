/*
 * Returns a new list of the buffs whose type flags share any bit with the requested BuffType,
 * ordered from highest to lowest priority, and leaves the input list untouched.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Buff过滤器
/// </summary>
public class BuffFilter
{
    /// <summary>
    /// 过滤指定类型的buff
    /// </summary>
    /// <param name="allbuffList">全部buff列表</param>
    /// <param name="buffType">buff类型</param>
    /// <returns></returns>
    public static List<IBuff> GetEffectBuff(List<IBuff> allbuffList, BuffType buffType)
    {
        List<IBuff> effectBuffList = new List<IBuff>();
        for (int i = 0; i < allbuffList.Count; i++)
        {
            IBuff buff = allbuffList[i];
            // A buff flagged with several types matches if any one of them is requested, and a
            // zero mask matches nothing.
            if ((buff.GetBuffType() & buffType) != 0)
            {
                effectBuffList.Add(buff);
            }
        }

        effectBuffList = SortEffectBuff(effectBuffList);

        return effectBuffList;
    }

    private static List<IBuff> SortEffectBuff(List<IBuff> effectBuffList)
    {
        // OrderByDescending is stable, so equal priorities keep their input order.
        effectBuffList = effectBuffList.OrderByDescending((item) => { return item.GetPriority(); }).ToList();

        return effectBuffList;
    }
}
