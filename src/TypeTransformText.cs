/*
 * Maps equipment enums to Chinese display labels. GetEquipmentType first sets a label from the
 * weapon type, then one from the equipment slot. The slot label replaces the weapon label whenever
 * the slot matches a listed case. GetPlayerProfession derives a class label from an item's weapon
 * type.
 */
using UnityEngine;

public class TypeTransformText:Singleton<TypeTransformText>
{
    public string GetEquipmentType(EquipmentEnum equipmentEnum, EquipmentType equipmentType)
    {
        string text = "";

        switch (equipmentType)
        {
            case EquipmentType.Sword: text = "单手剑";
                break;
            case EquipmentType.Dagger: text = "匕首";
                break;
            case EquipmentType.MagicWand: text = "法杖";
                break;
            case EquipmentType.Axe: text = "单手斧";
                break;
            case EquipmentType.Hammer: text = "战锤";
                break;
            case EquipmentType.Other: break;
        }
        // Example: (Head, Sword) returns the head label, while a slot outside these five cases
        // keeps the Sword label; Other with no matching slot returns an empty string.
        switch (equipmentEnum)
        {
            case EquipmentEnum.Head: text = "头部";
                break;
            case EquipmentEnum.Body: text = "防具";
                break;
            case EquipmentEnum.Shoes: text = "鞋子";
                break;
            case EquipmentEnum.OffHand: text = "副手";
                break;
            case EquipmentEnum.Accessories: text = "首饰";
                break;
        }

        return text;
    }

    public string GetPlayerProfession(EquipmentInfo equipmentInfo)
    {
        string text = "无职业";

        // A null item or Id -1 counts as no item and returns the no-profession label; a weapon
        // type outside the switch also keeps that default.
        if (equipmentInfo == null || equipmentInfo.Id == -1)
        {
            return text;
        }
        switch (equipmentInfo.equipmentType)
        {
            case EquipmentType.Other: text = "无职业";
                break;
            case EquipmentType.Sword: text = "战士";
                break;
            case EquipmentType.Dagger: text = "刺客";
                break;
            case EquipmentType.MagicWand:text = "法师";
                break;
            case EquipmentType.Axe: text = "狂战士";
                break;
            case EquipmentType.Hammer: text = "圣骑士";
                break;
        }

        return text;
    }
}
