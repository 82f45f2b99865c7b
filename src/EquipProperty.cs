/*
 * Describes one rolled property on an item: its kind, rarity, current value and the min–max range
 * it is rolled from, plus a lock flag that property rerolls leave untouched.
 */
using System;
using UnityEngine;

[Serializable]
public class EquipProperty
{
    public EquipPropertyRareLevelEnum rareLevel;          //品质
    public PanelPropertyEnum panelPropertyEnum;      //属性枚举
    [HideInInspector]
    public float propertyValue;     //属性具体数值
    public float propertyMinValue;     //属性具体最小数值
    public float propertyMaxValue;     //属性具体最大数值
    /// <summary>
    /// An auto-property, so Unity's field serializer does not store it; Clone copies it by hand.
    /// </summary>
    public bool isLock { get; set; }
    /// <summary>
    /// 装备属性数据的克隆
    /// </summary>
    /// <returns></returns>
    public EquipProperty Clone()
    {
        return new EquipProperty()
        {
            rareLevel = rareLevel,
            panelPropertyEnum = panelPropertyEnum,
            propertyValue = propertyValue,
            propertyMinValue = propertyMinValue,
            propertyMaxValue = propertyMaxValue,
            isLock = isLock
        };
    }
}
