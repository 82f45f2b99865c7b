/*
 * Saved state of one owned item, which Equipment reads and changes. It holds the item's refine
 * level, rolled properties, gem slots and the Version its properties were generated under.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class EquipmentInfo
{
    public EquipmentType equipmentType;
    public string equipName;
    public int refineLevel;
    public int maxLevel;
    public List<EquipProperty> propertyList;
    public List<GemstoneInfo> gemstoneInfoList;
    public int Id = -1;
    public int Version;
    /// <summary>
    /// An auto-property, so Unity's field serializer does not store it, though Clone copies it.
    /// </summary>
    public int PlayerWornIndex { get; set; }

    /// <summary>
    /// 装备信息的克隆
    /// </summary>
    /// <returns></returns>
    public EquipmentInfo Clone()
    {
        
        EquipmentInfo equipmentInfo = new EquipmentInfo();
        equipmentInfo.Id = Id;
        equipmentInfo.equipmentType = equipmentType;
        equipmentInfo.equipName = this.equipName;
        equipmentInfo.refineLevel = refineLevel;
        equipmentInfo.maxLevel = maxLevel;
        equipmentInfo.Version = Version;
        equipmentInfo.propertyList = new List<EquipProperty>();
        // Each property is cloned, so edits to the copy's properties leave the original's
        // untouched; propertyList must not be null here.
        for (int i = 0; i < propertyList.Count; i++)
        {
            EquipProperty equipProperty = propertyList[i];
            equipmentInfo.propertyList.Add(equipProperty.Clone());
        }
        equipmentInfo.PlayerWornIndex = this.PlayerWornIndex;
        return equipmentInfo;
    }
}
