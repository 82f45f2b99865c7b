/*
 * Singleton registry that maps each buff id to one shared instance per buff class. Init builds the
 * instances and indexes them by the id each one reports, GetBuff looks one up and Release empties
 * the map. Init must run before any lookup, and again after Release.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlacementBuffManager :Singleton<PlacementBuffManager>
{
    private Dictionary<int, IBuff> buffDic = new Dictionary<int, IBuff>();
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        List<IBuff> buffList = new List<IBuff>();
        // Each is built with a null constructor argument, and only the id each reports is read
        // here.
        buffList.Add(new DizzyPlacementBuff(null));
        buffList.Add(new CounterAttackPlacementBuff(null));
        buffList.Add(new InvincibleBuff(null));
        buffList.Add(new SuckPlacementBuff(null));
        buffList.Add(new WoundPlacementBuff(null));
        buffList.Add(new SilentPlacementBuff(null));
        buffList.Add(new ContinueCureBuff(null));
        buffList.Add(new BurnBuff(null));
        buffList.Add(new IncreaseAttackPowerBuff(null));
        buffList.Add(new DecreaseAttackPowerBuff(null));
        buffList.Add(new DecreaseGetDemagePlacementBuff(null));
        buffList.Add(new IncreaseGetDemagePlacementBuff(null));
        buffList.Add(new DoubleAttackBuff(null));
        buffList.Add(new AttackBurnBuff(null));
        buffList.Add(new ThunderChainBuff(null));
        buffList.Add(new CureChainBuff(null));
        buffList.Add(new CastSkillEnergyFixRecoverBuff(null));
        buffList.Add(new CounterWhenGetDemageBuff(null));
        buffList.Add(new IgnoreDemageBuff(null));
        buffList.Add(new RagePlacementBuff(null));
        buffList.Add(new No75PlacementBuff(null));
        foreach (var item in buffList)
        {
            // Add throws on a repeated id, so two classes sharing an id, or Init run twice without
            // Release, fail here.
            buffDic.Add(item.GetBuffId(), item);
        }
    }

    /// <summary>
    /// 释放
    /// </summary>
    public void Release()
    {
        buffDic.Clear();
    }

    public IBuff GetBuff(int buffId)
    {
        // Throws KeyNotFoundException for an unregistered id rather than returning null.
        return buffDic[buffId];
    }
}
