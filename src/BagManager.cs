/*
 * Keeps the bag as two pairs of lists: EquipmentInfo and GemstoneInfo records from UserManager,
 * and Equipment and Gemstone wrappers built over those same objects. Each add or remove edits a
 * pair together, optionally saves the info list back to UserManager, then raises
 * BagItemChangeAction. Gemstones stack through a count on the info record; equipment does not.
 * ArrangePackageItem sorts the wrappers and rebuilds the info lists from them so the saved order
 * matches the sorted one.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class BagManager : Singleton<BagManager>
{
    /// <summary>
    /// Set to the passed list as is, so adds and removes here change that same list object.
    /// </summary>
    private List<EquipmentInfo> packageEquipmentInfoList;

    private List<GemstoneInfo> packageGemstoneInfoList;

    private List<Equipment> packageEquipmentList;
    private List<Gemstone> packageGemstoneList;

    /// <summary>
    /// Raised at the end of every add, remove and arrange method, after any save.
    /// </summary>
    public Action BagItemChangeAction;

    public BagManager()
    {
        Init();
    }

    private void Init()
    {
        packageEquipmentList = new List<Equipment>();
        packageGemstoneList = new List<Gemstone>();

        InitEquipmentList(Singleton<UserManager>.Instance.GetPackageEquipmentList());
        InitGemstoneList(Singleton<UserManager>.Instance.GetPackageGemstoneList());
    }

    /// <summary>
    /// packageEquipmentList is not cleared first, so a later call appends new wrappers after the
    /// existing ones.
    /// </summary>
    public void InitEquipmentList(List<EquipmentInfo> equipmentInfos)
    {
        packageEquipmentInfoList = equipmentInfos;

        for (int i = 0; i < packageEquipmentInfoList.Count; i++)
        {
            EquipmentInfo equipmentInfo = packageEquipmentInfoList[i];
            Equipment equipment = new Equipment();
            equipment.SetEquipmentInfo(equipmentInfo);
            packageEquipmentList.Add(equipment);
        }
    }

    public void InitGemstoneList(List<GemstoneInfo> gemstoneInfos)
    {
        packageGemstoneInfoList = gemstoneInfos;

        for (int i = 0; i < packageGemstoneInfoList.Count; i++)
        {
            GemstoneInfo gemstoneInfo = packageGemstoneInfoList[i];
            Gemstone gemstone = new Gemstone();
            gemstone.SetGemstoneInfo(gemstoneInfo);
            packageGemstoneList.Add(gemstone);
        }
    }

    public List<Equipment> GetEquipmentList()
    {
        return packageEquipmentList;
    }
    public List<Gemstone> GetGemstoneList()
    {
        return packageGemstoneList;

    }

    /// <summary>
    /// Stacks match on id, level and compositeLevel. Example: the bag holds id 5, level 2,
    /// composite 0 with count 3; adding that triple makes it 4 and adds no wrapper. An unmatched
    /// triple adds the passed object itself after raising its count by one, so a record arriving
    /// with count 0 enters at 1.
    /// </summary>
    public void AddGemstone(GemstoneInfo gemstoneInfo, bool autoSave = true)
    {
        if (packageGemstoneInfoList.Count == 0)
        {
            //背包没有宝石，可直接添加
            Gemstone gemstone = new Gemstone();
            gemstone.SetGemstoneInfo(gemstoneInfo);
            gemstoneInfo.count++;
            packageGemstoneList.Add(gemstone);
            packageGemstoneInfoList.Add(gemstoneInfo);
        }
        else
        {

            // The loop does not stop at a match, so every stored stack with that triple gets
            // counted up.
            bool add = false;
            for (int i = 0; i < packageGemstoneInfoList.Count; i++)
            {
                if (packageGemstoneInfoList[i].id == gemstoneInfo.id &&
                    packageGemstoneInfoList[i].level == gemstoneInfo.level &&
                    packageGemstoneInfoList[i].compositeLevel == gemstoneInfo.compositeLevel)
                {
                    //包内有，数量加一
                    add = true;
                    packageGemstoneInfoList[i].count++;
                }
            }
            //包内没有，添加新的宝石到背包
            if (add == false)
            {
                Gemstone gemstone = new Gemstone();
                gemstone.SetGemstoneInfo(gemstoneInfo);
                gemstoneInfo.count++;
                packageGemstoneList.Add(gemstone);
                 packageGemstoneInfoList.Add(gemstoneInfo);
            }
            
        }
            // With autoSave false the change stays in memory until some later save.
            if (autoSave) Singleton<UserManager>.Instance.SetPackageGemstoneList(packageGemstoneInfoList);

           
            BagItemChangeAction?.Invoke();
}
    /// <summary>
    /// Lowers the count of each stack matching the triple by one; a stack reaching zero or below
    /// loses its wrapper and its info entry, so removing from a count-1 stack clears it.
    /// </summary>
    public void RemoveGemstone(GemstoneInfo gemstoneInfo, bool autoSave = true)
    {
        for (int i = 0; i < packageGemstoneInfoList.Count; i++)
        {
            //依靠Id，等级，合成等级三个属性识别
            if (packageGemstoneInfoList[i].id == gemstoneInfo.id && packageGemstoneInfoList[i].level == gemstoneInfo.level && packageGemstoneInfoList[i].CompositeLevel == gemstoneInfo.CompositeLevel)
            {
                //数量减一
                packageGemstoneInfoList[i].count--;
                //当0时，从UI和manager两个列表移除
                if (packageGemstoneInfoList[i].count <= 0)
                {
                    // The wrapper is looked up by the stored stack's info object; FirstOrDefault
                    // gives null when none wraps it.
                    packageGemstoneList.Remove(packageGemstoneList.Where(item => item.GetGemstoneInfo() == packageGemstoneInfoList[i]).FirstOrDefault()); 
                    packageGemstoneInfoList.Remove(packageGemstoneInfoList[i]);
                }
            }
        }
        //是否直接更新
        if (autoSave) Singleton<UserManager>.Instance.SetPackageGemstoneList(packageGemstoneInfoList);

        BagItemChangeAction?.Invoke();
    }

    /// <summary>
    /// Equipment never stacks: each call appends the info object and a fresh wrapper, even for a
    /// repeat.
    /// </summary>
    public void AddEquipment(EquipmentInfo equipmentInfo, bool autoSave = true)
    {
        packageEquipmentInfoList.Add(equipmentInfo);

        Equipment equipment = new Equipment();
        equipment.SetEquipmentInfo(equipmentInfo);
        packageEquipmentList.Add(equipment);
        //是否直接更新
        if (autoSave) Singleton<UserManager>.Instance.SetPackageEquipmentList(packageEquipmentInfoList);

        BagItemChangeAction?.Invoke();
    }

    /// <summary>
    /// Works by identity: List.Remove drops the first entry equal to equipmentInfo, and the wrapper
    /// taken is the first whose info is == to it. With no match both lists stay unchanged, yet the
    /// save and the event still run.
    /// </summary>
    public void RemoveEquipment(EquipmentInfo equipmentInfo, bool autoSave = true)
    {
        packageEquipmentInfoList.Remove(equipmentInfo);
        Equipment equipment = packageEquipmentList.Where(item => item.GetEquipmentInfo() == equipmentInfo).FirstOrDefault();
        packageEquipmentList.Remove(equipment);
        //是否直接更新
        if (autoSave) Singleton<UserManager>.Instance.SetPackageEquipmentList(packageEquipmentInfoList);
       //用来刷新
        BagItemChangeAction?.Invoke();
    }

    /// <summary>
    /// Sorts the wrappers, then clears and refills each info list from them so both lists in a pair
    /// share one order; both are saved whatever autoSave earlier calls used.
    /// </summary>
    public void ArrangePackageItem()
    {
        //背包排序
        packageEquipmentList.Sort(new EquipmentCompare());
        packageGemstoneList.Sort(new GemstonesCompare());
        //更新到Manager，持久化
        packageEquipmentInfoList.Clear();
        foreach (Equipment item in packageEquipmentList)
        {
            packageEquipmentInfoList.Add(item.GetEquipmentInfo());
        }
        Singleton<UserManager>.Instance.SetPackageEquipmentList(packageEquipmentInfoList);

        packageGemstoneInfoList.Clear();
        foreach (Gemstone item in packageGemstoneList)
        {
            packageGemstoneInfoList.Add(item.GetGemstoneInfo());
        }
        Singleton<UserManager>.Instance.SetPackageGemstoneList(packageGemstoneInfoList);

        BagItemChangeAction?.Invoke();
    }
}
