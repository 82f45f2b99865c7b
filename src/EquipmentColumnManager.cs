/*
 * Scene singleton exposing the EquipmentColumnConfig asset assigned in the inspector.
 */
using UnityEngine;

public class EquipmentColumnManager : SingletonMono<EquipmentColumnManager>
{
    public EquipmentColumnConfig EquipmentColumnConfig;
}
