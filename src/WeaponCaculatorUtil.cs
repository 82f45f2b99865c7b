/*
 * Singleton that chooses a weapon calculator by equipment type and lets it write the derived stats
 * into a panel. Equipment that is null or has no info uses the Other calculator.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WeaponCaculatorUtil : Singleton<WeaponCaculatorUtil>
{
    public Dictionary<EquipmentType, BaseWeaponCaculator> WeaponCaculator;

    public WeaponCaculatorUtil()
    {
        InitWeaponCaculator();
    }

    public void CaculateWeaponProperty(IPanelData control, IEquipment equipment)
    {
        // The map is public, so it is rebuilt here if it was cleared.
        if(WeaponCaculator == null)
        {
            InitWeaponCaculator();
        }

        if(equipment == null || equipment.GetEquipmentInfo() == null)
        {
            WeaponCaculator[EquipmentType.Other].CaculateWeaponProperty(control, equipment);
            return ;
        }
        // A type with no entry in InitWeaponCaculator makes the indexer throw
        // KeyNotFoundException.
        WeaponCaculator[equipment.GetEquipmentType()].CaculateWeaponProperty(control, equipment);
    }

    private void InitWeaponCaculator()
    {
        // Dictionary.Add throws on a repeated key, so each type may appear only once.
        WeaponCaculator = new Dictionary<EquipmentType, BaseWeaponCaculator>();
        WeaponCaculator.Add(EquipmentType.Other, new BaseWeaponCaculator());
        WeaponCaculator.Add(EquipmentType.Sword, new SwordCaculator());
        WeaponCaculator.Add(EquipmentType.Dagger, new DaggerCaculator());
        WeaponCaculator.Add(EquipmentType.MagicWand, new MagicWandCaculator());
        WeaponCaculator.Add(EquipmentType.Axe, new AxeCaculator());
        WeaponCaculator.Add(EquipmentType.Hammer, new HammerCaculator());
    }
}
