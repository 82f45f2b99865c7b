/*
 * Static definition of one equipment kind, shared by all items with its Id: name, grade, icon,
 * kind, how many properties it rolls and the property pool that rerolls draw from.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EquipmentData
{
    public string name;             //名称
    public int Id;                  //装备编号,唯一
    public EquipmentType equipmentType; //返回装备类型,衣服,头盔,武器,戒指
    public string equipTexture;//图标

    public EquipmentEnum equipmentEnum; //装备名称，连贯的枚举

    public EquipmentLevelEnum equipmentLevelEnum; //枚举，装备等级

    public int propertyCount;//装备属性数
    [HideInInspector]
    public List<PanelPropertyEnum> properties;//装备属性
    public List<EquipProperty> propertiesV2;

    List<EquipProperty> equipPropertyList
    {
        get;
        set;
    }
}
