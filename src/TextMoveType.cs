using UnityEngine;

/// <summary>
/// None is 0, so unset text stays in place; values are implicit, so append new directions after
/// RightParabola.
/// </summary>
public enum TextMoveType
{
    /// <summary>
    /// 出现位置不变
    /// </summary>
    None,
    /// <summary>
    /// 上
    /// </summary>
    Up,
    /// <summary>
    /// 下
    /// </summary>
    Down,
    /// <summary>
    /// 左
    /// </summary>
    Left,
    /// <summary>
    /// 右
    /// </summary> 
    Right,
    /// <summary>
    /// 左上
    /// </summary>
    LeftUp,
    /// <summary>
    /// 左下
    /// </summary> 
    LeftDown,
    /// <summary>
    /// 右上
    /// </summary>
    RightUp,
    /// <summary>
    /// 右下
    /// </summary>
    RightDown,
    /// <summary>
    /// 左侧抛物线
    /// </summary>
    LeftParabola,
    /// <summary>
    /// 右侧抛物线
    /// </summary>
    RightParabola
}
