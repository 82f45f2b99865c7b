using System.Collections.Generic;

/// <summary>
/// A piece of equipment as the property calculators read it.
/// </summary>
public interface IEquipment
{
    EquipmentInfo GetEquipmentInfo();

    string GetName();

    EquipmentType GetEquipmentType();

    EquipmentEnum GetEquipmentEnum();

    List<EquipProperty> GetEquipProperty();

    int GetVersion();
}
