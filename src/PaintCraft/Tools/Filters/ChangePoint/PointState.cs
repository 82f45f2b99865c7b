/*
 * Bit flags 1, 2 and 4 mark first, middle or last points and combine with OR.
 */
using PaintCraft.Canvas;
using System;
using UnityEngine;

namespace PaintCraft.Tools.Filters.ChangePoint
{
    [Flags]
    public enum PointState
    {
        FirstPoint = 1,

        MiddlePoints = 2,

        LastPoint = 4
    }     
}
