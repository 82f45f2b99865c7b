/*
 * Turns a column's gem list into a set bonus. The bonus applies when at least limitCount slots are
 * all filled with gems of the same kind. Buff templates come from PlacementBuffManager ids 13 to
 * 19 and are keyed by colour in GemstoneBuffDic. GetGemstoneBuff returns the shared template, for
 * example to read its description. CreateGemstoneBuff builds a unit-specific buff from that
 * template through CreateBuff, using a fixed chance and an endless duration. Some values are read
 * from the unit's stats. Both paths go through GetGemstoneType to decide the colour.
 */
#region Using Directives
using System.Collections.Generic;
using System.Linq;
#endregion

public class GemstoneBuffManager : Singleton<GemstoneBuffManager>
{
    /// <summary>
    /// Holds one shared template per colour. GetGemstoneBuff hands out these same objects, and
    /// CreateGemstoneBuff builds new buffs from them.
    /// </summary>
    public Dictionary<GemstoneBuffEnum, IBuff> GemstoneBuffDic;

    /// <summary>
    /// This is the smallest gem list that can form a set. Shorter lists always give
    /// GemstoneBuffEnum.Non.
    /// </summary>
    private int limitCount = 3;
    public GemstoneBuffManager()
    {
        GemstoneBuffDic=new Dictionary<GemstoneBuffEnum, IBuff>();
        //红增加暴击率
        GemstoneBuffDic.Add(GemstoneBuffEnum.Red,Singleton<PlacementBuffManager>.Instance.GetBuff(13));
        //橙攻击时攻击者可以持续伤害
        GemstoneBuffDic.Add(GemstoneBuffEnum.Orange, Singleton<PlacementBuffManager>.Instance.GetBuff(14));
        //黄色 攻击时方向释放个范围闪电链
        GemstoneBuffDic.Add(GemstoneBuffEnum.Yellow, Singleton<PlacementBuffManager>.Instance.GetBuff(15));

        //绿色 释放技能时朝向释放个范围治疗链
        GemstoneBuffDic.Add(GemstoneBuffEnum.Green, Singleton<PlacementBuffManager>.Instance.GetBuff(16));

        //蓝色 释放技能时恢复固定魔法值
        GemstoneBuffDic.Add(GemstoneBuffEnum.Blue, Singleton<PlacementBuffManager>.Instance.GetBuff(17));

        //棕色 受到攻击时 给攻击者带来一定的反伤
        GemstoneBuffDic.Add(GemstoneBuffEnum.Brown, Singleton<PlacementBuffManager>.Instance.GetBuff(18));

        //紫色 概率无视攻击
        GemstoneBuffDic.Add(GemstoneBuffEnum.Purple, Singleton<PlacementBuffManager>.Instance.GetBuff(19));
        
    }

    /// <summary>
    /// Returns null when there is no set bonus. Otherwise it returns the shared template, not a
    /// per-unit buff.
    /// </summary>
    public IBuff GetGemstoneBuff(List<GemstoneInfo> gemstones)
    {
        GemstoneBuffEnum type = GetGemstoneType(gemstones);
        if (type== GemstoneBuffEnum.Non)
        {
            return null;
        }
        return GemstoneBuffDic[type];
    }
    /// <summary>
    /// Returns null when there is no set bonus. Otherwise it returns the buff built for controlBase
    /// by the helper that matches the colour.
    /// </summary>
    public IBuff CreateGemstoneBuff(ControlBase controlBase,List<GemstoneInfo> gemstoneInfos)
    {
        GemstoneBuffEnum type = GetGemstoneType(gemstoneInfos);
        if (type == GemstoneBuffEnum.Non)
        {
            return null;
        }
        // The indexer throws KeyNotFoundException if type has no entry. A key with no case below
        // returns the template unchanged.
        IBuff gemstoneBuff = GemstoneBuffDic[type];
        switch (type)
        { 
            //红
            case GemstoneBuffEnum.Red:
                gemstoneBuff = CreateDoubleAttackBuff(gemstoneBuff, controlBase);
            break;
            //橙
            case GemstoneBuffEnum.Orange:
                gemstoneBuff = CreateAttackBurnBuff(gemstoneBuff, controlBase);

                break;
            //黄
            case GemstoneBuffEnum.Yellow:
                gemstoneBuff = CreateThunderChainBuff(gemstoneBuff, controlBase);

                break;
            //绿
            case GemstoneBuffEnum.Green:
                gemstoneBuff = CreateCureChainBuff(gemstoneBuff, controlBase);
                break;
            //蓝
            case GemstoneBuffEnum.Blue:
                gemstoneBuff = CastSkillEnergyFixRecoverBuff(gemstoneBuff, controlBase);
                break;
            //棕
            case GemstoneBuffEnum.Brown:
                gemstoneBuff = CounterWhenGetDemageBuff(gemstoneBuff, controlBase);
                break;
            //紫
            case GemstoneBuffEnum.Purple:
                gemstoneBuff = IgnoreDemageBuff(gemstoneBuff, controlBase);
                break;
        }
        return gemstoneBuff;
    }

