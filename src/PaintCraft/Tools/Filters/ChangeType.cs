/*
 * Selects which colour channel or HSV component a filter changes.
 */
using UnityEngine;

namespace PaintCraft.Tools.Filters
{
    public enum ChangeType
    {
        Red,

        Green,

        Blue,

        Alpha,

        Hue,

        Saturation,

        Value
    }   
}
