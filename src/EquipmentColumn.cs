/*
 * Holds the three gem sockets of one equipment slot, plus its strengthen count and slot kind. A
 * new column starts with every socket locked, each holding a fresh GemstoneInfo, and zero
 * strengthening.
 */
using System.Collections.Generic;

[System.Serializable]
public class EquipmentColumn
{
    public List<bool> lockGemstone;
    public List<GemstoneInfo> gemstones;
    public int strengthenCount;
    public EquipmentEnum equipmentEnum;
    public EquipmentColumn(EquipmentEnum equipmentenum)
    {
        this.lockGemstone = new List<bool>() { true, true, true };
        this.gemstones = new List<GemstoneInfo>() { new GemstoneInfo(), new GemstoneInfo(), new GemstoneInfo() };
        this.strengthenCount = 0;
        this.equipmentEnum = equipmentenum;
    }
    public EquipmentColumn Clone()
    {
        // The constructor only supplies the kind; its default lists are replaced by copies sized
        // to this column's current lists, with each gem cloned so the copy shares no GemstoneInfo.
        EquipmentColumn equipmentColumn = new EquipmentColumn(equipmentEnum);
        equipmentColumn.lockGemstone = new List<bool>();
        for(int i = 0; i < lockGemstone.Count; i++)
        {
            var val = lockGemstone[i];
            equipmentColumn.lockGemstone.Add(val);
        }

        equipmentColumn.gemstones = new List<GemstoneInfo>();
        for (int i = 0; i < gemstones.Count; i++)
        {
            var val = gemstones[i];
            equipmentColumn.gemstones.Add(val.Clone());
        }
        equipmentColumn.strengthenCount = strengthenCount;
        equipmentColumn.equipmentEnum = equipmentEnum;
        return equipmentColumn;
    }
}