    /// <summary>
    /// Gives a 20% chance. An infinite restTime keeps the buff for as long as it is held. Every
    /// builder in this class passes EquipmentLevelEnum.White.
    /// </summary>
    private IBuff CreateDoubleAttackBuff(IBuff buff, ControlBase controlBase)
    {
        DoubleAttackValueObject tempInfo=new DoubleAttackValueObject();
        tempInfo.prob = 0.2f;
        tempInfo.restTime = float.PositiveInfinity;
        return buff.CreateBuff(controlBase, EquipmentLevelEnum.White, tempInfo);
    }
    private IBuff CreateAttackBurnBuff(IBuff buff, ControlBase controlBase)
    {
        AttackBurnValueObject tempInfo=new AttackBurnValueObject();
        // The burn amount equals the unit's intel at the moment of creation. For example, intel 40
        // gives burnValue 40.
        tempInfo.burnValue = controlBase.intel;
        tempInfo.restTime = float.PositiveInfinity;
        tempInfo.prob = 0.2f;
        return buff.CreateBuff(controlBase, EquipmentLevelEnum.White, tempInfo);

    }
    private IBuff CreateThunderChainBuff(IBuff buff, ControlBase controlBase)
    {
        ThunderChainValueObject tempInfo=new ThunderChainValueObject();
        // Chain damage also copies intel, but with a 30% chance.
        tempInfo.demageValue = controlBase.intel;
        tempInfo.restTime = float.PositiveInfinity;
        tempInfo.prob = 0.3f;
        return buff.CreateBuff(controlBase, EquipmentLevelEnum.White, tempInfo);
    }
    private IBuff CreateCureChainBuff(IBuff buff, ControlBase controlBase)
    {
        CureChainValueObject tempInfo=new CureChainValueObject();
        // Heal amount is the unit's luk, with a 30% chance.
        tempInfo.cureValue = controlBase.luk;
        tempInfo.restTime = float.PositiveInfinity;
        tempInfo.prob = 0.3f;
        return buff.CreateBuff(controlBase, EquipmentLevelEnum.White, tempInfo);
    }
    private IBuff CastSkillEnergyFixRecoverBuff(IBuff buff, ControlBase controlBase)
    {
        CastSkillRecoverEnergyValueObject tempInfo=new CastSkillRecoverEnergyValueObject();
        // Restores a flat 20 energy regardless of stats, with a 30% chance.
        tempInfo.energyValue = 20;
        tempInfo.restTime = float.PositiveInfinity;
        tempInfo.prob = 0.3f;
        return buff.CreateBuff(controlBase, EquipmentLevelEnum.White, tempInfo);
    }
    private IBuff CounterWhenGetDemageBuff(IBuff buff, ControlBase controlBase)
    {
        CounterWhenGetDemageValueObject tempInfo=new CounterWhenGetDemageValueObject();
        // Counter damage is the unit's vit, with a 10% chance.
        tempInfo.counterValue = controlBase.vit;
        tempInfo.restTime = float.PositiveInfinity;
        tempInfo.prob = 0.1f;
        return buff.CreateBuff(controlBase, EquipmentLevelEnum.White, tempInfo);
    }
    private IBuff IgnoreDemageBuff(IBuff buff, ControlBase controlBase)
    {
        // This buff carries only a chance and a duration, with no amount.
        IgnoreDemageValueObject tempInfo=new IgnoreDemageValueObject();
        tempInfo.restTime = float.PositiveInfinity;
        tempInfo.prob = 0.1f;
        return buff.CreateBuff(controlBase, EquipmentLevelEnum.White, tempInfo);
    }


    /// <summary>
    /// The type is not Non only when the list has limitCount or more entries and each entry is
    /// filled. Each entry's config gemstoneEnum must also match the first entry's.
    /// </summary>
    private GemstoneBuffEnum GetGemstoneType(List<GemstoneInfo> gemstones)
    {
        GemstoneBuffEnum type= GemstoneBuffEnum.Non;
        if (gemstones.Count<limitCount)
        {
            return type;
        }

        GemstoneEnum typeTemp =GemstoneEnum.Hp;
        // If the first slot is empty, typeTemp keeps Hp. The loop then returns Non at i = 0
        // anyway.
        if (gemstones.FirstOrDefault().id!=-1)
        {
            // First() throws InvalidOperationException when no config entry has this id. The same
            // applies inside the loop.
            typeTemp = SingletonMono<GemstoneManager>.Instance.gemstoneConfig.gemstoneDatas.Where(item => item.id == gemstones.FirstOrDefault().id).First().gemstoneEnum;
        }

        for (int i = 0; i < gemstones.Count; i++)
        {
            // Any empty slot anywhere in the list cancels the set.
            if (gemstones[i].id==-1)
            {
                return type;
            }
            if (typeTemp != SingletonMono<GemstoneManager>.Instance.gemstoneConfig.gemstoneDatas.Where(item => item.id == gemstones[i].id).First().gemstoneEnum)
            {
                return type;
            }
        }
        // The colour is the first gem's id cast to GemstoneBuffEnum, not its gemstoneEnum. For
        // example, an id of 5 gives (GemstoneBuffEnum)5, so gem ids must match the enum values
        // that GemstoneBuffDic holds.
        type = (GemstoneBuffEnum)gemstones.FirstOrDefault().id;
        return type;
    }

}
