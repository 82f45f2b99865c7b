/*
 * Holds one placed character's progression and gear: level, exp, five base stats, learned skills,
 * six worn EquipmentInfo references and six EquipmentColumn socket sets, one per EquipmentEnum
 * slot. Free stat and skill points are not stored; GetRemainingProperty and GetRemainintSkillCount
 * derive them from level minus what is spent. LevelUp raises level and stats, then unlocks sockets
 * listed in the EquipmentColumnManager config for this placementControlIndex, found through
 * GetEquipmentColumn. Clone deep-copies all of it, columns and gems included.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class PlacementPlayerControlInfo
{
    public int placementControlIndex;
    public ObscuredInt level;
    public float exp;
    public ObscuredInt Vit;
    public ObscuredInt Agi;
    public ObscuredInt Luk;
    public ObscuredInt Intel;
    public ObscuredInt Str;
    public List<PanelPlacementSkillInfo> placementSkillInfoList;

    public EquipmentInfo headEquipmentInfo;
    public EquipmentInfo bodyEquipmentInfo;
    public EquipmentInfo weaponEquipmentInfo;
    public EquipmentInfo offHandEquipmentInfo;
    public EquipmentInfo shoesEquipmentInfo;
    public EquipmentInfo accessoriesEquipmentInfo;

    /// <summary>
    /// The constructor creates all six columns, and Clone dereferences them without a check, so
    /// they must stay non-null. The EquipmentInfo fields above may be null and are cloned only when
    /// set.
    /// </summary>
    public EquipmentColumn HeadEquipmentColumn = null;
    public EquipmentColumn BodyEquipmentColumn = null;
    public EquipmentColumn WeaponEquipmentColumn = null;
    public EquipmentColumn OffHandEquipmentColumn = null;
    public EquipmentColumn ShoesEquipmentColumn = null;
    public EquipmentColumn AccessoriesEquipmentColumn = null;
    public PlacementPlayerControlInfo()
    {
        level = 1;
        Vit = 1;
        Agi = 1;
        Luk = 1;
        Intel = 1;
        Str = 1;
        placementSkillInfoList = new List<PanelPlacementSkillInfo>();
        HeadEquipmentColumn = new EquipmentColumn(EquipmentEnum.Head);
        BodyEquipmentColumn = new EquipmentColumn(EquipmentEnum.Body);
        WeaponEquipmentColumn = new EquipmentColumn(EquipmentEnum.Weapon);
        OffHandEquipmentColumn = new EquipmentColumn(EquipmentEnum.OffHand);
        ShoesEquipmentColumn = new EquipmentColumn(EquipmentEnum.Shoes);
        AccessoriesEquipmentColumn = new EquipmentColumn(EquipmentEnum.Accessories);
    }
    public PlacementPlayerControlInfo Clone()
    {
        // Every field of the constructed object is then overwritten, and the lists, equipment and
        // columns are cloned, so edits to the copy do not reach this instance.
        PlacementPlayerControlInfo placementPlayerControlInfo = new PlacementPlayerControlInfo();
        placementPlayerControlInfo.placementControlIndex = placementControlIndex;
        placementPlayerControlInfo.level = level;
        placementPlayerControlInfo.exp = exp;
        placementPlayerControlInfo.Vit = Vit;
        placementPlayerControlInfo.Str = Str;
        placementPlayerControlInfo.Intel = Intel;
        placementPlayerControlInfo.Agi = Agi;
        placementPlayerControlInfo.Luk = Luk;
        placementPlayerControlInfo.placementSkillInfoList = new List<PanelPlacementSkillInfo>();
        for (int i = 0; i < placementSkillInfoList.Count; i++)
        {
            var val = placementSkillInfoList[i];
            placementPlayerControlInfo.placementSkillInfoList.Add(val.Clone());
        }

        placementPlayerControlInfo.headEquipmentInfo = headEquipmentInfo != null ? headEquipmentInfo.Clone() : null;
        placementPlayerControlInfo.bodyEquipmentInfo = bodyEquipmentInfo != null ? bodyEquipmentInfo.Clone() : null;
        placementPlayerControlInfo.weaponEquipmentInfo = weaponEquipmentInfo != null ? weaponEquipmentInfo.Clone() : null;
        placementPlayerControlInfo.offHandEquipmentInfo = offHandEquipmentInfo != null ? offHandEquipmentInfo.Clone() : null;
        placementPlayerControlInfo.shoesEquipmentInfo = shoesEquipmentInfo != null ? shoesEquipmentInfo.Clone() : null;
        placementPlayerControlInfo.accessoriesEquipmentInfo = accessoriesEquipmentInfo != null ? accessoriesEquipmentInfo.Clone() : null;

        placementPlayerControlInfo.HeadEquipmentColumn = HeadEquipmentColumn.Clone();
        placementPlayerControlInfo.BodyEquipmentColumn = BodyEquipmentColumn.Clone();
        placementPlayerControlInfo.WeaponEquipmentColumn = WeaponEquipmentColumn.Clone();
        placementPlayerControlInfo.OffHandEquipmentColumn = OffHandEquipmentColumn.Clone();
        placementPlayerControlInfo.ShoesEquipmentColumn = ShoesEquipmentColumn.Clone();
        placementPlayerControlInfo.AccessoriesEquipmentColumn = AccessoriesEquipmentColumn.Clone();

        return placementPlayerControlInfo;
    }
    public EquipmentColumn GetEquipmentColumn(EquipmentEnum equipmentEnum)
    {
        EquipmentColumn equipmentColumn = null;
        // Any value other than the six handled kinds falls to default and yields null.
        switch (equipmentEnum)
        {
            case EquipmentEnum.Head:
                equipmentColumn = HeadEquipmentColumn;
                break;
            case EquipmentEnum.Body:
                equipmentColumn = BodyEquipmentColumn;
                break;
            case EquipmentEnum.Shoes:
                equipmentColumn = ShoesEquipmentColumn;
                break;
            case EquipmentEnum.Weapon:
                equipmentColumn = WeaponEquipmentColumn;
                break;
            case EquipmentEnum.OffHand:
                equipmentColumn = OffHandEquipmentColumn;
                break;
            case EquipmentEnum.Accessories:
                equipmentColumn = AccessoriesEquipmentColumn;
                break;
            default:
                break;
        }
        return equipmentColumn;
    }
    public void ResetProperty()
    {
        // After this, GetRemainingProperty returns 5 × level; for example, level 4 gives 40 − 20 =
        // 20 free points.
        Vit = level;
        Agi = level;
        Luk = level;
        Intel = level;
        Str = level;
    }
    public void LevelUp()
    {
        // Each level adds 10 to the pool GetRemainingProperty counts from, but assigns 5 of them
        // (one per stat), so free points grow by 5. Unlocking runs after level changes so entries
        // for the new level are included.
        level += 1;
        Vit += 1;
        Agi += 1;
        Luk += 1;
        Intel += 1;
        Str += 1;

        EquipmentColumnUnlock();
    }
    public int GetRemainingProperty()
    {
        // For example, level 1 with all stats at 1 gives 10 − 5 = 5 free points.
        return level * 10 - Vit - Agi - Luk - Intel - Str;
    }
    public int GetRemainintSkillCount()
    {
        int totalSkillCount = 0;
        foreach (var v in placementSkillInfoList)
        {
            //每级提升需要的技能点
            int needSkillCount = Mathf.FloorToInt((int)v.level / 10f) + 1;
            //剩余技能点
            int remainingSkillCount = (int)v.level % 10;

            // Cost per skill level rises by one every ten levels: the loop adds full tiers and the
            // last line adds the partial tier. For skill level 23, need is 3 and remainder 3, so
            // the loop adds 10 + 20 and the tail adds 3 × 3, giving 39.
            for (int i = 1; i < needSkillCount; i++)
            {
                totalSkillCount += i * 10;
            }
            totalSkillCount += remainingSkillCount * needSkillCount;

        }
        // Grants one skill point per character level; once ResetSkill empties the list, this
        // returns level itself.
        return level - totalSkillCount;
    }
    void EquipmentColumnUnlock()
    {
        // Re-applies every entry at or below the current level, not only the new one, so repeated
        // calls change nothing more. Sockets on a new character stay locked until LevelUp first
        // runs. Each entry's EquipmentEnum must map to a column, and its Index must fall inside
        // that column's lockGemstone list (0–2 for default columns).
        List<EquipmentColumnData> equipmentColumnData = SingletonMono<EquipmentColumnManager>.Instance.EquipmentColumnConfig.experienceDatas.
            Where(item => item.PlayerIndex == placementControlIndex && item.Level <= (int)level).ToList();
        if(equipmentColumnData != null)
        {
            for (int i = 0; i < equipmentColumnData.Count; i++)
            {
                GetEquipmentColumn(equipmentColumnData[i].EquipmentEnum).lockGemstone[equipmentColumnData[i].Index] = false;

            }
        }
    }
    public int GetEquipmentColumnUnlockLevel(EquipmentEnum equipmentEnum,int index)
    {
        // This local shadows the level field. It stays 0 when no entry matches, and when several
        // entries share the index, the last one wins.
        int level = 0;
        List<EquipmentColumnData> equipmentColumnData = SingletonMono<EquipmentColumnManager>.Instance.EquipmentColumnConfig.experienceDatas.
            Where(item => item.PlayerIndex == placementControlIndex && item.EquipmentEnum == equipmentEnum).ToList();
        if (equipmentColumnData != null)
        {
            for (int i = 0; i < equipmentColumnData.Count; i++)
            {
                if(index == equipmentColumnData[i].Index)
                {
                    level = equipmentColumnData[i].Level;
                }
            }
        }
        return level;
    }
    public void ChangePlayEquipmentIndex()
    {
        // Stamps each worn item with this character's placementControlIndex. Run it after that
        // index changes; otherwise the items keep the old index.
        if(headEquipmentInfo != null)
        {
            headEquipmentInfo.PlayerWornIndex = placementControlIndex;
        }
        if (bodyEquipmentInfo != null)
        {
            bodyEquipmentInfo.PlayerWornIndex = placementControlIndex;
        }
        if (weaponEquipmentInfo != null)
        {
            weaponEquipmentInfo.PlayerWornIndex = placementControlIndex;
        }
        if (offHandEquipmentInfo != null)
        {
            offHandEquipmentInfo.PlayerWornIndex = placementControlIndex;
        }
        if (shoesEquipmentInfo != null)
        {
            shoesEquipmentInfo.PlayerWornIndex = placementControlIndex;
        }
        if (accessoriesEquipmentInfo != null)
        {
            accessoriesEquipmentInfo.PlayerWornIndex = placementControlIndex;
        }
    }
    public void ResetSkill()
    {
        // Only empties the list; points come back because GetRemainintSkillCount recomputes from
        // the list.
        placementSkillInfoList.Clear();
    }
}
