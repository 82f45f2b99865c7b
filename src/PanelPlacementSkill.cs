/*
 * Defines the data and base behaviour for placement skills. Static per-skill rows live in a
 * PanelPlacementSkillConfig asset, reached through the PanelPlacementSkillManager singleton.
 * PanelPlacementSkillInfo holds the per-instance id, level and cast probability.
 * PanelPlacementSkill wraps an Info and finds its config row by matching id on every name,
 * texture, enum, value or description request. UltimatePanelPlacementSkill adds a cooldown counter
 * and the virtual CreateSkill, Cast and ProcessEffect hooks that individual skills override.
 */
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

[CreateAssetMenu(fileName = "PanelPlacementSkillConfig", menuName = "PanelPlacementSkillConfig", order = 1)]
public class PanelPlacementSkillConfig : ScriptableObject
{
    public List<PanelPlacementSkillData> panelPlacementSkillDatas;
}

[System.Serializable]
public class PanelPlacementSkillData
{
    /// <summary>
    /// Key that PanelPlacementSkill lookups match against PanelPlacementSkillInfo.id; with
    /// duplicates, the first row in the list wins.
    /// </summary>
    public int id;
    public string skillName;
    public string skillTexture;
    public PlacementSkillEnum placementSkillEnum;
    public float baseValue;
    /// <summary>
    /// GetValue returns this times the level, e.g. 0.5 at level 4 gives 2, and does not use
    /// baseValue.
    /// </summary>
    public float updatePerValue;
    public SkillDescribeCaculateMethodEnum caculateMethod;
    //描述语约定，百分比加成进行格式化处理
    [Multiline]
    public string describe;
}

public class PanelPlacementSkillManager: SingletonMono<PanelPlacementSkillManager>
{
    public PanelPlacementSkillConfig panelPlacementSkillConfig;
    public List<int> playerSkillIndex; 
    
}

public class PanelPlacementSkill: IPanelPlacementSkill
{
    PanelPlacementSkillInfo panelPlacementSkillInfo;
    const string texturePath = "";
    Texture2D texture;
    public void SetPlacementSkill(PanelPlacementSkillInfo placementSkillInfo)
    {
        this.panelPlacementSkillInfo = placementSkillInfo;
    }

    public PanelPlacementSkillInfo GetPlacementSkill()
    {
        return this.panelPlacementSkillInfo;
    }

    public Texture2D GetTexture()
    {
        // Enumerable.First throws InvalidOperationException if no row has this id, and the same
        // holds for the other lookups here.
        var data = (
            from item in SingletonMono<PanelPlacementSkillManager>.Instance.panelPlacementSkillConfig
                .panelPlacementSkillDatas where item.id == this.panelPlacementSkillInfo.id select item).First();
        // The row is looked up on every call, but the icon loads only while the cache is empty.
        if (texture == null)
        {
            texture = ResourceManager.Instance.LoadIcon(data.skillTexture??"");
        }

        return texture;
    }

    public string GetName()
    {
        return (
            from item in SingletonMono<PanelPlacementSkillManager>.Instance.panelPlacementSkillConfig
                .panelPlacementSkillDatas where item.id == this.panelPlacementSkillInfo.id select item).First().skillName;
    }

    public PlacementSkillEnum GetSkillEnum()
    {
        return (
            from item in SingletonMono<PanelPlacementSkillManager>.Instance.panelPlacementSkillConfig
                .panelPlacementSkillDatas where item.id == this.panelPlacementSkillInfo.id select item).First().placementSkillEnum;
    }

    public int GetMaxLevel()
    {
        // No level cap for these skills.
        return int.MaxValue;
    }

    public int GetLevel()
    {
        return this.panelPlacementSkillInfo.level;
    }
    
    public float GetValue()
    {
        var data = (
            from item in SingletonMono<PanelPlacementSkillManager>.Instance.panelPlacementSkillConfig
                .panelPlacementSkillDatas where item.id == this.panelPlacementSkillInfo.id select item).First();
        var value = data.updatePerValue * GetLevel();
        return value;
    }

    public string GetDescribe()
    {
        return (
            from item in SingletonMono<PanelPlacementSkillManager>.Instance.panelPlacementSkillConfig
                .panelPlacementSkillDatas where item.id == this.panelPlacementSkillInfo.id select item).First().describe;
    }
    public float GetCastProb()
    {
       return  this.panelPlacementSkillInfo.castProb;
    }
}

[System.Serializable]
public class PanelPlacementSkillInfo
{
    public int id;
    public string name;
    /// <summary>
    /// ObscuredInt converts implicitly to int when GetLevel returns it.
    /// </summary>
    public ObscuredInt level;
    public float castProb;

    public PanelPlacementSkillInfo Clone()
    {
        // Copies each field into a new object, so reassigning fields on the copy leaves the
        // original unchanged.
        return new PanelPlacementSkillInfo
        {
            id = id,
            name = name,
            level = level,
            castProb = castProb
        };
    }
}

public class UltimatePanelPlacementSkill : PanelPlacementSkill
{
    /// <summary>
    /// Seconds left; the skills here set it to GetSkillTotalCD on cast.
    /// </summary>
    public float skillCD = 0;
    public virtual UltimatePanelPlacementSkill CreateSkill()
    {
        return null;
    }
    
    public virtual void Cast(ControlBase controlBase, ISkill skill)
    {
        
    }
    
    public virtual void ProcessEffect(ISkill skill)
    {
        
    }
    
    /// <summary>
    /// 处理技能CD
    /// </summary>
    public void ProcessCD()
    {
        skillCD -= Time.deltaTime;
        // Clamping keeps the value at 0 rather than negative once the cooldown is over.
        skillCD = Mathf.Max(0f, skillCD);
    }

    public float GetSkillRestCD()
    {
        return skillCD;
    }

    public virtual float GetSkillTotalCD()
    {
        // Zero means no cooldown unless a subclass overrides it.
        return 0f;
    }
}
