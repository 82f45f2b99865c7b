/*
 * Identifies UI windows and how each is shown; both enums number their members implicitly from
 * zero.
 */
using UnityEngine;

/// <summary>
/// 窗口类型
/// </summary>
public enum UIWindowType
{
    CharacterWindow,
    PackagePageWindow,
    MapPageWindow,
    BuildEquipmentWindow,
    ShopWindow,
    EquipmentInfoWindow,
    ResetADWindow,
    MaskWindow,
};
/// <summary>
/// 窗口展现模式
/// </summary>
public enum UIShowMode
{
    Standard,
    SingleTask,
    PopUp,
    Stack,
}
