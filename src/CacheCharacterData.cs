/*
 * Adds five extra attribute values on top of those the player-control info provides. It reruns the
 * same calculator sequence as CharacterData and inserts the extra values right after the
 * player-control step, so every equipment, skill, gemstone and clamp step that follows runs on the
 * raised attributes. Assigning a new value has no effect until Refresh runs again, because nothing
 * recalculates on assignment.
 */
using UnityEngine;

public class CacheCharacterData : CharacterData
{
    public int baseVit { get; set; }
    public int baseAgi { get; set; }
    public int baseLuk { get; set; }
    public int baseIntel { get; set; }
    public int baseStr { get; set; }

    /// <summary>
    /// The base constructor calls Refresh, which runs the overriding CaculateProperty before this
    /// body executes. At that point the five fields still hold their default of 0, so these
    /// assignments do not change the first result.
    /// </summary>
    public CacheCharacterData(PlacementPlayerControlInfo placementPlayerControlInfo) : base(placementPlayerControlInfo)
    {
        baseVit = 0;
        baseAgi = 0;
        baseLuk = 0;
        baseIntel = 0;
        baseStr = 0;
    }

    /// <summary>
    /// This does not call the base version, so any change to the step sequence in CharacterData has
    /// to be repeated here to keep the two calculations in line.
    /// </summary>
    protected override void CaculateProperty()
    {
        PanelPropertyCaculatorUtil.CaculatePlayerControlProperty(this, placementPlayerControlInfo);
        // The values are added after the player-control step and before the equipment, skill and
        // gemstone steps. With baseVit 3 and a player-control step that leaves vit at 10, every
        // following step sees vit 13.
        vit += baseVit;
        agi += baseAgi;
        luk += baseLuk;
        intel += baseIntel;
        str += baseStr;
        PanelPropertyCaculatorUtil.CaculateEquipmentProperty(this, headEquipment, placementPlayerControlInfo);
        PanelPropertyCaculatorUtil.CaculateEquipmentProperty(this, bodyEquipment, placementPlayerControlInfo);
        PanelPropertyCaculatorUtil.CaculateEquipmentProperty(this, weaponEquipment, placementPlayerControlInfo);
        PanelPropertyCaculatorUtil.CaculateEquipmentProperty(this, offHandWeaponEquipment, placementPlayerControlInfo);
        PanelPropertyCaculatorUtil.CaculateEquipmentProperty(this, shoesEquipment, placementPlayerControlInfo);
        PanelPropertyCaculatorUtil.CaculateEquipmentProperty(this, accessoriesEquipment, placementPlayerControlInfo);

        for (int i = 0; i < panelPlacementSkills.Count; i++)
        {
            IPanelPlacementSkill panelPlacementSkill = panelPlacementSkills[i];
            PanelPropertyCaculatorUtil.CaculateSkillProperty(this, panelPlacementSkill);
        }

        PanelPropertyCaculatorUtil.CaculatePlayerPanel(this, weaponEquipment);
        PanelPropertyCaculatorUtil.CaculateEquipmentPanel(this, headEquipment, placementPlayerControlInfo);
        PanelPropertyCaculatorUtil.CaculateEquipmentPanel(this, bodyEquipment, placementPlayerControlInfo);
        PanelPropertyCaculatorUtil.CaculateEquipmentPanel(this, weaponEquipment, placementPlayerControlInfo);
        PanelPropertyCaculatorUtil.CaculateEquipmentPanel(this, offHandWeaponEquipment, placementPlayerControlInfo);
        PanelPropertyCaculatorUtil.CaculateEquipmentPanel(this, shoesEquipment, placementPlayerControlInfo);
        PanelPropertyCaculatorUtil.CaculateEquipmentPanel(this, accessoriesEquipment, placementPlayerControlInfo);

        //宝石属性加成
        PanelPropertyCaculatorUtil.CacluateGemstonProperty(this, placementPlayerControlInfo.HeadEquipmentColumn.gemstones);
        PanelPropertyCaculatorUtil.CacluateGemstonProperty(this, placementPlayerControlInfo.BodyEquipmentColumn.gemstones);
        PanelPropertyCaculatorUtil.CacluateGemstonProperty(this, placementPlayerControlInfo.WeaponEquipmentColumn.gemstones);
        PanelPropertyCaculatorUtil.CacluateGemstonProperty(this, placementPlayerControlInfo.OffHandEquipmentColumn.gemstones);
        PanelPropertyCaculatorUtil.CacluateGemstonProperty(this, placementPlayerControlInfo.ShoesEquipmentColumn.gemstones);
        PanelPropertyCaculatorUtil.CacluateGemstonProperty(this, placementPlayerControlInfo.AccessoriesEquipmentColumn.gemstones);

        for (int i = 0; i < panelPlacementSkills.Count; i++)
        {
            IPanelPlacementSkill panelPlacementSkill = panelPlacementSkills[i];
            PanelPropertyCaculatorUtil.CaculateSkillPanel(this, panelPlacementSkill);
        }

        PanelPropertyCaculatorUtil.ClampPanel(this);
    }
}
