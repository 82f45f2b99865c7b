/*
 * Wraps a GemstoneInfo as a goods item of type Gemstone and resolves its static data by matching
 * the info's id against GemstoneManager's config list. Each lookup uses First, which throws when
 * no entry has that id. The effective level is the larger of CompositeLevel and level, and it
 * drives the value, description, decompose price and compose cost. SetGemstoneInfo must run before
 * any getter.
 */
using System;
using System.Linq;
using UnityEngine;

public class Gemstone : GoodsInfo, IGemStone
{
    private Texture2D texture;

    private GemstoneInfo gemstoneInfo;

    public Gemstone()
    {
        GoodType = GoodType.Gemstone;
    }

    public void SetGemstoneInfo(GemstoneInfo gemstoneInfo)
    {
        this.gemstoneInfo = gemstoneInfo;
    }

    public GemstoneInfo GetGemstoneInfo()
    {
        return gemstoneInfo;
    }

    public RefineCost GetDecomposePrice()
    {
        // Decomposing yields the square of the effective level in pieces, e.g. level 4 gives 16.
        return new RefineCost() { gemstonePieces = (long)Math.Pow(GetGemstoneCompLevel(), 2) };
    }

    public EquipmentLevelEnum GetGemstoneLevelEnum()
    {
        return gemstoneInfo.level;
    }

    public string GetName()
    {
        // Id -1 is the GemstoneInfo default, so an unset gem returns an empty name instead of
        // failing the lookup.
        if (GetGemstoneInfo().id != -1)
        {
            return SingletonMono<GemstoneManager>.Instance.gemstoneConfig.gemstoneDatas.Where(item => item.id == gemstoneInfo.id).First().name;
        }
        else
        {
            return string.Empty;
        }
    }

    public Texture2D GetTexture()
    {
        GemstoneData gemstoneData = SingletonMono<GemstoneManager>.Instance.gemstoneConfig.gemstoneDatas.Where(item => item.id == gemstoneInfo.id).First();
        // The icon is loaded on the first call and cached for later ones.
        if (texture == null)
        {
            texture = ResourceManager.Instance.LoadIcon(gemstoneData.gemstoneTexture);
        }
        return texture;
    }

    public string GetGemstoneDescribe()
    {
        GemstoneData gemstoneData = SingletonMono<GemstoneManager>.Instance.gemstoneConfig.gemstoneDatas.Where(item => item.id == gemstoneInfo.id).First();
        // The description is a format string whose first placeholder gets valuePerLevel ×
        // effective level × 100, e.g. 0.05 × 3 × 100 = 15.
        return string.Format(gemstoneData.describe, (gemstoneData.valuePerLevel * Math.Max((int)gemstoneInfo.level, gemstoneInfo.CompositeLevel)) * 100);
    }

    public string GetGemstoneDescribe(int level)
    {
        GemstoneData gemstoneData = SingletonMono<GemstoneManager>.Instance.gemstoneConfig.gemstoneDatas.Where(item => item.id == gemstoneInfo.id).First();
        // Same formatting, but for the given level instead of the gem's own.
        return string.Format(gemstoneData.describe, (gemstoneData.valuePerLevel * level) * 100);
    }

    public GemstoneEnum GetGemstoneEnum()
    {
        return SingletonMono<GemstoneManager>.Instance.gemstoneConfig.gemstoneDatas.Where(item => item.id == gemstoneInfo.id).First().gemstoneEnum;
    }
    public float GetGemstoneValuePreLevel()
    {
        return SingletonMono<GemstoneManager>.Instance.gemstoneConfig.gemstoneDatas.Where(item => item.id == gemstoneInfo.id).First().valuePerLevel * Math.Max((int)gemstoneInfo.level, gemstoneInfo.CompositeLevel);
    }

    public int GetId()
    {
        return gemstoneInfo.id;
    }
    /// <summary>
    /// 取实际合成等级 是level和合成等级中最大的那个
    /// </summary>
    /// <returns></returns>
    public int GetGemstoneCompLevel()
    {
        return System.Math.Max(gemstoneInfo.CompositeLevel, (int)gemstoneInfo.level);
    }

    /// <summary>
    /// 宝石合成消耗的碎片数量 等级升高 消耗会一直升高
    /// </summary>
    /// <returns></returns>
    public int GetGemstoneCompCost()
    {
        int enumMode = GetGemstoneCompLevel();
        int costPer = 1;
        // Levels outside 1–12 match no case and keep the default cost of 1. Level 8, for example,
        // costs 110.
        switch (enumMode)
        {
            case 1:
            case 2:
            case 3:
                costPer = 1;
                break;
            case 4:
                costPer = 2;
                break;
            case 5:
                costPer = 5;
                break;
            case 6:
                costPer = 15;
                break;
            case 7:
                costPer = 40;
                break;
            case 8:
                costPer = 110;
                break;
            case 9:
                costPer = 340;
                break;
            case 10:
                costPer = 1000;
                break;
            case 11:
                costPer = 3000;
                break;
            case 12:
                costPer = 10000;
                break;
        }
        return costPer;
    }
}
