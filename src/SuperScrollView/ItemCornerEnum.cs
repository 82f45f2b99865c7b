/*
 * Names the four item corners, numbered 0 to 3 clockwise from bottom-left.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SuperScrollView
{
    public enum ItemCornerEnum
    {
        LeftBottom = 0,
        LeftTop = 1,
        RightTop = 2,
        RightBottom = 3,
    }
}
