#region Using Directives
using UnityEngine;
#endregion

/// <summary>
/// Plain data for one item in the bag list.
/// </summary>
public class GoodsInfo
{
    /// <summary>
    /// 物品类型
    /// </summary>
    public GoodType GoodType;
    /// <summary>
    /// 物品名称
    /// </summary>
    public string Name;
    /// <summary>
    /// 物品图片
    /// </summary>
    public Texture2D Sprite;
    /// <summary>
    /// 是否佩戴
    /// </summary>
    public bool IsWorn = false;
}
