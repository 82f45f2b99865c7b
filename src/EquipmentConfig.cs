/*
 * Asset listing every equipment definition that Equipment looks up by Id.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "EquipmentConfig", menuName = "EquipmentConfig")]
public class EquipmentConfig : ScriptableObject
{
    public List<EquipmentData> equipmentDatas;
}
