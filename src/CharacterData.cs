/*
 * Holds one character's level, attributes and combat values, all derived from a
 * PlacementPlayerControlInfo. Refresh copies that info's equipment records, skill list and
 * equipment columns into fields. It then wraps each filled slot and each skill record in
 * calculator objects and runs CaculateProperty, which fills the attribute and combat values
 * through a fixed series of PanelPropertyCaculatorUtil calls ending in ClampPanel. The Add and
 * Reset methods only change the control info, so callers must call Refresh afterwards to see new
 * values. SaveEquipment writes the local equipment and skill records back to the control info.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterData : IPanelData
{
    //等级
    public int level { get; set; }
    //经验值
    public float exp { get; set; }

    /// <summary>
    /// These column references are taken from the control info during Refresh. CaculateProperty
    /// reads gemstones from the control info's columns directly, not from these fields.
    /// </summary>
    public EquipmentColumn headEquipmentColumn;
    public EquipmentColumn bodyEquipmentColumn;
    public EquipmentColumn weaponEquipmentColumn;
    public EquipmentColumn offHandEquipmentColumn;
    public EquipmentColumn accessoriesEquipmentColumn;//配饰栏
    public EquipmentColumn shoesEquipmentColumn;

    /// <summary>
    /// These are local equipment records. Refresh overwrites them from the control info, and only
    /// SaveEquipment pushes edits back, so an edit here affects the stats only after SaveEquipment
    /// followed by Refresh.
    /// </summary>
    public EquipmentInfo headEquipmentInfo;
    public EquipmentInfo bodyEquipmentInfo;
    public EquipmentInfo weaponEquipmentInfo;
    public EquipmentInfo offHandEquipmentInfo;
    public EquipmentInfo shoesEquipmentInfo;
    public EquipmentInfo accessoriesEquipmentInfo;
    public List<PanelPlacementSkillInfo> placementSkillInfoList;

    //职业属性
    //生命
    public int vit { get; set; }
    //敏捷
    public int agi { get; set; }
    //幸运
    public int luk { get; set; }
    //智力
    public int intel { get; set; }
    //力量
    public int str { get; set; }

    //最大生命值
    public float maxHp { get; set; }
    //能量恢复值
    public float energyRecovery { get; set; }
    //物理攻击
    public float attack { get; set; }
    //闪避
    public float flee { get; set; }
    //魔法攻击
    public float magicAttack { get; set; }
    //暴击率
    public float critical { get; set; }
    //攻击速度
    public float attackSpeed { get; set; }

    public float demageReduce { get; set; }
    //伤害增幅
    public float getDemageIncrease { get; set; }

    //物理防御
    public float armor { get; set; }

    //魔法防御
    public float magicArmor { get; set; }

    //暴击增幅
    public float criticalAddition { get; set; }

    //治疗增幅
    public float cureAddition { get; set; }

    //暴击抵抗
    public float criticalHoldout { get; set; }

    //物理护甲碎击
    public float sunderArmor { get; set; }
    //魔法护甲碎击
    public float sunderMagicArmor { get; set; }

    //晕眩
    public bool isDizzy { get; set; }
    //沉默
    public bool isSilent { get; set; }
    //是否在施法
    public bool isCasting { get; set; }

    public float castingTime { get; set; }

    /// <summary>
    /// Holds one wrapper per skill record, rebuilt by each Refresh in the order of the control
    /// info's skill list. It is also read by the overriding calculation in CacheCharacterData.
    /// </summary>
    protected List<IPanelPlacementSkill> panelPlacementSkills;
    public PlacementPlayerControlInfo placementPlayerControlInfo;
    /// <summary>
    /// Calculator wrappers for the six slots, rebuilt by SetEquipment. An empty slot holds null and
    /// is passed to the calculator calls as null.
    /// </summary>
    protected IEquipment headEquipment;
    protected IEquipment bodyEquipment;
    protected IEquipment weaponEquipment;
    protected IEquipment offHandWeaponEquipment;
    protected IEquipment shoesEquipment;
    protected IEquipment accessoriesEquipment;

    /// <summary>
    /// Calls Refresh, so the stats are computed during construction. Because CaculateProperty is
    /// virtual, a subclass override runs here before the subclass constructor body.
    /// </summary>
    public CharacterData(PlacementPlayerControlInfo placementPlayerControlInfo)
    {
        this.placementPlayerControlInfo = placementPlayerControlInfo;
        Refresh();
    }

    public void Refresh()
    {
        // This overwrites the local records, so unsaved edits to them are lost; call SaveEquipment
        // first to keep them.
        headEquipmentInfo = placementPlayerControlInfo.headEquipmentInfo;
        bodyEquipmentInfo = placementPlayerControlInfo.bodyEquipmentInfo;
        weaponEquipmentInfo = placementPlayerControlInfo.weaponEquipmentInfo;
        offHandEquipmentInfo = placementPlayerControlInfo.offHandEquipmentInfo;
        shoesEquipmentInfo = placementPlayerControlInfo.shoesEquipmentInfo;
        accessoriesEquipmentInfo = placementPlayerControlInfo.accessoriesEquipmentInfo;
        placementSkillInfoList = placementPlayerControlInfo.placementSkillInfoList;

        headEquipmentColumn = placementPlayerControlInfo.HeadEquipmentColumn;
        bodyEquipmentColumn = placementPlayerControlInfo.BodyEquipmentColumn;
        weaponEquipmentColumn = placementPlayerControlInfo.WeaponEquipmentColumn;
        offHandEquipmentColumn = placementPlayerControlInfo.OffHandEquipmentColumn;
        shoesEquipmentColumn = placementPlayerControlInfo.ShoesEquipmentColumn;
        accessoriesEquipmentColumn = placementPlayerControlInfo.AccessoriesEquipmentColumn;

        // CaculateProperty reads panelPlacementSkills and the six equipment wrappers, so it must
        // follow these two rebuilds. Otherwise it would calculate with the previous skills and
        // equipment.
        SetPanelPlacementSkill();
        SetEquipment();
        CaculateProperty();
    }

    public EquipmentColumn GetEquipmentColumn(EquipmentEnum equipmentEnum)
    {
        return placementPlayerControlInfo.GetEquipmentColumn(equipmentEnum);
    }

    public int GetRemainingProperty()
    {
        return placementPlayerControlInfo.GetRemainingProperty();
    }

    public int GetRemainingSkill()
    {
        return placementPlayerControlInfo.GetRemainintSkillCount();
    }

    /// <summary>
    /// Changes only the control info; the derived values stay as they were until the next Refresh.
    /// </summary>
    public void ResetSkill()
    {
        placementPlayerControlInfo.ResetSkill();
    }

    public void ResetProperty()
    {
        placementPlayerControlInfo.ResetProperty();
    }

    /// <summary>
    /// Adds to the stored attribute points in the control info without recalculating, so vit and
    /// the other derived values change only on the next Refresh. A negative count subtracts, since
    /// nothing here checks the sign.
    /// </summary>
    public void AddVit(int count)
    {
        placementPlayerControlInfo.Vit += count;
    }

    public void AddStr(int count)
    {
        placementPlayerControlInfo.Str += count;
    }

    public void AddAgi(int count)
    {
        placementPlayerControlInfo.Agi += count;
    }

    public void AddInt(int count)
    {
        placementPlayerControlInfo.Intel += count;
    }

    public void AddLuk(int count)
    {
        placementPlayerControlInfo.Luk += count;
    }

    /// <summary>
    /// All attribute contributions run first: player control, then the six equipment slots, then
    /// each skill. Next come the panel steps for the player and the six slots, the gemstone bonuses
    /// of the six columns and the skill panel steps, with ClampPanel last. The skill list is walked
    /// once in each phase, and with no skills both loops do nothing.
    /// </summary>
    protected virtual void CaculateProperty()
    {
        PanelPropertyCaculatorUtil.CaculatePlayerControlProperty(this, placementPlayerControlInfo);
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

        // Receives only the weapon slot, which is null when no weapon record is set.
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

        // Must remain the final call so it sees the values after every other step has run.
        PanelPropertyCaculatorUtil.ClampPanel(this);
    }

    /// <summary>
    /// Builds a fresh list each time, so wrappers from an earlier Refresh are dropped. A skill
    /// record list of n entries yields n wrappers in the same order, and an empty list yields an
    /// empty one.
    /// </summary>
    private void SetPanelPlacementSkill()
    {
        List<IPanelPlacementSkill> panelPlacementSkills = new List<IPanelPlacementSkill>();
        for (int i = 0; i < placementPlayerControlInfo.placementSkillInfoList.Count; i++)
        {
            PanelPlacementSkill panelPlacementSkill = new PanelPlacementSkill();
            panelPlacementSkill.SetPlacementSkill(placementPlayerControlInfo.placementSkillInfoList[i]);
            panelPlacementSkills.Add(panelPlacementSkill);
        }
        this.panelPlacementSkills = panelPlacementSkills;
    }

    /// <summary>
    /// Reverses the first part of Refresh for the equipment records and skill list; the columns are
    /// not written back. It does not recalculate, so follow it with Refresh to update the stats.
    /// </summary>
    public void SaveEquipment()
    {
        placementPlayerControlInfo.headEquipmentInfo = headEquipmentInfo;
        placementPlayerControlInfo.bodyEquipmentInfo = bodyEquipmentInfo;
        placementPlayerControlInfo.weaponEquipmentInfo = weaponEquipmentInfo;
        placementPlayerControlInfo.offHandEquipmentInfo = offHandEquipmentInfo;
        placementPlayerControlInfo.shoesEquipmentInfo = shoesEquipmentInfo;
        placementPlayerControlInfo.accessoriesEquipmentInfo = accessoriesEquipmentInfo;
        placementPlayerControlInfo.placementSkillInfoList = placementSkillInfoList;
    }

    /// <summary>
    /// Creates a new Equipment for each slot whose record in the control info is set and nulls the
    /// slot otherwise. Removing an item there and refreshing therefore also clears the old wrapper.
    /// </summary>
    private void SetEquipment()
    {
        if (placementPlayerControlInfo.headEquipmentInfo != null)
        {
            Equipment headEquipment = new Equipment();
            headEquipment.SetEquipmentInfo(placementPlayerControlInfo.headEquipmentInfo);
            this.headEquipment = headEquipment;
        }
        else
        {
            this.headEquipment = null;
        }

        if (placementPlayerControlInfo.bodyEquipmentInfo != null)
        {
            Equipment bodyEquipment = new Equipment();
            bodyEquipment.SetEquipmentInfo(placementPlayerControlInfo.bodyEquipmentInfo);
            this.bodyEquipment = bodyEquipment;
        }
        else
        {
            this.bodyEquipment = null;
        }

        if (placementPlayerControlInfo.weaponEquipmentInfo != null)
        {
            Equipment weaponEquipment = new Equipment();
            weaponEquipment.SetEquipmentInfo(placementPlayerControlInfo.weaponEquipmentInfo);
            this.weaponEquipment = weaponEquipment;
        }
        else
        {
            this.weaponEquipment = null;
        }

        if (placementPlayerControlInfo.offHandEquipmentInfo != null)
        {
            Equipment offHandWeaponEquipment = new Equipment();
            offHandWeaponEquipment.SetEquipmentInfo(placementPlayerControlInfo.offHandEquipmentInfo);
            this.offHandWeaponEquipment = offHandWeaponEquipment;
        }
        else
        {
            this.offHandWeaponEquipment = null;
        }

        if (placementPlayerControlInfo.shoesEquipmentInfo != null)
        {
            Equipment shoesEquipment = new Equipment();
            shoesEquipment.SetEquipmentInfo(placementPlayerControlInfo.shoesEquipmentInfo);
            this.shoesEquipment = shoesEquipment;
        }
        else
        {
            this.shoesEquipment = null;
        }

        if (placementPlayerControlInfo.accessoriesEquipmentInfo != null)
        {
            Equipment accessoriesEquipment = new Equipment();
            accessoriesEquipment.SetEquipmentInfo(placementPlayerControlInfo.accessoriesEquipmentInfo);
            this.accessoriesEquipment = accessoriesEquipment;
        }
        else
        {
            this.accessoriesEquipment = null;
        }
    }
}
