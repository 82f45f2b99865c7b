/*
 * Sorts equipment in descending order, first by level enum, then by battle score, and finally by
 * hash code so that ties usually get a fixed order.
 */
using System;
using System.Collections.Generic;

public class EquipmentCompare : IComparer<Equipment>
{
    public int Compare(Equipment a, Equipment b)
    {
        int result = 1;

        result = b.GetEquipmentLevelEnum().CompareTo(a.GetEquipmentLevelEnum());
        if (result == 0)
        {
            result = b.GetBattleScore().CompareTo(a.GetBattleScore());
        }
        if (result == 0)
        {
            result = b.GetHashCode().CompareTo(a.GetHashCode());
        }

        return result;
    }
}
