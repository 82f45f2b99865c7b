/*
 * Designer-editable asset holding rows that each tie a level, an equipment slot, a player index
 * and an index in the range 0 to 2.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "EquipmentColumnConfig", menuName = "EquipmentColumnConfig")]
public class EquipmentColumnConfig : ScriptableObject
{
    public List<EquipmentColumnData> experienceDatas;
}
[System.Serializable]
public class EquipmentColumnData
{
    public int Level;
    public EquipmentEnum EquipmentEnum;
    public int PlayerIndex;
    [Range(0, 2)]
    public int Index;
}
