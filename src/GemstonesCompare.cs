/*
 * Sorts gemstones in descending order of composite level, then by descending hash code so that
 * equal levels still get an order.
 */
using System;
using System.Collections.Generic;

public class GemstonesCompare : IComparer<Gemstone>
{
    public int Compare(Gemstone a, Gemstone b)
    {
        var result = 1;

        result = b.GetGemstoneCompLevel().CompareTo(a.GetGemstoneCompLevel());
        if (result == 0)
        {
            result = b.GetHashCode().CompareTo(a.GetHashCode());
        }

        return result;
    }
}
