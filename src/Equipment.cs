/*
 * Wraps one item's saved EquipmentInfo and pairs it with the matching EquipmentData in
 * EquipmentManager's config, found by Id on each call that needs it. SetEquipmentInfo must run
 * before any getter, since nearly every method reads that info. GetBattleScore combines the
 * config's basic score with each property's value. The refine, gem, clear and rebuild costs are
 * derived from that score or from the item's level grade. GetClearNewProperty and
 * GetReBuildProperty build candidate property lists without changing the item, keeping locked
 * entries, while Refine and AddGemstone change the stored info directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Equipment : GoodsInfo, IEquipment
{
    //纹理皮肤文件路径
    private const string texturePath = "";

    //装备信息对象
    private EquipmentInfo equipmentInfo;

    //记录当前对象的纹理，纹理应该从Resources里边获取
    private Texture2D texture;

    /// <summary>
    /// GoodType is set here so code working through GoodsInfo can tell this item is equipment.
    /// </summary>
    public Equipment()
    {
        GoodType = GoodType.Equipment;
    }

    /// <summary>
    /// 设置装备信息
    /// </summary>
    /// <param name="equipmentInfo"></param>
    public void SetEquipmentInfo(EquipmentInfo equipmentInfo)
    {
        this.equipmentInfo = equipmentInfo;
    }

    /// <summary>
    /// 获取装备信息对象
    /// </summary>
    /// <returns></returns>
    public EquipmentInfo GetEquipmentInfo()
    {
        return this.equipmentInfo;
    }

    /// <summary>
    /// 返回装备的纹理信息
    /// </summary>
    /// <returns></returns>
    public Texture2D GetTexture()
    {
        //从sprite图集中获取纹理对象
        EquipmentData equipmentData = SingletonMono<EquipmentManager>.Instance.equipmentConfig.equipmentDatas.Where(item => item.Id == GetId()).First();
        // The icon is loaded once and cached in texture. The config lookup above still runs on
        // every call and throws InvalidOperationException from First when no entry has this Id.
        if (texture == null)
        {
            // A missing texture name is passed on as an empty string rather than null.
            texture = ResourceManager.Instance.LoadIcon(equipmentData.equipTexture ?? "");
        }

        return texture;
    }

    /// <summary>
    /// 返回装备的名称
    /// </summary>
    /// <returns></returns>
    public string GetName()
    {
        // Name, Id and type come from the per-item info, while level grade and enum come from the
        // shared config entry.
        return equipmentInfo.equipName;
    }

    /// <summary>
    /// 返回装备的编号
    /// </summary>
    /// <returns></returns>
    public int GetId()
    {
        return equipmentInfo.Id;
    }

    /// <summary>
    /// 返回装备的类型
    /// </summary>
    /// <returns></returns>
    public EquipmentType GetEquipmentType()
    {
        return this.equipmentInfo.equipmentType;
    }

    /// <summary>
    /// 返回当前装备的等级
    /// </summary>
    /// <returns></returns>
    public EquipmentLevelEnum GetEquipmentLevelEnum()
    {
        // Looked up by Id with First, which throws if the config has no matching entry;
        // GetBattleScore, the clear, rebuild and decompose costs and GetReBuildProperty all rely
        // on the same lookup.
        EquipmentData equipmentData = SingletonMono<EquipmentManager>.Instance.equipmentConfig.equipmentDatas.Where(item => item.Id == GetId()).First();
        return equipmentData.equipmentLevelEnum;
    }

    /// <summary>
    /// 返回装备的具体枚举
    /// </summary>
    /// <returns></returns>
    public EquipmentEnum GetEquipmentEnum()
    {
        EquipmentData equipmentData = SingletonMono<EquipmentManager>.Instance.equipmentConfig.equipmentDatas.Where(item => item.Id == GetId()).First();
        return equipmentData.equipmentEnum;
    }

    /// <summary>
    /// 返回装备的具体属性
    /// </summary>
    /// <returns></returns>
    public List<EquipProperty> GetEquipProperty()
    {
        return equipmentInfo.propertyList;
    }


    /// <summary>
    /// 装备强化等级
    /// </summary>
    /// <returns></returns>
    public int GetRefineLevel()
    {
        return equipmentInfo.refineLevel;
    }

    /// <summary>
    /// 装备强化消耗
    /// </summary>
    /// <returns></returns>
    public RefineCost GetRefineCost()
    {
        var cost = new RefineCost();
        // Both costs scale with the next level and the score. For example, level 2 and score 100
        // give 600 coins and 300 diamonds.
        cost.coinCost = (GetRefineLevel() + 1) * GetBattleScore() * 2;
        cost.diamondCost = (GetRefineLevel() + 1) * GetBattleScore();
        return cost;
    }

    /// <summary>
    /// 宝石镶嵌消耗
    /// </summary>
    /// <returns></returns>
    public RefineCost GetGemSetCost()
    {
        var cost = new RefineCost();
        // Uses the same formula as GetRefineCost: coins are twice the diamonds, and both scale
        // with the next refine level.
        cost.coinCost = (GetRefineLevel() + 1) * GetBattleScore() * 2;
        cost.diamondCost = (GetRefineLevel() + 1) * GetBattleScore();
        return cost;
    }

    /// <summary>
    /// 装备洗练消耗
    /// </summary>
    /// <returns></returns>
    public RefineCost GetClearCost()
    {
        var cost = new RefineCost();
        // Coins are five times the battle score, and pieces equal the numeric value of the level
        // enum; a score of 100 costs 500 coins.
        cost.coinCost = GetBattleScore() * 5;
        cost.equipPieces = (int)GetEquipmentLevelEnum();
        return cost;

    }

    /// <summary>
    /// 装备重铸消耗
    /// </summary>
    /// <returns></returns>
    public RefineCost GetReBuildCost()
    {
        var cost = new RefineCost();
        // Computed separately with the same formula as GetClearCost, so changing one leaves the
        // other as it is.
        cost.coinCost = GetBattleScore() * 5;
        cost.equipPieces = (int)GetEquipmentLevelEnum();
        return cost;
    }

    public RefineCost GetDecomposePrice()
    {
        var cost = new RefineCost();
        // Pieces grow with the square of the level enum's numeric value: a value of 3 yields 9
        // pieces.
        cost.equipPieces = (long)Math.Pow((int)GetEquipmentLevelEnum(), 2);
        return cost;
    }


    /// <summary>
    /// 获取装备评分
    /// </summary>
    /// <returns></returns>
    public int GetBattleScore()
    {
        int result = 0;

        EquipmentData equipmentData = SingletonMono<EquipmentManager>.Instance.equipmentConfig.equipmentDatas.Where(item => item.Id == GetId()).First();
        // Config entries without properties score 0, and the basic score is then never computed.
        if (equipmentData.propertiesV2 == null || equipmentData.propertiesV2.Count <= 0)
        {

            return result;
        }

        int basicScore = EquipGenerateCaculatorUtil.CaculateBasicScore(equipmentInfo.maxLevel, equipmentData);
        List<EquipProperty> equipProperties = GetEquipProperty();
        for (int i = 0; i < equipProperties.Count; i++)
        {
            EquipProperty equipProperty = equipProperties[i];
            // Each property adds the basic score scaled by its value relative to its minimum and
            // by its rarity. Example: basic score 200, value 15 with minimum 10 and rarity rare
            // give 200 × 1.5 × 1.1 = 330. The cast drops any fraction for each property before it
            // is summed.
            float propertyWeight = equipProperty.propertyValue / equipProperty.propertyMinValue;
            // Rarities without a case keep the weight 1, the same as common.
            float rankWeight = 1;
            switch (equipProperty.rareLevel)
            {
                case EquipPropertyRareLevelEnum.common:
                    rankWeight = 1;
                    break;
                case EquipPropertyRareLevelEnum.rare:
                    rankWeight = 1.1f;
                    break;
                case EquipPropertyRareLevelEnum.veryrare:
                    rankWeight = 1.2f;
                    break;
            }

            result += (int)(basicScore * propertyWeight * rankWeight);
        }

        return result;
    }

    public void Refine()
    {
        // No upper bound is checked here, and each call raises the next GetRefineCost.
        equipmentInfo.refineLevel++;
    }

    /// <summary>
    /// 获取洗练缓存属性
    /// </summary>
    /// <returns></returns>
    public List<EquipProperty> GetClearNewProperty()
    {
        List<EquipProperty> equipClears = new List<EquipProperty>();
        for (int i = 0; i < equipmentInfo.propertyList.Count; i++)
        {
            // Locked entries go into the result as the same objects, not copies, so later edits to
            // them also change the item.
            if (equipmentInfo.propertyList[i].isLock)
            {
                equipClears.Add(equipmentInfo.propertyList[i]);
            }
            else
            {
                // Unlocked entries get a fresh object with the same kind, range and rarity, and a
                // value from Random.Range(min, max), where both ends can be drawn. The new entry
                // is unlocked.
                EquipProperty equipProperty = new EquipProperty();
                equipProperty.panelPropertyEnum = equipmentInfo.propertyList[i].panelPropertyEnum;
                equipProperty.propertyValue = UnityEngine.Random.Range(equipmentInfo.propertyList[i].propertyMinValue, equipmentInfo.propertyList[i].propertyMaxValue);
                equipProperty.propertyMinValue = equipmentInfo.propertyList[i].propertyMinValue;
                equipProperty.propertyMaxValue = equipmentInfo.propertyList[i].propertyMaxValue;
                equipProperty.rareLevel = equipmentInfo.propertyList[i].rareLevel;
                equipClears.Add(equipProperty);
            }
        }
        return equipClears;
    }


    /// <summary>
    /// 重铸获取属性
    /// </summary>
    /// <returns></returns>
    public List<EquipProperty> GetReBuildProperty()
    {
        // Iterates propertyCount from the config, so propertyList must hold at least that many
        // entries; entries beyond that count are left out of the result.
        List<EquipProperty> equipClears = new List<EquipProperty>();
        EquipmentData equipmentData = SingletonMono<EquipmentManager>.Instance.equipmentConfig.equipmentDatas.Where(item => item.Id == GetId()).First();
        for (int i = 0; i < equipmentData.propertyCount; i++)
        {
            if (equipmentInfo.propertyList[i].isLock)
            {
                equipClears.Add(equipmentInfo.propertyList[i]);
            }
            else
            {
                // Unlocked slots pick any kind from the config's propertiesV2, since the int Range
                // excludes Count, so two slots can end up with the same kind.
                int index = UnityEngine.Random.Range(0, equipmentData.propertiesV2.Count);
                PanelPropertyEnum newProperty = equipmentData.propertiesV2[index].panelPropertyEnum;
                EquipProperty equipProperty = EquipGenerateCaculatorUtil.CaculateNewEquipProperties(equipmentInfo.maxLevel, equipmentData, newProperty);
                equipClears.Add(equipProperty);
            }
        }
        return equipClears;
    }

    /// <summary>
    /// 返回当前属性配置的版本
    /// </summary>
    /// <returns></returns>
    public int GetVersion()
    {
        return equipmentInfo.Version;
    }

    /// <summary>
    /// The gems set on this item itself (old mosaic panel), one per slot; an empty list when none.
    /// </summary>
    public List<Gemstone> GetGemStone()
    {
        List<Gemstone> gemstones = new List<Gemstone>();
        // A null gem list yields an empty list rather than null.
        if (equipmentInfo.gemstoneInfoList == null)
        {
            return gemstones;
        }
        for (int i = 0; i < equipmentInfo.gemstoneInfoList.Count; i++)
        {
            // Every slot, empty ones included, becomes a Gemstone in slot order, so a list index
            // matches its slot index.
            Gemstone gemstone = new Gemstone();
            gemstone.SetGemstoneInfo(equipmentInfo.gemstoneInfoList[i]);
            gemstones.Add(gemstone);
        }
        return gemstones;
    }

    /// <summary>
    /// Puts the gem into slot index; a gem without info empties the slot (id -1).
    /// </summary>
    public void AddGemstone(Gemstone gemstone, int index)
    {
        if (equipmentInfo.gemstoneInfoList == null)
        {
            equipmentInfo.gemstoneInfoList = new List<GemstoneInfo>();
        }
        // Pads with blank entries until index is valid: with one slot and index 3, three blanks
        // are added, giving four slots.
        while (equipmentInfo.gemstoneInfoList.Count <= index)
        {
            equipmentInfo.gemstoneInfoList.Add(new GemstoneInfo());
        }
        equipmentInfo.gemstoneInfoList[index] = gemstone.GetGemstoneInfo() ?? new GemstoneInfo();
    }
}
