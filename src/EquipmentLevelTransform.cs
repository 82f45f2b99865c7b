/*
 * Maps each equipment level grade to its display name for the UI. Six grades, White through Red,
 * have names. Any grade without a case returns an empty string, so callers never receive null.
 */
using UnityEngine;

public class EquipmentLevelTransform : Singleton<EquipmentLevelTransform>
{
    public string EquipmentLevelName(EquipmentLevelEnum equipmentLevelEnum)
    {
        string name = string.Empty;
        switch (equipmentLevelEnum)
        {
            case EquipmentLevelEnum.White:
                name = "普通";
                break;
            case EquipmentLevelEnum.Green:
                name = "高级";
                break;
            case EquipmentLevelEnum.Blue:
                name = "稀有";
                break;
            case EquipmentLevelEnum.Purple:
                name = "勇者";
                break;
            case EquipmentLevelEnum.Orange:
                name = "传说";
                break;
            case EquipmentLevelEnum.Red:
                name = "史诗";
                break;
        }
        return name;
    }
}
